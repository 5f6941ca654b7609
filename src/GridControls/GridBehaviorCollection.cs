using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a collection of <see cref="GridBehavior"/>.
	/// </summary>
	[ElementType(typeof(GridBehavior))]
	public class GridBehaviorCollection:ObjectCollection, ISupportPersistence
	{
        #region Constructors
		
		#region GridBehaviorCollection

		public GridBehaviorCollection()
		{
		}

		#endregion //GridBehaviorCollection
        
        #endregion //Constructors

		#region Properties
		#region Grid

		/// <summary>
		/// Returns the underlying <see cref="WebDataGrid"/> instance.
		/// </summary>
		protected WebDataGrid Grid
		{
			get { return ControlMain as WebDataGrid; }
		}
		#endregion //Grid
		#endregion  //Properties	

			#region Methods
			#region ThrowMissingBehaviorException

			/// <summary>
			/// Throws an exception notifying that a behavior must be added in order for this to function.
			/// </summary>
			/// <param name="behaviorName">Represents the name of the missing behavior.</param>
		protected void ThrowMissingBehaviorException(string behaviorName)
		{
			throw new NullReferenceException(string.Format("Requested behavior '{0}' must be added to the Behaviors collection before it can be used.", behaviorName));
		}

			#endregion //ThrowMissingBehaviorException		

			#region LoadBehaviors
		/// <summary>
		/// Called when the owner grid is initializing the behaviors collection.
		/// </summary>
		protected internal virtual void LoadBehaviors()
		{

			// Only enabled behaviors are wired up. Column settings get the owning control and
			// their handlers before OnLoad runs, so OnLoad can rely on them.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Enabled)
				{
					IColumnSettings is2 = this[i] as IColumnSettings;
					if (is2 != null)
					{
						is2.ColumnSettings.ControlMain = ControlMain;
						is2.ColumnSettings.AttachEventHandlers();
					}
					IGridBehavior behavior = this[i];
					try
					{
						// An ArgumentException from one behavior is swallowed, so the rest still
						// load. Any other exception stops the loop.
						behavior.OnLoad();
					}
					catch (ArgumentException e1)
					{
					}
				}
			}

			// The behaviors-loaded event always fires after the loop, even when the collection is
			// empty. This dereferences Grid, so the owner must be a WebDataGrid here.
			WebDataGrid wg = this.Grid;
			wg.BehaviorEvents.OnBehaviorsLoaded(wg, null);
		}

			#endregion //LoadBehaviors

			#region UnloadBehaviors
		/// <summary>
		/// Called when the owner grid is unloading the behaviors collection.
		/// </summary>
		protected internal virtual void UnloadBehaviors()
		{
			// Mirrors LoadBehaviors: only enabled behaviors are visited, and column-setting
			// handlers are detached before OnUnload.
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Enabled)
				{
					IColumnSettings is2 = this[i] as IColumnSettings;
					if (is2 != null)
					{
						is2.ColumnSettings.DetachEventHandlers();
					}
					IGridBehavior behavior = this[i];
					try
					{
						behavior.OnUnload();
					}
					catch (ArgumentException e1)
					{
					}
				}
			}
		}

			#endregion //UnloadBehaviors	

			#region PartiallyClearBehaviors
		/// <summary>
		/// This method is called by the owner grid when it is cleared.
		/// </summary>
		protected internal virtual void PartiallyClearBehaviors()
		{
			for (int i = 0; i < this.Count; i++)
			{
				if (this[i].Enabled)
				{
					IGridBehavior behavior = this[i];
					try
					{
						behavior.OnPartialClear();
					}
					catch (ArgumentException e1)
					{
					}
				}
			}
		}
			
			#endregion //PartiallyClearBehaviors

			#region Add

		/// <summary>
		/// Adds the specified <see cref="GridBehavior" /> item to the collection.
		/// </summary>
		/// <param name="item">Represents the object to add to the collection.</param>
		public virtual int Add(GridBehavior item)
		{
			// A null item is ignored and -1 is returned instead of an index.
			if (item == null) return -1;

			// Adding an item that is already in the collection is a no-op that returns its
			// existing index, so it is not validated or inserted again.
			int idx = this.IndexOf(item);
			if (idx != -1)
			{
				return idx;
			}

			// Unless the behavior allows several instances, adding a second object of exactly the
			// same runtime type throws. Subclasses count as different types here.
			if (!((IGridBehavior)item).MultiInstancesAllowed())
			{
				Type t = item.GetType();
								foreach (GridBehavior b in this)
				{
					if (b.GetType() == t)
					{
						throw new Exception(string.Format(SR.GetString("LE_MultipleInstancesOfBehaviorNotAllowed"), t.FullName));
					}
				}

			}

			// A behavior that names a parent type may only be added under an owner whose type
			// accepts it. Behaviors without one must sit directly under a WebDataGrid, which
			// ValidateOwner checks.
			Type parentType = item.GetObjectParentType();
			if (parentType != null)
			{
				if (!parentType.IsAssignableFrom(this.Owner.GetType()))
				{
					throw new Exception(string.Format("The behavior of type {0} being added requires that it has a parent behavior of type {1}.  However, the parent type detected is {2}", 
						item.GetType().FullName, 
						parentType.FullName, 
						this.Owner.GetType().FullName));
				}
			}
			else
			{
				this.ValidateOwner(item);
			}

			int result = this.InternalAdd(item);
			// Items added after tracking has started must begin tracking at once. Otherwise their
			// changes would be missing from view state.
			if (((IStateManager)this).IsTrackingViewState)
			{
				((IStateManager)item).TrackViewState();
			}

			// Adding a data-bound behavior after the grid is initialized forces a rebind. Before
			// initialization the normal binding pass covers it.
			if (((IGridBehavior)item).RequiresDataBinding)
			{
				if (this.Grid != null && this.Grid.IsInitialized)
				{
					this.Grid.RequireDataBinding(true);
				}
			}

			return result;
		}

		/// <summary>
		/// Validates the specified item to be added to the collection.
		/// </summary>
		/// <param name="item">The <see cref="GridBehavior"/> item being added to the collection.</param>
		protected virtual void ValidateOwner(GridBehavior item)
		{
			if (!typeof(WebDataGrid).IsAssignableFrom(this.Owner.GetType()))
			{
				throw new Exception(string.Format("The behavior of type {0} being added requires that it has a parent behavior of type {1}.  However, the parent type detected is {2}",
					item.GetType().FullName,
					typeof(WebDataGrid).FullName,
					this.Owner.GetType().FullName));
			}
		}

		#endregion //Add
			#region Remove

		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="item">Represents the item to remove from the collection.</param>
		public override void Remove(ICollectionObject item)
		{
			// Removing a behavior that needed data binding also forces a rebind, because the
			// grid's data shape depends on it.
			if (((IGridBehavior)item).RequiresDataBinding && this.Grid != null)
			{
				this.Grid.RequireDataBinding(true);
			}

			base.Remove(item);
		}

			#endregion //Remove	

			#region Indexer

		/// <summary>
		/// Returns the <see cref="GridBehavior"/> at the specified index, or null if the index is out of range.
		/// </summary>
		/// <param name="index">The zero-based index of the behavior.</param>
		public virtual GridBehavior this[int index]
		{
			get
			{
				// Out-of-range indexes return null instead of throwing. Callers iterating by Count
				// never hit this case.
				if (index >= this.Count || index < 0)
					return null;

				return (GridBehavior)this.List[index];
			}
		}

			#endregion //Indexer
  
			#region GetBehavior

		/// <summary>
		/// Returns a <see cref="GridBehavior"/> by its specified name.
		/// </summary>
		/// <param name="name">String represents the name of the GridBehavior instance to return.</param>
		/// <returns>Returns an instance of GridBehavior derived type or null.</returns>
		public virtual GridBehavior GetBehavior(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;

			// Names are compared without case. The search is depth-first, so a top-level match
			// wins over one nested inside an earlier container.
			name = name.ToLower();
			for (int i = 0; i < this.Count; i++)
			{
				GridBehavior gb = this[i];
				if (gb.Name.ToLower() == name)
					return gb;

				if (gb is IGridBehaviorContainer)
				{
					GridBehavior gb1 = ((IGridBehaviorContainer)gb).Behaviors.GetBehavior(name);
					if (gb1 != null)
						return gb1;
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first behavior that implements the specified interface.
		/// </summary>
		/// <typeparam name="TInterface">The type of the interface to search for in the behaviors.</typeparam>
		/// <returns>A behavior of the specified type.</returns>
		public virtual TInterface GetBehaviorByInterface<TInterface>()
			where TInterface : IBehaviorInterface
		{
			// Depth-first search: each behavior is tested before its nested behaviors, and the
			// first match is returned. When nothing matches, the interface's default, null, is
			// returned.
			foreach (object behavior in this)
			{
				if (behavior is TInterface)
					return (TInterface)behavior;

				if (behavior is IGridBehaviorContainer)
				{
					object bhvr = ((IGridBehaviorContainer)behavior).Behaviors.GetBehaviorByInterface<TInterface>();
					if (bhvr != null)
						return (TInterface)bhvr;
				}
			}
			return default(TInterface);
		}

		/// <summary>
		/// Returns a <see cref="GridBehavior"/> by its Type.
		/// </summary>
		/// <param name="behaviorType">Represents the type of the behavior to search for in the collection.</param>
		/// <returns>A behavior of the specified type.</returns>
		public GridBehavior GetBehaviorByType(Type behaviorType)
		{
			foreach (GridBehavior behavior in this)
			{
				// Requires an exact runtime type match, so a subclass of behaviorType is not
				// found.
				if (behavior.GetType() == behaviorType)
					return behavior;

				if (behavior is IGridBehaviorContainer)
				{
					GridBehavior gb = ((IGridBehaviorContainer)behavior).Behaviors.GetBehaviorByType(behaviorType);
					if (gb != null)
						return gb;
				}
			}
			
			return null;
		}

			#endregion //GetBehavior
	
			#region Others
		/// <summary>
		/// This is used by the <see cref="T:Infragistics.Web.UI.Framework.Persistence.ISupportPersistence">ISupportPersistence</see> interface to persist information of behavior role since within the behavior role settings there could also be behavior role settings.
		/// </summary>
		/// <param name="objectType">The string of object type information.</param>
		/// <returns>A System.Object that is of the type of the objectType parameter.</returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			// Persisted type names use '~' in place of '.'. For example, "A~B~Sorting" becomes
			// "A.B.Sorting". An unresolvable name throws NotSupportedException.
			objectType = objectType.Replace('~', '.');

			Type behaviorRoleType = Type.GetType(objectType);
			if (behaviorRoleType == null)
			{
				throw new NotSupportedException();
			}

			return Activator.CreateInstance(behaviorRoleType) as ICollectionObject;
		}
		/// <summary>
		/// Returns the total count of client role ids that the current instance represents (both child and parent).
		/// </summary>
		public virtual int GetRoleCount()
		{
			int result = 0;
	
			for ( int i = 0; i < this.Count; i++)
			{
				// The count includes each behavior's own roles plus those of any nested behavior
				// collection.
				result += ((IGridBehavior)this[i]).GetRoleCount();
	
				if (this[i] is IGridBehaviorContainer)
					result += ((IGridBehaviorContainer)this[i]).Behaviors.GetRoleCount();
			}
	
			return result;
		}

			#endregion //Others
	
		#endregion  //Methods
	
		#region Implementation of IStateManager

		/// <summary>
		/// Requests data binding if any behavior requires it, then clears and unloads the behaviors.
		/// </summary>
		internal void PartialClear()
		{
			// One data-bound behavior is enough to request a rebind, so the loop stops at the
			// first match. Behaviors are partially cleared before they are unloaded.
			foreach (IGridBehavior behavior in this)
			{
				if (behavior.RequiresDataBinding)
				{
					this.Grid.RequireDataBinding(true);
					break;
				}
			}

			this.PartiallyClearBehaviors();
			this.UnloadBehaviors();
		}

		/// <summary>
		/// Called by the ASP.NET page framework to clear 
		/// out all of the internal collection.
		/// </summary>
		public override void Clear()
		{
			this.PartialClear();

			// The behaviors are cleared and unloaded while they are still in the list. base.Clear
			// then empties it.
			base.Clear();
		}

		#endregion //Implementation of IStateManager

		#region Public Methods

		/// <summary>
		/// Adds a new <see cref="GridBehavior"/> to the collection if there's no existing one of specific type
		/// </summary>
		public TBehavior CreateBehavior<TBehavior>() where TBehavior: GridBehavior, new()
		{
			// Returns the existing instance for single-instance types. A new one is created and
			// added only if none exists or multiple instances are allowed.
			TBehavior behavior = this.GetBehavior<TBehavior>();

			//Check for multi Instances allowed
			if (behavior == null || ((IGridBehavior)behavior).MultiInstancesAllowed())
			{
				behavior = new TBehavior();

				this.Add(behavior);
			}

			return behavior;
		}

		/// <summary>
		/// Returns a <see cref="GridBehavior"/> of specific type from the collection
		/// </summary>
		public TBehavior GetBehavior<TBehavior>() where TBehavior : GridBehavior
		{
			return GetBehaviorByType(typeof(TBehavior)) as TBehavior;
		}

		#endregion

		#region Overrrides

		public override string ToString()
		{
			return string.Empty;
		}

		#endregion

		#region Internal Methods

				#region GetRecordOffsetIndex

		/// <summary>
		/// Returns the offset index based on a collection of behaviors.
		/// </summary>
		internal protected int GetRecordOffsetIndex(GridBehaviorCollection behaviors)
		{
			int result = 0;
			// Sums RecordOffsetIndex over every behavior that has one, including nested
			// containers.
			foreach (GridBehavior behavior in behaviors)
			{
				IRecordOffsetIndex ibehavior = behavior as IRecordOffsetIndex;
				if (ibehavior != null)
				{
					result += ibehavior.RecordOffsetIndex;
					
				}
				if (behavior is IGridBehaviorContainer)
					result += this.GetRecordOffsetIndex(((IGridBehaviorContainer)behavior).Behaviors);
			}
			return result;

				#endregion //GetRecordOffsetIndex

		}

		#endregion //Internal Methods

		#region ISupportPersistence Members

		#region SaveSetings

		/// <summary>
		/// Serializes current instance into a ControlData instance.
		/// </summary>
		public virtual ControlData SaveSettings()
		{
			PersistenceManager pm = PersistenceManager.GetInstance();
			// Empty children are written only during this save. The flag is restored afterwards
			// because the manager is a shared instance.
			pm.SkipEmptyChild = false;
			ControlData page = PersistenceManager.GetInstance().SaveControlByDefault(this, "Behaviors");
			pm.SkipEmptyChild = true;

			return page;
		}

		#endregion //SaveSetings

		#region LoadSettings

		/// <summary>
		/// Loads the collection from the ControlData.
		/// </summary>
		/// <param name="data">The element of the ControlData to load.</param>
		public virtual void LoadSettings(ControlData data)
		{
			foreach (ControlData item in data.ChildControls)
			{
				string typ = ((ControlData)item).ControlTypeName;
				object obj = null;

				#region Use CreateBehavior

				//Create the created behavior using reflection.
				MethodInfo genericCreateBehavior = this.GetType().GetMethod("CreateBehavior");
				// Each saved child is recreated through CreateBehavior, so a behavior that already
				// exists is reused rather than duplicated. An unresolvable type name makes
				// MakeGenericMethod throw.
				MethodInfo specificCreateBehavior = genericCreateBehavior.MakeGenericMethod(new Type[] { Type.GetType(typ) });
				obj = specificCreateBehavior.Invoke(this, null);
				#endregion //Use CreateBehavior

				if (obj != null)
				{
					ISupportPersistence sp = obj as ISupportPersistence;

					// Behaviors with their own persistence load themselves. The rest use the
					// manager's default loader.
					if (sp == null)
					{
						PersistenceManager.GetInstance().LoadControl(obj, (ControlData)item);
					}
					else
					{
						sp.LoadSettings(item);
					}
				}
			}
			
		}

		#endregion //LoadSettings

		#endregion //ISupportPersistence Members

 		#region Protected/Internal Methods

			#region OnClear

		/// <summary>
		/// Called when all items in the collection are cleared.
		/// </summary>
		protected override void OnClear()
		{
			foreach (IGridBehavior behavior in this)
			{
				// Nested collections are cleared before this collection unloads its behaviors.
				if (behavior is IGridBehaviorContainer)
					((IGridBehaviorContainer)behavior).Behaviors.OnClear();
			}

			//Now, unload the behaviors
			this.UnloadBehaviors();

			base.OnClear();
		}

			#endregion //OnClear

 		#endregion // Protected/Internal Methods
	}

	/// <summary>
	/// Provides information about available behaviors and their attribtes.
	/// </summary>
	public class Behaviors:GridBehaviorCollection
	{
		#region Constructor

		public Behaviors()
		{
		}

		/// <param name="grid">WebDataGrid</param>
		public Behaviors(WebDataGrid grid)
		{
			this.ControlMain = _grid = grid;
			this.Init();
		}

		#endregion //Constructor


		#region Private Members
			#region Member Variables

		private WebDataGrid _grid;
		private Paging _paging;
		private Selection _selection;
		private Activation _activation;
		private RowSelectors _rowSelectors;
		private ColumnMoving _columnMoving;
		private ColumnResizing _columnResizing;
		private EditingCore _editing;
		private Sorting _sorting;
		private Filtering _filtering;		
		private ColumnFixing _columnFixing;
		private VirtualScrolling _virtualScrolling;
		private SummaryRow _footerSummaries;
		private Clipboard _clipboard;

			#endregion //Member Variables
	
			#region Handlers
		
		private GridBehaviorEvents.RegisterScriptsHandler _registerScriptsHandler;

			#endregion //Handlers

		#endregion //Private Members

		#region Properties
			#region Public Properties
		#region Grid
		public WebDataGrid Grid 
		{
			get { return _grid; }
		}
		#endregion //Grid
		#region RecordIndexOffset

		/// <summary>
		/// Represents the offset of the current record.
		/// </summary>
		public int RecordIndexOffset
		{
			get
			{
				return GetRecordOffsetIndex(this);
			}
		}
		#endregion // RecordIndexOffset

		#region ShouldSerialize......

		/// <summary>
		/// Determines if the Paging behavior should be serialized.
		/// </summary>
			protected bool ShouldSerializePaging()
		{
			return true;
		}

		/// <summary>
		/// Returns the Paging behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Paging Paging
		{
			get
			{
				// Cached on first lookup. A null result is not cached, so the lookup repeats until
				// the behavior is present. A cached instance stays after it is removed.
				if (_paging == null)
					_paging = this.GetBehavior<Paging>();
				return _paging;
			}
		}

		/// <summary>
		/// Determines if the Selection behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeSelection()
		{
			return true;
		}

		/// <summary>
		/// Returns the Selection behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Selection Selection
		{
			get
			{
				if (_selection == null)
					_selection = this.GetBehavior<Selection>();
				return _selection;
			}
		}

		/// <summary>
		/// Determines if the Activation behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeActivation()
		{
			return true;
		}

		/// <summary>
		/// Returns the Activation behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Activation Activation
		{
			get
			{
				if (_activation == null)
					_activation = this.GetBehavior<Activation>();
				return _activation;
			}
		}

		/// <summary>
		/// Determines if the RowSelectors behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeRowSelectors()
		{
			return true;
		}

		/// <summary>
		/// Returns the RowSelectors behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public RowSelectors RowSelectors
		{
			get
			{
				if (_rowSelectors == null)
					_rowSelectors = this.GetBehavior<RowSelectors>();
				return _rowSelectors;
			}
		}

		/// <summary>
		/// Determines if the ColumnMoving behavior should be serialized
		/// </summary>
		protected bool ShouldSerializeColumnMoving()
		{
			return true;
		}

		/// <summary>
		/// Returns the ColumnMoving behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public ColumnMoving ColumnMoving
		{
			get
			{
				if (_columnMoving == null)
					_columnMoving = this.GetBehavior<ColumnMoving>();
				return _columnMoving;
			}
		}

		/// <summary>
		/// Determines if the ColumnResizing behavior should be serialized
		/// </summary>
		protected bool ShouldSerializeColumnResizing()
		{
			return true;
		}

		/// <summary>
		/// Returns the ColumnResizing behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public ColumnResizing ColumnResizing
		{
			get
			{
				if (_columnResizing == null)
					_columnResizing = this.GetBehavior<ColumnResizing>();
				return _columnResizing;
			}
		}

		/// <summary>
		/// Determines if the EditingCore behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeEditingCore()
		{
			return true;
		}

		/// <summary>
		/// Returns the EditingCore behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public EditingCore EditingCore
		{
			get
			{
				if (_editing == null)
					_editing = this.GetBehavior<EditingCore>();
				return _editing;
			}
		}

		/// <summary>
		/// Determines if the Sorting behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeSorting()
		{
			return true;
		}

		/// <summary>
		/// Returns the Sorting behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Sorting Sorting
		{
			get
			{
				if (_sorting == null)
					_sorting = this.GetBehavior<Sorting>();
				return _sorting;
			}
		}

		/// <summary>
		/// Determines if the Filtering behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeFiltering()
		{
			return true;
		}

		/// <summary>
		/// Returns the Filtering behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Filtering Filtering
		{
			get
			{
				if (_filtering == null)
					_filtering = this.GetBehavior<Filtering>();
				return _filtering;
			}
		}

		/// <summary>
		/// Determines if the Column Fixing behavior should be serialized.
		/// </summary>
		protected bool ShouldSerializeColumnFixing()
		{
			return true;
		}

		/// <summary>
		/// Returns the ColumnFixing behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public ColumnFixing ColumnFixing
		{
			get
			{
				if (_columnFixing == null)
					_columnFixing = this.GetBehavior<ColumnFixing>();
				return _columnFixing;
			}
		}

		/// <summary>
		/// Determines if the VirtualScrolling should be serialized.
		/// </summary>
		protected bool ShouldSerializeVirtualScrolling()
		{
			return true;
		}

		/// <summary>
		/// Returns the VirtualScrolling behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public VirtualScrolling VirtualScrolling
		{
			get
			{
				if (_virtualScrolling == null)
					_virtualScrolling = this.GetBehavior<VirtualScrolling>();
				return _virtualScrolling;
			}
		}

		/// <summary>
		/// Determines if the FooterSummaries behavior should be serialized
		/// </summary>
		protected bool ShouldSerializeSummaryRow()
		{
			return true;
		}

		/// <summary>
		/// Returns the SummaryRow behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public SummaryRow SummaryRow
		{
			get
			{
				if (_footerSummaries == null)
					_footerSummaries = this.GetBehavior<SummaryRow>();
				return _footerSummaries;
			}
		}

		/// <summary>
		/// Determines if the Clipboard behavior should be serialized
		/// </summary>
		protected bool ShouldSerializeClipboard()
		{
			return true;
		}

		/// <summary>
		/// Returns the Clipboard behavior of the collection, if present.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[PersistenceIgnoreEmpty(false)]
		public Clipboard Clipboard
		{
			get
			{
				if (_clipboard == null)
					_clipboard = this.GetBehavior<Clipboard>();
				return _clipboard;
			}
		}

			#endregion //ShouldSerialize......

		

		#endregion //Public Properties
		#endregion //Properties

		#region Methods
			
			#region Init		

		#region Init

		protected internal virtual void Init()
		{
			// With no grid there is nothing to attach to. Instances built by the parameterless
			// constructor take this path.
			if (this.Grid == null) return;
			if (this._registerScriptsHandler == null)
			{
				this._registerScriptsHandler = new GridBehaviorEvents.RegisterScriptsHandler(RegisterScripts);
				this.Grid.BehaviorEvents.RegisterScripts += this._registerScriptsHandler;

			}

		}

		private void RegisterScripts(object sender, RegisterScriptsEventArgs e)
		{
			for (int i = 0; i < this.Count; i++)
			{
				((IGridBehavior)this[i]).RegisterScripts(e.ScriptReferences);
			}
		}

		#endregion //Init

			#endregion //Init

			#region InternalInsert

		/// <summary>
		/// Initializes the collection when the first behavior is inserted.
		/// </summary>
		protected internal override int InternalInsert(int index, ICollectionObject collectionObject)
		{
			// The script registration handler is attached only when the first behavior goes in.
			// Init does nothing on a second call while a handler is held, so a handler is never
			// registered twice.
			if (this.Count == 0)
				this.Init();

			return base.InternalInsert(index, collectionObject);
		}

			#endregion //InternalInsert

			#region UnloadBehaviors

		/// <summary>
		/// Detaches the script registration handler and unloads the behaviors.
		/// </summary>
		protected internal override void UnloadBehaviors()
		{
			// The handler is detached before the behaviors unload, so scripts of unloaded
			// behaviors are not registered. A later insert into an empty collection attaches it
			// again.
			if (this._registerScriptsHandler != null)
			{
				this.Grid.BehaviorEvents.RegisterScripts -= this._registerScriptsHandler;
				this._registerScriptsHandler = null;
			}

			base.UnloadBehaviors();
		}

			#endregion //UnloadBehaviors

		#endregion //Methods

	}
}
