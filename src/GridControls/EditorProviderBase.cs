using System;
using System.Collections.Generic;
using System.Collections;

using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.Web.UI.WebControls;
using System.Web.UI;
using Infragistics.Web.UI.Framework.Persistence;
using System.Reflection;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Contains settings that affect how and what editors are being used in the UI.
	/// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [ParseChildren(true)]
    [MergableProperty(true)]
	public abstract class EditorProviderBase : ObjectBase, ICollectionObject, ISupportEmbeddableEditors
    {
        #region Ctor

		public EditorProviderBase()
        {
		}
		#endregion // Ctor

		#region OwnerCollection

		private EditorProviderCollection _ownerCollection = null;

		/// <summary>
		/// Returns the collection that the current object belongs to.
		/// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EditorProviderCollection OwnerCollection
		{
			get { return this._ownerCollection; }
		}
		#endregion // OwnerCollection

		#region PropCount

		/// <summary>
		/// Returns the number of properties that this class has.
		/// </summary>
        /// <remarks>
        /// <para class="body">This comes in handy if you are deriving from this class and you override the Load/SaveViewState methods.</para>
        /// </remarks>
        protected override int PropCount
        {
            // ID is the only property and uses state slot 0; derived classes that add properties
            // must number theirs from this count.
            get { return 1; }
        }

		#endregion // PropCount

		#region ID

		/// <summary>
		/// Gets/Sets a string that identifies the provider.
		/// </summary>
		[DefaultValue("")]
        [NotifyParentProperty(true)]
		public string ID
		{
			get { return this.GetValue<string>(0, string.Empty);}
			set { this.SetValue(0, value); }
		}
		#endregion // ID

		#region Methods

		#region Abstract
		/// <summary>
		/// Returns an instance of the editor that the current provider represents
		/// </summary>
		/// <returns>the editor for the current provider</returns>
		public abstract WebControl GetEditor();

		#endregion // Abstract

		#region SaveClientProperties
		protected override void SaveClientProperties()
		{
			// The client class name is written before the base properties.
			this.WriteClientOnlyProperty("coc", this.ClientObjectClassName);

			base.SaveClientProperties ();
		}
		#endregion // SaveClientProperties

		#region ToString

		/// <summary>
		/// This method is used by the design time host to get a string value that represents  
        /// the current object. It is currently used to display the text in the "members" node
        /// in the property modal.
		/// </summary>
		public override string ToString()
		{
			return this.ID;

		}
		#endregion // ToString

		#region CanEdittype
		/// <summary>
		/// Determines whether the provider can edit objects of the specified type.
		/// </summary>
		/// <param name="t">The type of the new value.</param>
		/// <returns>True if the provider can edit values of specified type.</returns>
		protected virtual bool CanEditType( Type t) { return false; }
		#endregion // CanEditType

		#region CanRenderType
		/// <summary>
		/// Determines whether the provider can render objects of the specified type.
		/// </summary>
		/// <param name="t">The type of the new value.</param>
		/// <returns>True if the provider can render values of specified type.</returns>
		protected virtual bool CanRenderType( Type t ) { return false; }
		#endregion // CanRenderType

		#region RenderValue
		/// <summary>
		/// Used to convert the specified value using the current editor provider.
		/// </summary>
		/// <param name="obj">The object that is to be converted using the editor provider.</param>
		/// <returns>A <see cref="String" /> value representing the converted value.</returns>
		protected virtual string RenderValue(Object obj)
		{
			throw new NotSupportedException();
		}
		#endregion // RenderValue

		#region ClientObjectClassName
		/// <summary>
		/// For internal use only by the provider's on the client so that they know what JS object to create from.
		/// </summary>
		protected virtual string ClientObjectClassName
		{
			get { return "Infragistics.Web.UI.EditorProvider"; }
		}
		#endregion // ClientObjectClassName

		#region SetEditorProp
		internal void SetEditorProp( object value, string name )
		{
			// Calling GetEditor creates the editor if it does not exist yet.
			object editor = this.GetEditor();
			if ( null == editor )
				return;

			// Unknown property names are ignored silently.
			PropertyDescriptor pd = TypeDescriptor.GetProperties(editor)[name];
			if ( null == pd )
				return;

			pd.SetValue(editor, value);
		}
		#endregion // SetEditorProp

		#region SetEditorProp
		/// <summary>
		/// Follows a path of property names, e.g. ("A","B") sets editor.A.B. The walk stops
		/// silently at a null object or an unknown name.
		/// </summary>
		internal void SetEditorProp(object value, params string[] names)
		{
			object obj = this.GetEditor();
			if (null == obj)
				return;
			// The last name is the property to set; the names before it only lead to the object
			// that holds it.
			int stop = names.Length - 1;

			PropertyDescriptor pd;
			for (int i = 0; i < stop; i++)
			{
				if (null == obj)
					return;
				pd = TypeDescriptor.GetProperties(obj)[names[i]];
				if (null == pd)
					return;

				obj = pd.GetValue(obj);
			}
			if ( null == obj )
				return;

			pd = TypeDescriptor.GetProperties(obj)[names[stop]];
			if (null == pd)
				return;

			pd.SetValue(obj, value);
		}
		#endregion // SetEditorProp

		#region GetEditorProp
		internal object GetEditorProp(string name)
		{
			object obj = this.GetEditor();
			if (null == obj)
				return null;

			PropertyDescriptor pd = TypeDescriptor.GetProperties(obj)[name];
			if (null == pd)
				return null;

			return pd.GetValue(obj); 
		}

		#endregion // GetEditorProp

		#region GetEditorProp
		/// <summary>
		/// Gets the editor's property, will try to get an editor
		/// by ignoring the last object I.e. fetched from a sub-object
		/// </summary>
		/// <param name="names">The path of property names leading to the property.</param>
		/// <returns>The property value, or null if it cannot be reached.</returns>
		/// <example>
		/// on WebNumericEditor
		/// 
		/// object oValue = this.GetEditorProp("Value", "ValueConstraint", "DataValue");
		/// When trying to get the value of the "Value" Property, DataValue->ValueConstraint == "Value"
		/// it will ignore the trailing "DataValue" and will only try to get the int(not nullable) value
		/// </example>
		internal object GetEditorProp(params string[] names)
		{
			// Unlike the setter, a null editor is caught by the null checks in the loop or after
			// it.
			object obj = this.GetEditor();
			int stop = names.Length - 1;

			PropertyDescriptor pd;
			for (int i = 0; i < stop; i++)
			{
				if (null == obj)
					return null;
				pd = TypeDescriptor.GetProperties(obj)[names[i]];
				if (null == pd)
					return null;

				obj = pd.GetValue(obj);
			}
			if (null == obj)
				return null;

			pd = TypeDescriptor.GetProperties(obj)[names[stop]];
			if (null == pd)
				return null;

			return pd.GetValue(obj);
		}
		#endregion // GetEditorProp

		#region InitializeEditor
		protected virtual void InitializeEditor() { }
		#endregion // InitializeEditor

		#endregion // Methods

		#region ISupportEmbeddableEditors Members
		bool ISupportEmbeddableEditors.CanEditType(Type t)
		{
			return this.CanEditType(t);
		}

		bool ISupportEmbeddableEditors.CanRenderType(Type t)
		{
			return this.CanRenderType(t);
		}

		string ISupportEmbeddableEditors.RenderValue(object obj)
		{
			return this.RenderValue(obj);
		}


		#endregion

		#region ICollectionObject Members
		string ICollectionObject.GetObjectType()
		{
            // Dots become '~'; CreateCollectionObject reverses this to rebuild the type name.
            return this.GetType().FullName.Replace('.', '~');
		}

		void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
		{
			// Editors are attached to the grid's controls only after the grid is initialized, so
			// they are detached only in that case too.
			if (this._ownerCollection.Grid != null && this._ownerCollection.Grid.IsInitialized)
			{
				WebControl editor = this.GetEditor();

				// remove the editor from the collection of it exists
				if (null != editor)
					_ownerCollection.Grid.Controls.Remove(editor);
			}

			// Cleared last, because the grid is reached through the owner collection above.
			this._ownerCollection = null;
		}

		void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
		{
			// Must be set before the grid check below, which reads the grid through it.
			this._ownerCollection = owner as EditorProviderCollection;

			if (this._ownerCollection.Grid != null && this._ownerCollection.Grid.IsInitialized)
			{
				WebControl editor = this.GetEditor();

				// Try to create it in case it is not created yet
				if (null != editor)
					_ownerCollection.Grid.Controls.Add(editor);
			}
		}

		void ICollectionObject.SetDirty()
		{

			// Marks every stored value dirty so the whole provider is written to view state again.
			ICollection keys = this.ViewState.Keys;
			foreach (string key in keys)
			{
				this.ViewState.SetItemDirty(key, true);
			}
		}

		int ICollectionObject.Index
		{
			get
			{
				if (this._ownerCollection != null)
				{
					return this._ownerCollection.IndexOf(this);
				}

				return -1;
			}
		}
		#endregion
	}
}
