/*
 * Captures the settings of an ASP.NET page's form controls as a tree of ControlData and
 * PropertyData nodes and applies such a tree back onto a later page, reaching properties through
 * TypeDescriptor. Saving recurses through SaveControl, SaveControlByDefault, SaveProperty,
 * SaveComplexProperty and SaveCollectionProperty, and loading mirrors it through LoadPage,
 * LoadControl, LoadSimpleProperty, LoadComplexProperty and LoadCollection, matching nodes to
 * properties by name. A stack of objects being visited ends reference cycles, and a static lock
 * serializes whole-page passes. AppPersistenceManager hooks page events and raises cancelable
 * events around each pass, while PersistenceObject converts settings objects to XML or JSON text
 * and back.
 */
namespace Infragistics.Web.UI.Framework.Persistence {

	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Collections;

	using System.Web.UI;
	using System.ComponentModel;
	using System.Web.Security;
	using System.Web.UI.WebControls;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Web.Script.Serialization;
	using System.Xml.Serialization;

	using Infragistics.Web.UI.LayoutControls;

	/// <summary>
	/// Keeps per-instance traversal state (the visit stack and the empty-node flag); LoadPage and
	/// SavePage hold the static lock for a whole pass, while the public per-object methods take no
	/// lock of their own.
	/// </summary>
	public class PersistenceManager {

		/// <summary>
		/// Control types that SaveControl skips entirely, matched with IsAssignableFrom, so an
		/// interface such as IValidator covers every control implementing it.
		/// </summary>
		private static List<Type> _controlTypesToIgnore = GetControlTypesToIgnore();
		/// <summary>
		/// Property types that are never saved, matched by assignability, so any Page subclass or
		/// ITemplate implementation is excluded as well.
		/// </summary>
		private static List<Type> _propertyTypesToIgnore = GetPropertyTypesToIgnore();
		/// <summary>
		/// Only the keys are looked up, so the null values do not matter and the Hashtable serves
		/// as a case-sensitive set of excluded property names.
		/// </summary>
		private static Hashtable _propertyNamesToIgnore = GetPropertyNamesToIgnore();
		/// <summary>
		/// Created lazily by GetInstance while s_syncRoot is held.
		/// </summary>
		private static PersistenceManager s_persistenceManager = null;
		/// <summary>
		/// Guards singleton creation and every LoadPage and SavePage pass; being static, it is
		/// shared with AppPersistenceManager instances too.
		/// </summary>
		private static readonly object s_syncRoot = new object();

		#region Members

        /// <summary>
        /// Objects currently being saved or loaded, innermost on top; an object already present is
        /// skipped, which stops a child property that refers back to an ancestor from recursing
        /// forever.
        /// </summary>
        private Stack<object> persistenceStack = new Stack<object>();
		/// <summary>
		/// When true, SaveControlByDefault drops a node with no properties and no children;
		/// SaveComplexProperty overrides it for the duration of each nested save.
		/// </summary>
		private bool skipEmptyChild = true;

		#endregion //Members

		#region Constructors

		/// <summary>
		/// Protected, so instances come from GetInstance or from subclasses such as
		/// AppPersistenceManager.
		/// </summary>
		protected PersistenceManager() {
		}

		#endregion //Constructors

		#region Properties

		public bool SkipEmptyChild {
			get {
				return this.skipEmptyChild;
			}
			set {
				this.skipEmptyChild = value;
			}
		}

		#endregion //Properties

		#region GetControlTypesToIgnore

		private static List<Type> GetControlTypesToIgnore() {
			List<Type> ignoreList = new List<Type>();
			ignoreList.Add(typeof(IValidator));
			ignoreList.Add(typeof(IDataSource));
			ignoreList.Add(typeof(IHierarchicalDataSource));
			ignoreList.Add(typeof(Literal));
			ignoreList.Add(typeof(LiteralControl));
			ignoreList.Add(typeof(Label));
			ignoreList.Add(typeof(HiddenField));
			ignoreList.Add(typeof(System.Web.UI.ScriptManager));
			ignoreList.Add(typeof(System.Web.UI.ScriptManagerProxy));
			return ignoreList;
		}

		#endregion //GetControlTypesToIgnore

		#region GetPropertyTypesToIgnore

		private static List<Type> GetPropertyTypesToIgnore() {
			List<Type> ignoreList = new List<Type>();
			ignoreList.Add(typeof(Page));
			ignoreList.Add(typeof(ControlCollection));
			ignoreList.Add(typeof(System.Version));
			ignoreList.Add(typeof(System.ComponentModel.ISite));
			ignoreList.Add(typeof(System.Web.UI.ITemplate));
			ignoreList.Add(typeof(System.Web.UI.IDataSource));
			ignoreList.Add(typeof(Infragistics.Web.UI.Framework.UIObject));
			ignoreList.Add(typeof(Infragistics.Web.UI.Framework.RendererBase));
			return ignoreList;
		}

		#endregion //GetPropertyTypesToIgnore

		#region GetPropertyNamesToIgnore

		private static Hashtable GetPropertyNamesToIgnore() {
			Hashtable ignoreList = new Hashtable();
			ignoreList.Add("DataSource", null);
			ignoreList.Add("DataSourceID", null);
			ignoreList.Add("EnableTheming", null);
			ignoreList.Add("SkinID", null);
			ignoreList.Add("EnableViewState", null);
			ignoreList.Add("ViewStateMode", null);
			ignoreList.Add("ID", null);
			ignoreList.Add("ClientIDMode", null);
			ignoreList.Add("TabIndex", null);
			ignoreList.Add("AppRelativeTemplateSourceDirectory", null);
			ignoreList.Add("Capacity", null);
			ignoreList.Add("TemplateControl", null);
			return ignoreList;
		}

		#endregion //GetPropertyNamesToIgnore

		#region IsIgnoredControlType

		/// <summary>
		/// Returns true when the type is, derives from or implements any listed type, e.g. a
		/// RequiredFieldValidator matches through IValidator; virtual so a subclass can change the
		/// skip rule.
		/// </summary>
		protected virtual bool IsIgnoredControlType(Type type) {
			foreach (Type ignoredType in _controlTypesToIgnore) {
				if (ignoredType.IsAssignableFrom(type)) {
					return true;
				}
			}
			return false;
		}

		#endregion //IsIgnoredControlType

		#region GetInstance

		/// <summary>
		/// Takes the lock on every call, so concurrent first calls still create one instance; this
		/// singleton is separate from AppPersistenceManager.GetInstance.
		/// </summary>
		public static PersistenceManager GetInstance() {
			lock (s_syncRoot) {
				if (s_persistenceManager == null) {
					s_persistenceManager = new PersistenceManager();
				}
				return s_persistenceManager;
			}
		}

		#endregion //GetInstance

		#region Load

		/// <summary>
		/// Depth-first search that tests root itself first, then each child; when a child's own
		/// subtree has no match it also searches every WebSplitter pane or a WebDialogWindow's
		/// ContentPane. Returns the first match in tree order, or null.
		/// </summary>
		private Control FindControlRecursive(Control root, string id) {
			if (root.ID == id) {
				return root;
			}
			else {
				foreach (Control ctl in root.Controls) {
					Control c = FindControlRecursive(ctl, id);
					if (c != null) {
						return c;
					}
					else if (ctl is Infragistics.Web.UI.LayoutControls.WebSplitter) {
						SplitterPaneCollection panes = ((ctl as Infragistics.Web.UI.LayoutControls.WebSplitter)).Panes;
						// The loop condition stops at the first pane that yields a match.
						for (int i = 0; i < panes.Count && c == null; i++) {
							c = FindControlRecursive(panes[i], id);
						}
					}
					else if (ctl is Infragistics.Web.UI.LayoutControls.WebDialogWindow) {
						c = FindControlRecursive(((ctl as Infragistics.Web.UI.LayoutControls.WebDialogWindow)).ContentPane, id);
					}
					if (c != null) {
						return c;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Applies each top-level node to the form control whose ID equals its ControlId; nodes
		/// without an id, or with no matching control, are ignored, and a null page, form or data
		/// does nothing.
		/// </summary>
		public virtual void LoadPage(Page page, PersistenceData persistenceData) {
			if (page == null || page.Form == null || persistenceData == null) {
				return;
			}

			lock (s_syncRoot) {
				foreach (ControlData controlData in persistenceData.Controls) {
					if (!string.IsNullOrEmpty(controlData.ControlId)) {
						Control control = FindControlRecursive(page.Form, controlData.ControlId);
						if (control != null) {
							LoadControl(control, controlData);
						}
					}
				}
			}

		}

		/// <summary>
		/// Return true if the property must be saved as is (not its content)
		/// </summary>
		private bool IsSimpleProperty(PropertyDescriptor property) {
			// Any value type counts, so structs are stored as one converted value rather than
			// walked property by property; string is matched by the type's short Name.
			return property.PropertyType.IsPrimitive || property.PropertyType.IsEnum || property.PropertyType.IsValueType || property.PropertyType.Name == "String";
		}

		/// <summary>
		/// True for constructed generic types such as List&lt;string&gt;; SaveCollectionProperty
		/// uses it to refuse such collections.
		/// </summary>
		private bool IsGenericType(object instance) {
			Type t = instance.GetType();
			return t.IsGenericTypeDefinition || t.IsGenericType || t.IsGenericParameter;
		}

		private bool IsGenericType(PropertyDescriptor property) {
			return property.PropertyType.IsGenericTypeDefinition || property.PropertyType.IsGenericType || property.PropertyType.IsGenericParameter;
		}

		/// <summary>
		/// Sets the listed simple properties, then treats each child node as a named complex
		/// property of the instance. An instance already on the visit stack is skipped, and push
		/// and pop bracket the work. Either list may be null, in which case that half is skipped.
		/// </summary>
		public void LoadControl(object instance, ControlData controlData) {
			if (instance == null || controlData == null) {
				return;
			}

			if (persistenceStack.Contains(instance)) {
				return;
			}

			persistenceStack.Push(instance);

			if (controlData.Properties != null) {
				foreach (PropertyData propertyData in controlData.Properties) {
					LoadSimpleProperty(instance, propertyData);
				}
			}

			if (controlData.ChildControls != null) {
				foreach (ControlData childControlData in controlData.ChildControls) {
					LoadComplexProperty(instance, childControlData);
				}
			}

			persistenceStack.Pop();
		}

		/// <summary>
		/// Unknown names and non-simple properties are ignored. A string value is turned back
		/// through the property's TypeConverter with the invariant culture, mirroring SaveProperty,
		/// e.g. an enum stored as "Right" becomes that member; any other value is assigned
		/// directly.
		/// </summary>
		public void LoadSimpleProperty(object instance, PropertyData propertyData) {
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
			PropertyDescriptor property = properties[propertyData.Name];
			if (property == null) {
				return;
			}
			if (!IsSimpleProperty(property)) {
				return;
			}

			if (property.Converter != null && property.Converter.CanConvertFrom(typeof(string)) && propertyData.Value is string) {
				property.SetValue(instance, property.Converter.ConvertFromString(null, CultureInfo.InvariantCulture, (string)propertyData.Value));
			}
			else {
				property.SetValue(instance, propertyData.Value);
			}
		}

		/// <summary>
		/// A child node's ControlId is the parent's property name, as SaveComplexProperty writes
		/// it. If the current value is null or its runtime full type name differs from the saved
		/// one, the saved type is created with its parameterless constructor and assigned; the node
		/// is dropped when the type cannot be resolved, is not assignable to the property, or
		/// creation throws.
		/// </summary>
		public void LoadComplexProperty(object instance, ControlData controlData) {
			if (instance == null || controlData == null) {
				return;
			}
			string name = controlData.ControlId;
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
			PropertyDescriptor property = properties[name];
			if (property == null) {
				return;
			}

			object value = property.GetValue(instance);
			if (value == null || value.GetType().FullName != controlData.ControlTypeName) {
				try {
					// Type.GetType with a name lacking assembly information searches only the
					// calling assembly and mscorlib, so types from elsewhere resolve to null and
					// the node is skipped.
					Type type = Type.GetType(controlData.ControlTypeName);
					if (type == null || !property.PropertyType.IsAssignableFrom(type)) {
						return;
					}
					value = Activator.CreateInstance(type);
					if (value == null) {
						return;
					}
					property.SetValue(instance, value);
				}
				catch {
					return;
				}
			}
			// ISupportPersistence is tested before IEnumerable, so a collection that persists
			// itself is not walked item by item.
			if (value is ISupportPersistence) {
				(value as ISupportPersistence).LoadSettings(controlData);
			}
			else if (value is IEnumerable) {
				LoadCollection(property, value, controlData);
			}
			else {
				LoadControl(value, controlData);
			}
		}

		/// <summary>
		/// Applies saved child nodes to an existing collection. Generic-typed properties and arrays
		/// are left alone. A ControlCollection is matched by control ID without creating controls;
		/// an IList or CollectionBase is matched by position, and surplus saved nodes become new
		/// items appended at the end.
		/// </summary>
		public void LoadCollection(PropertyDescriptor collectionProperty, object collection, ControlData controlData) {
			if (collection == null || !(collection is IEnumerable)) {
				return;
			}
			// Tests the property's declared type, not the runtime type of the collection object.
			if (this.IsGenericType(collectionProperty)) {
				return;
			}
			if (collection.GetType().IsArray) {
				return;
			}

			ControlCollection controlCollection = collection as ControlCollection;
			if (controlCollection != null) {
				// I do not create controls in this case				
				foreach (Control item in controlCollection) {
                    // Items whose ID has no saved node are left unchanged.
                    ControlData d = controlData.GetChildControlById(item.ID);
                    if (d != null) {
                        LoadControl(item, d);
                    }
				}
				return;
			}

				// Only IList or CollectionBase collections can report a count and accept new
				// items; any other enumerable is left untouched.
				int controlCount = 0;
				if (collection is IList) {
					controlCount = (collection as IList).Count;                    
				}
				else if (collection is CollectionBase) { //! Same as IList
					controlCount = (collection as CollectionBase).Count;
				}
				else {  //! IsReadonly or IsFixedSize can be true
					return;
				}

                // load
                if (controlData.ChildControls.Count <= controlCount) {
                    // Example: 2 saved nodes and 3 items load items 0 and 1 from nodes 0 and 1,
                    // and item 2 stays as it is.
                    int i = 0;
                    IEnumerable items = collection as IEnumerable;
                    foreach (object item in items) {
                        if (i >= controlData.ChildControls.Count) {
                            break;
                        }
                        LoadControl(item, controlData.ChildControls[i++]);
                    }
                }
                else {
                    // copy
                    List<ControlData> copyChild = new List<ControlData>(controlData.ChildControls);
                    // Example: 3 saved nodes and 1 item load item 0 from node 0; copyChild then
                    // keeps nodes 1 and 2 for creation below.
                    int i = 0;
                    IEnumerable items = collection as IEnumerable;
                    foreach (object item in items) {
                        if (i >= controlData.ChildControls.Count) {
                            break;
                        }
                        ControlData child = controlData.ChildControls[i++];                        
                        LoadControl(item, child);
                        copyChild.Remove(child);
                    }

                    // the rest 
                    foreach (ControlData child in copyChild) {
                        // A leftover node is created only when its type name resolves and the
                        // collection can accept that type; otherwise it is skipped.
                        string typeName = child.ControlTypeName;
                        object value = null;
                        try {
                            Type type = Type.GetType(typeName);
                            if (type != null && CanAddToCollection(collection, type)) {
                                value = Activator.CreateInstance(type);
                            }
                        }
                        catch {
                            value = null;
                        }
                        if (value != null) {
                            // Loads the new item through the base singleton, so that instance's
                            // visit stack is used rather than this one's.
                            GetInstance().LoadControl(value, child);
                            if (collection is CollectionBase) {
                                // CollectionBase exposes no public Add, so the typed Add is looked
                                // up by reflection with the exact runtime type; any exception from
                                // it is swallowed and the item is dropped.
                                MethodInfo mi = collection.GetType().GetMethod("Add", new Type[] { value.GetType() });
                                if (mi != null) {
                                    try {
                                        mi.Invoke(collection, new object[] { value });
                                    }
                                    catch {
                                    }
                                }
                            }
                            else if (collection is IList) {
                                // Exceptions from Add, such as on a read-only or fixed-size list,
                                // are swallowed and the item is dropped.
                                try {
                                    (collection as IList).Add(value);
                                }
                                catch {
                                }
                            }
                        }
                    }
                }
		}

		/// <summary>
		/// A CollectionBase needs a public Add taking exactly this type; any other collection needs
		/// an int indexer whose type accepts it, so a subclass of the indexer type also passes.
		/// </summary>
		private static bool CanAddToCollection(object collection, Type type) {
			if (collection is CollectionBase) {
				return collection.GetType().GetMethod("Add", new Type[] { type }) != null;
			}
			PropertyInfo indexer = collection.GetType().GetProperty("Item", new Type[] { typeof(int) });
			return indexer != null && indexer.PropertyType.IsAssignableFrom(type);
		}
		#endregion //Load

		#region Save

		/// <summary>
		/// Saves each direct child of the form, each recursing into its own properties; returns
		/// null for a null page or form and otherwise a PersistenceData that may hold no controls.
		/// </summary>
		public virtual PersistenceData SavePage(Page page) {
			if (page == null || page.Form == null) {
				return null;
			}
			PersistenceData data = new PersistenceData();

			lock (s_syncRoot) {
				// Starts each pass with an empty visit stack, since entries left from an earlier
				// interrupted pass would make objects look already visited.
				persistenceStack.Clear();

				foreach (Control control in page.Form.Controls) {
					ControlData controlData = SaveControl(control, control.ID);
					if (controlData != null) { 
						data.Controls.Add(controlData);
					}
				}
			}
			return data;
		}
                
		/// <summary>
		/// Ignored control types yield null, an ISupportPersistence object builds its own node
		/// (controlId is not passed to it), and anything else is walked by reflection.
		/// </summary>
		public ControlData SaveControl(object instance, string controlId) {
			if (IsIgnoredControlType(instance.GetType())) {
				return null;
			}

			if (instance is ISupportPersistence) {
				return (instance as ISupportPersistence).SaveSettings();
			}
			return SaveControlByDefault(instance, controlId);
        }        

		/// <summary>
		/// Records the id and the full type name, which LoadComplexProperty compares when deciding
		/// whether to recreate the object. Each property goes to SaveProperty or
		/// SaveComplexProperty according to IsSimpleProperty. Returns null for an object already on
		/// the stack, and for an empty node while SkipEmptyChild is true.
		/// </summary>
		public ControlData SaveControlByDefault(object instance, string controlId) {
			if (persistenceStack.Contains(instance)) {
				return null;
			}
			
			ControlData controlData = new ControlData();
			persistenceStack.Push(instance);
			
			controlData.ControlId = controlId;
			controlData.ControlTypeName = instance.GetType().FullName;
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
			foreach (PropertyDescriptor property in properties) {
				if (IsSimpleProperty(property)) {
					PropertyData propertyData = SaveProperty(instance, property);
					if (propertyData != null) {
						controlData.Properties.Add(propertyData);
					}
				}
				else {
					ControlData childControlData = SaveComplexProperty(instance, property);
					if (childControlData != null) {
						controlData.ChildControls.Add(childControlData);
					}
				}
			}

			// Popped before the empty check, so the stack is unwound on both return paths.
			persistenceStack.Pop();

			if (controlData.Properties.Count == 0 && controlData.ChildControls.Count == 0) {  
				if (this.SkipEmptyChild) {
					return null;
				}
            }

			return controlData;
		}

		/// <summary>
		/// Returns null when the filter rejects the property or its value equals its
		/// DefaultValueAttribute, e.g. a bool marked DefaultValue(true) that is currently true is
		/// not stored. With a converter that works both ways the value is stored as an invariant
		/// string, which LoadSimpleProperty converts back; otherwise the raw value is stored.
		/// </summary>
		public virtual PropertyData SaveProperty(object instance, PropertyDescriptor property) {
			if (!ShouldSaveProperty(instance, property)) {
				return null;
			}

			object value = property.GetValue(instance);
			DefaultValueAttribute defaultValueAttribute = property.Attributes[typeof(DefaultValueAttribute)] as DefaultValueAttribute;
			if (defaultValueAttribute != null && Object.Equals(defaultValueAttribute.Value, value)) {
				return null;
			}

			if (property.Converter != null && 
				property.Converter.CanConvertFrom(typeof(string)) && 
				property.Converter.CanConvertTo(typeof(string))) {
				value = property.Converter.ConvertToString(null, CultureInfo.InvariantCulture, value);

			}

			PropertyData data = new PropertyData();
			data.Name = property.Name;
			data.Value = value;

			return data;
		}

		/// <summary>
		/// Builds a node named after the collection property, holding the collection object's own
		/// saveable properties and one child per non-null item. Collections whose runtime type is
		/// generic yield null.
		/// </summary>
		public ControlData SaveCollectionProperty(object value, string collectionPropName) {
			if (this.IsGenericType(value)) {
				return null;
			}

			IEnumerable collection = value as IEnumerable;
			if (collection == null) {
				return null;
			}
		    
			ControlData controlData = new ControlData();
			controlData.ControlId = collectionPropName;
			controlData.ControlTypeName = value.GetType().FullName;			
			
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(collection); 
			foreach (PropertyDescriptor property in properties) {
				PropertyData propertyData = SaveProperty(collection, property);
				if (propertyData != null) {
					controlData.Properties.Add(propertyData);
				}
			}

			foreach (object item in collection) {
				if (item != null) {
					// Note : You should identify all elements in a collection, either by its index or ID (Eg : Infragistics.Web.UI.LayoutControls.SplitterPaneCollection)
					// so use the element property out of the box if present
					string itemPropName = value is ControlCollection ? (item as Control).ID : string.Empty; 
					ControlData data = SaveControl(item, itemPropName); //! Control.ID
					if (data != null) {
						controlData.ChildControls.Add(data);
					}
				}
			}

			if (controlData.Properties.Count == 0 && controlData.ChildControls.Count == 0) {
				if (!this.SkipEmptyChild) {
					return null;
				}
			}
			return controlData;
		}
		
		/// <summary>
		/// After the filter, a null value yields null and an ISupportPersistence value builds its
		/// own node. Otherwise PersistenceIgnoreEmptyAttribute, defaulting to true, sets
		/// SkipEmptyChild for the nested save, and an enumerable goes to SaveCollectionProperty
		/// while anything else goes to SaveControl, both keyed by the property name.
		/// </summary>
		public virtual ControlData SaveComplexProperty(object instance, PropertyDescriptor property) {
			if (!ShouldSaveComplexProperty(instance, property)) {
				return null;
			}
			object value = property.GetValue(instance);

			if (value == null) {
				return null;
			}

			if (value is ISupportPersistence) {
				return (value as ISupportPersistence).SaveSettings();
			}

            bool ignoreEmpty = true;
            Attribute attr = property.Attributes[typeof(PersistenceIgnoreEmptyAttribute)];
			if (attr != null && attr is PersistenceIgnoreEmptyAttribute) {
				ignoreEmpty = (attr as PersistenceIgnoreEmptyAttribute).IgnoreEmpty;
			}
			ControlData controlData = null;
			// The caller's setting is kept here and restored afterwards, so sibling properties are
			// not affected by this property's attribute.
			bool skip = this.SkipEmptyChild;
			this.SkipEmptyChild = ignoreEmpty;
			if (value is IEnumerable) { //! 
				controlData = SaveCollectionProperty(value, property.Name);    
            }
			else {
				controlData = SaveControl(value, property.Name);
			}
			this.SkipEmptyChild = skip;
			return controlData;
		}
		
		/// <summary>
		/// Rejects, in order: read-only, design-time-only or unchanged values per
		/// ShouldSerializeValue; PersistenceIgnoreAttribute; excluded names; the Text of a password
		/// TextBox; password properties of an IPasswordContainer in password mode; excluded types.
		/// A password property returns at once, saved only when
		/// AppSettings.PersistenceIgnorePasswords is false.
		/// </summary>
		public virtual bool ShouldSaveProperty(object instance, PropertyDescriptor property) {
			if (property.IsReadOnly || property.DesignTimeOnly || !property.ShouldSerializeValue(instance)) {
				return false;
			}
			if (property.Attributes[typeof(PersistenceIgnoreAttribute)] != null) {
				return false;
			}
			else if (_propertyNamesToIgnore.ContainsKey(property.Name)) {
				return false;
			}
			else {
				TextBox tb = instance as TextBox;
				// The text of a password-mode TextBox is not saved, whatever the application
				// setting.
				if (tb != null && tb.TextMode == TextBoxMode.Password && property.Name.Equals("Text")) {
					return false;
				}
				IPasswordContainer passwordContainer = instance as IPasswordContainer;
				if (passwordContainer != null && passwordContainer.IsInPasswordMode()) {
					string[] pv = passwordContainer.GetPasswordProperty();
					foreach (string passwordProperty in pv) {
						if (passwordProperty.Equals(property.Name)) {
							return !AppSettings.PersistenceIgnorePasswords;
						}
					}
				}
				foreach (Type type in _propertyTypesToIgnore) {
					if (type.IsAssignableFrom(property.PropertyType)) {
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Accepts a property named Controls of a type named ControlCollection before any other
		/// test, because ControlCollection is in the excluded types and child controls would
		/// otherwise never be walked. Read-only is not tested, since an object held by a read-only
		/// property can still be saved and loaded in place.
		/// </summary>
		public virtual bool ShouldSaveComplexProperty(object instance, PropertyDescriptor property) {
			if (property.Name == "Controls" && property.PropertyType.Name == "ControlCollection") {
				return true;
			}

			if (property.DesignTimeOnly || !property.ShouldSerializeValue(instance)) {
				return false;
			}

			if (property.Attributes[typeof(PersistenceIgnoreAttribute)] != null) {
				return false;
			}

			if (_propertyNamesToIgnore.ContainsKey(property.Name)) {
				return false;
			}

			foreach (Type type in _propertyTypesToIgnore) {
				if (type.IsAssignableFrom(property.PropertyType)) {
					return false;
				}
			}
			return true;
		}

		#endregion //Save

	}

	/// <summary>
	/// Adds page event wiring and cancelable notifications around the inherited load and save
	/// passes.
	/// </summary>
	public class AppPersistenceManager : PersistenceManager {

		#region Singleton implementation

		private static AppPersistenceManager _instance;

		private AppPersistenceManager() {
		}

		/// <summary>
		/// Created on first call and returned unchanged afterwards.
		/// </summary>
		internal static AppPersistenceManager GetInstance() {
			if (_instance == null) {
				_instance = new AppPersistenceManager();
			}
			return _instance;
		}

		#endregion //Singleton implementation

		#region Events

		#region PersistenceSaving

		/// <summary>
		/// Raised before a save pass; a handler can set Cancel to skip it.
		/// </summary>
		public event EventHandler<PersistenceSavingEventArgs> PersistenceSaving;

		protected virtual void OnPersistenceSaving(PersistenceSavingEventArgs args) {
			if (PersistenceSaving != null) {
				PersistenceSaving(this, args);
			}
		}

		#endregion //PersistenceSaving

		#region PersistenceSaved

		/// <summary>
		/// Raised after a save pass with the data or the captured exception; the saved data reaches
		/// callers only through this event.
		/// </summary>
		public event EventHandler<PersistenceEventArgs> PersistenceSaved;

		protected virtual void OnPersistenceSaved(PersistenceEventArgs args) {
			if (PersistenceSaved != null) {
				PersistenceSaved(this, args);
			}
		}

		#endregion //PersistenceSaved

		#region PersistenceLoading

		/// <summary>
		/// A handler must set PersistenceData on the arguments, otherwise nothing is loaded.
		/// </summary>
		public event EventHandler<PersistenceLoadingEventArgs> PersistenceLoading;

		protected virtual void OnPersistenceLoading(PersistenceLoadingEventArgs args) {
			if (PersistenceLoading != null) {
				PersistenceLoading(this, args);
			}
		}
		#endregion //PersistenceLoading

		#region PersistenceLoaded

		public event EventHandler<PersistenceEventArgs> PersistenceLoaded;

		protected virtual void OnPersistenceLoaded(PersistenceEventArgs args) {
			if (PersistenceLoaded != null) {
				PersistenceLoaded(this, args);
			}
		}

		#endregion //PersistenceLoaded

		#endregion //Events

		/// <summary>
		/// Each call adds another pair of handlers, so a page hooked twice would be loaded and
		/// saved twice.
		/// </summary>
		public void HandlePage(Page page) {
			if (page == null) {
				return;
			}
			page.Load += new EventHandler(this.Page_Load);
			page.SaveStateComplete += new EventHandler(this.Page_SaveStateComplete);
		}

		#region Event delegates

		#region Page_Load

		/// <summary>
		/// Skips AJAX postbacks, and ordinary postbacks when
		/// AppSettings.PersistenceIgnoreLoadingOnPostback is set. A cancel or missing data ends
		/// without PersistenceLoaded; once LoadPage runs, any exception is placed on the arguments
		/// instead of being thrown, and PersistenceLoaded is raised.
		/// </summary>
		private void Page_Load(object sender, EventArgs e) {

			if (AppSettings.IsAjaxPostBack) {
				return;
			}

			Page page = (Page)sender;
			if (page != null && page.IsPostBack && AppSettings.PersistenceIgnoreLoadingOnPostback) {
				return;
			}

			PersistenceLoadingEventArgs loadingargs = new PersistenceLoadingEventArgs(page);
			OnPersistenceLoading(loadingargs);
			if (loadingargs.Cancel || loadingargs.PersistenceData == null) {
				return;
			}

			PersistenceEventArgs eventArgs = new PersistenceEventArgs(page);
			eventArgs.PersistenceData = loadingargs.PersistenceData;
			try {
				this.LoadPage(page, loadingargs.PersistenceData);
			}
			catch (Exception ex) {
				eventArgs.Exception = ex;
			}

			this.OnPersistenceLoaded(eventArgs);
		}
		#endregion //Page_Load

		#region Page_SaveStateComplete

		/// <summary>
		/// SaveStateComplete comes after view state is saved, so the pass captures the control
		/// values as they stand at the end of the request; exceptions from SavePage are placed on
		/// the arguments and PersistenceSaved is still raised.
		/// </summary>
		private void Page_SaveStateComplete(object sender, EventArgs e) {

			if (AppSettings.IsAjaxPostBack) {
				return;
			}

			Page page = (Page)sender;

			PersistenceSavingEventArgs savingargs = new PersistenceSavingEventArgs(page);
			this.OnPersistenceSaving(savingargs);
			if (savingargs.Cancel) {
				return;
			}

			PersistenceEventArgs eventArgs = new PersistenceEventArgs(page);
			try {
				eventArgs.PersistenceData = SavePage(page);
			}
			catch (Exception ex) {
				eventArgs.Exception = ex;
			}

			this.OnPersistenceSaved(eventArgs);
		}

		#endregion //Page_SaveStateComplete

		#endregion //Event delegates
	}

	/// <summary>
	/// Carries the page and inherits Cancel, which stops the save pass when set.
	/// </summary>
	public class PersistenceSavingEventArgs : CancelEventArgs {

		#region Members

		private Page _page;

		#endregion //Members

		#region Constructors

		public PersistenceSavingEventArgs(Page page) {
			_page = page;
		}
		#endregion //Constructors

		#region Properties

		#region Page

		public Page Page {
			get { 
				return _page; 
			}
		}
		#endregion //Page

		#endregion //Properties
	}

	/// <summary>
	/// Result of a pass; the internal setters mean only this assembly fills in the data and the
	/// exception, and a non-null Exception means the pass failed part way.
	/// </summary>
	public class PersistenceEventArgs : EventArgs {

		#region Members

		private PersistenceData _persistenceData;
		private Page _page;
		private Exception _exception;

		#endregion //Members

		#region Constructors

		public PersistenceEventArgs(Page page) {
			_page = page;
		}

		#endregion //Constructors

		#region Properties

		#region PersistenceData

		public PersistenceData PersistenceData {
			get { 
				return _persistenceData; 
			}
			internal set { 
				_persistenceData = value; 
			}
		}
		#endregion //PersistenceData

		#region Page

		public Page Page {
			get { 
				return _page; 
			}
		}
		#endregion //Page

		#region Exception

		public Exception Exception {
			get { 
				return _exception; 
			}
			internal set { 
				_exception = value; 
			}
		}
		#endregion //Exception

		#endregion //Properties
	}

	/// <summary>
	/// The public PersistenceData setter is how loading handlers supply the tree to apply.
	/// </summary>
	public class PersistenceLoadingEventArgs : CancelEventArgs {

		#region Members

		private PersistenceData _persistenceData;
		private Page _page;

		#endregion //Members

		#region Constructors

		public PersistenceLoadingEventArgs(Page page) {
			_page = page;
		}

		#endregion //Constructors

		#region Properties
		
		#region PersistenceData

		public PersistenceData PersistenceData {
			get { 
				return _persistenceData; 
			}
			set { 
				_persistenceData = value; 
			}
		}
		#endregion //PersistenceData

		#region Page

		public Page Page {
			get { 
				return _page; 
			}
		}
		#endregion //Page
		#endregion //Properties
	}

	/// <summary>
	/// Base for settings objects written with XmlSerializer; derived classes register the extra
	/// types their members may hold. The XML form wraps the object's own XML in a
	/// PersistenceDataXml envelope that also lists the extra types' assembly-qualified names.
	/// </summary>
	public abstract class PersistenceObject {

        /// <summary>
        /// Initial capacity only; the MemoryStream grows past it as needed.
        /// </summary>
        private const int DefaultMemoryStreamCapacity = 5000;

		/// <summary>
		/// The framework does not reuse serializers built with extra types, so each new one would
		/// generate another temporary assembly; this cache keeps one per distinct type list.
		/// </summary>
		private static readonly Dictionary<string, XmlSerializer> s_serializerCache = new Dictionary<string, XmlSerializer>();

		/// <summary>
		/// Key example: a root type and two extra types give "Root|A|B" with assembly-qualified
		/// names; the same types in another order make a separate entry.
		/// </summary>
		private static XmlSerializer GetCachedSerializer(Type type, Type[] extraTypes) {
			StringBuilder key = new StringBuilder(type.AssemblyQualifiedName);
			foreach (Type extraType in extraTypes) {
				key.Append('|').Append(extraType.AssemblyQualifiedName);
			}
			string cacheKey = key.ToString();
			lock (s_serializerCache) {
				XmlSerializer serializer;
				if (!s_serializerCache.TryGetValue(cacheKey, out serializer)) {
					serializer = new XmlSerializer(type, extraTypes);
					s_serializerCache.Add(cacheKey, serializer);
				}
				return serializer;
			}
		}

		#region RegisterTypes

		/// <summary>
		/// Implementations add every type the serializer must recognise; the values, in dictionary
		/// order, become the extra types.
		/// </summary>
		public abstract void RegisterTypes(Dictionary<int, Type> typesDictionary);
		
		#endregion //RegisterTypes

		#region Conversion

        #region ToStream
        
        /// <summary>
        /// The returned stream is positioned after the written XML, so a reader must reset Position
        /// first.
        /// </summary>
        public virtual MemoryStream ToStream() {
			MemoryStream stream = new MemoryStream(DefaultMemoryStreamCapacity);
			return (MemoryStream)this.ToStream(stream);
		}

		/// <summary>
		/// A null stream returns null and a non-writable one throws NotSupportedException; the
		/// envelope is written, not the object itself.
		/// </summary>
		public virtual Stream ToStream(Stream stream) {
			if (stream == null) {
				return null;
			}
			if (!stream.CanWrite) {
				throw new NotSupportedException(SR.GetString("LE_StreamNotWritable"));
			}

			PersistenceDataXml persistenceDataXml = GetPersistenceDataXml();
			XmlSerializer serializer = new XmlSerializer(typeof(PersistenceDataXml));
			serializer.Serialize(stream, persistenceDataXml);
			return stream;
		}

		#endregion //ToStream

		#region ToXml

		/// <summary>
		/// Writing through a StringWriter makes the XML declaration state UTF-16.
		/// </summary>
		public virtual string ToXml() {
			PersistenceDataXml persistenceDataXml = GetPersistenceDataXml();

			XmlSerializer serializer = new XmlSerializer(typeof(PersistenceDataXml));
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
			serializer.Serialize(sw, persistenceDataXml);
			
			return sb.ToString();
		}

        #endregion //ToXml

        #region ToJson

        /// <summary>
        /// Serializes the object itself with no envelope or type list, which is the form FromJson
        /// expects.
        /// </summary>
        public virtual string ToJson() {
			JavaScriptSerializer jss = new JavaScriptSerializer();
			return jss.Serialize(this);
		}

		#endregion //ToJson

		#region FromStream

		/// <summary>
		/// Reads the envelope, then rebuilds T from its inner XML through GetPersistenceObject.
		/// </summary>
		internal static T FromStream<T>(Stream stream) where T : PersistenceObject {
			XmlSerializer serializer = new XmlSerializer(typeof(PersistenceDataXml));
			PersistenceDataXml persistenceDataXml = serializer.Deserialize(stream) as PersistenceDataXml;
            return persistenceDataXml == null ? null : PersistenceObject.GetPersistenceObject<T>(persistenceDataXml);
        }

        #endregion //FromStream

        #region FromXml

        /// <summary>
        /// Empty or null text yields null before any parsing.
        /// </summary>
        internal static T FromXml<T>(string xml) where T : PersistenceObject {
			if (string.IsNullOrEmpty(xml)) {
				return default(T);
			}

			StringReader stringReader = new StringReader(xml);
			XmlSerializer serializer = new XmlSerializer(typeof(PersistenceDataXml));
			PersistenceDataXml persistenceDataXml = serializer.Deserialize(stringReader) as PersistenceDataXml;

            return persistenceDataXml == null ? null : PersistenceObject.GetPersistenceObject<T>(persistenceDataXml);
		}

		#endregion //FromXml

		#region FromJson

		/// <summary>
		/// Reads the plain object written by ToJson; empty or null text yields null.
		/// </summary>
		internal static T FromJson<T>(string json) where T : PersistenceObject {
			if (string.IsNullOrEmpty(json)) {
				return default(T);
			}

			JavaScriptSerializer jss = new JavaScriptSerializer();
			return jss.Deserialize<T>(json);
		}

		#endregion //FromJson

		#region GetPersistenceObject

		/// <summary>
		/// Empty inner XML yields null. The extra types come from a freshly created T, whose
		/// constructor may be non-public, so its RegisterTypes must cover every type present in the
		/// saved XML.
		/// </summary>
		internal static T GetPersistenceObject<T>(PersistenceDataXml persistenceDataXml) where T : PersistenceObject {
			if (string.IsNullOrEmpty(persistenceDataXml.Xml)) {
				return default(T);
			}

			PersistenceObject prototype = (PersistenceObject)Activator.CreateInstance(typeof(T), true);
			Type[] extraTypes = prototype.GetExtraTypes();

			StringReader stringReader = new StringReader(persistenceDataXml.Xml);
			XmlSerializer serializer = GetCachedSerializer(typeof(T), extraTypes);
			return serializer.Deserialize(stringReader) as T;

		}

		#endregion //GetPersistenceObject

		#region GetPersistenceDataXml

		/// <summary>
		/// Create Xml document represeting the instance of the object to persist (the contructor must be empty and not contains any parameter)
		/// </summary>
		/// <remarks>Deferent from BinaryFormatter list of types in Xml </remarks>
		protected virtual PersistenceDataXml GetPersistenceDataXml() {
			// Serializes this object with the cached serializer for its runtime type plus its
			// registered extra types.
			PersistenceDataXml persistenceDataXml = new PersistenceDataXml();

			Type[] extraTypes = this.GetExtraTypes();
			XmlSerializer serializer = GetCachedSerializer(this.GetType(), extraTypes);			
			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
			serializer.Serialize(sw, this);
			persistenceDataXml.Xml = sb.ToString();

			// Records the extra types' assembly-qualified names beside the XML.
			persistenceDataXml.Types = new List<string>();
			foreach (Type type in extraTypes) {
				persistenceDataXml.Types.Add(type.AssemblyQualifiedName);
			}

			return persistenceDataXml;
		}

		#endregion //GetPersistenceDataXml

		#region GetExtraTypes

		/// <summary>
		/// Builds a new dictionary on every call, so RegisterTypes runs each time; the array
		/// follows the dictionary's value order, which also shapes the serializer cache key.
		/// </summary>
		protected virtual Type[] GetExtraTypes() {
			Dictionary<int, Type> typeDictionary = new Dictionary<int, Type>();

			RegisterTypes(typeDictionary);

			Type[] extraTypes = new Type[typeDictionary.Count];
			typeDictionary.Values.CopyTo(extraTypes, 0);
			return extraTypes;
		}

		#endregion //GetExtraTypes

		#endregion //Conversion

	}

}
