using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;



namespace Infragistics.Web.UI.GridControls
{
	#region ColumnFixingClientEvents


	/// <summary>
	///  Provides a class for maintaining the client events for a ColumnFixing object.
	/// </summary>
	public class ColumnFixingClientEvents : BehaviorClientEventsBase
	{
		#region Private Variables


		private ColumnFixing _columnFixing;

		#endregion //Private Variables


		private ColumnFixing ColumnFixing
		{
			get { return _columnFixing; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnFixingClientEvents"/> class.
		/// </summary>
		public ColumnFixingClientEvents(WebDataGrid owner, ColumnFixing columnFixing, bool trackViewState) : base(owner, trackViewState) 
		{
			_columnFixing = columnFixing;
			
			this.AddNames( _namesLocal );
		}

		#region Static Variables

		private static string[] _namesLocal = {"FixedStateChanging", "FixedStateChanged" };

		private const int NumberOfPropertiesLocal = 2;
		/// <summary>
		/// The 3 counts the slots of the base class. The local IDs 3 and 4 follow them and must
		/// line up with the order of _namesLocal, which AddNames registers.
		/// </summary>
		protected const int NumberOfProperties = 3 + NumberOfPropertiesLocal;

		private const int FixedStateChangingID = 3;
		private const int FixedStateChangedID = 4;

		#endregion //Static Variables

		#region Properties

		#region Public Properties


		#region FixedStateChanging+FixedStateChanged

		/// <summary>
		/// Event occurring before the fixed state of columns changes.
		/// </summary>
		[LocalizedDescription("LD_CV_FixedStateChanging")]
		[Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.FixingEventArgs" })]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v" + AssemblyVersion.Major + "." + AssemblyVersion.Minor + ", Version="
			+ AssemblyVersion.Version + ", Culture=neutral, PublicKeyToken=" + AssemblyVersion.PublicKey, typeof(System.Drawing.Design.UITypeEditor))]
		[Framework.SwitchToDesignView(true)]
		public string FixedStateChanging
		{
			get
			{
				return this.GetProperty(FixedStateChangingID);
			}
			set
			{
				this.SetProperty(FixedStateChangingID, value);
			}
		}

		/// <summary>
		/// Event occurring after the fixed state of columns has changed.
		/// </summary>
		[DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v" + AssemblyVersion.Major + "." + AssemblyVersion.Minor + ", Version="
			+ AssemblyVersion.Version + ", Culture=neutral, PublicKeyToken=" + AssemblyVersion.PublicKey, typeof(System.Drawing.Design.UITypeEditor))]
		[Framework.ClientSideEventArguments(new string[] { "sender", "Infragistics.Web.UI.WebDataGrid", "eventArgs", "Infragistics.Web.UI.FixedEvenArgs" })]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_CV_FixedStateChanged")]
		[Framework.SwitchToDesignView(true)]
		public string FixedStateChanged
		{
			get
			{
				return this.GetProperty(FixedStateChangedID);
			}
			set
			{
				this.SetProperty(FixedStateChangedID, value);
			}
		}




		#endregion //FixedStateChanging+FixedStateChanged


		#endregion //Public Properties




		#endregion //Properties

		#region Methods

		#region PostBackAction

		/// <summary>
		/// Gets an AutoPostBackFlag value indicating the action to perform when the client event occurs.
		/// </summary>
		/// <param name="indexOfClientEventName">The index of the client event.</param>
		/// <returns></returns>
		protected override AutoPostBackFlag PostBackAction(int indexOfClientEventName)
		{
			if (indexOfClientEventName == FixedStateChangingID )
			{
				// FixedStateChanging posts back, asynchronously when the grid has Ajax enabled and
				// as a full postback otherwise. FixedStateChanged never posts back on its own.
				return (ColumnFixing.Grid.EnableAjax) ? AutoPostBackFlag.Async : AutoPostBackFlag.On ;
			}

			if (indexOfClientEventName == FixedStateChangedID )
			{
				return AutoPostBackFlag.Off ;
			}

			return base.PostBackAction(indexOfClientEventName);
		}


		#endregion //PostBackAction


		#endregion //Methods

	}

	#endregion // ColumnFixingClientEvents
    
	#region FixedStateChangedEventArgs


    
	/// <summary>
	/// Contains event data when the fixed column state changes.
	/// </summary>
	public class FixedStateChangedEventArgs : EventArgs
	{
		private List<FixedColumnInfo> _affectedColumns;
		private bool _isFixed;

		/// <summary>
		/// Initializes an instance of the <see cref="FixedStateChangedEventArgs"/> class.
		/// </summary>
		/// <param name="affectedColumns">The set of columns with the updated fixed state.</param>
		/// <param name="isFixed">Indicates the type of change update that occurred.</param>
		public FixedStateChangedEventArgs(List<FixedColumnInfo> affectedColumns, bool isFixed)
		{
			_affectedColumns = affectedColumns;
			_isFixed = isFixed;
		}

		/// <summary>
		/// Gets the collection of columns whose fixed state changed.
		/// </summary>
		public List<FixedColumnInfo> AffectedColumns
		{
			get
			{
				return _affectedColumns;
			}
		}

		/// <summary>
		/// Gets if the columns were fixed.
		/// </summary>
		/// <remarks>
		/// <p>A value of <b>True</b> indicates the column is fixed.</p>
		/// <p>A value of <b>False</b> indicates the column was unfixed.</p>
		/// </remarks>
		public bool IsFixed
		{
			get
			{
				return _isFixed;
			}
		}
	}



	#endregion //FixedStateChangedEventArgs
	#region ColumnSetting

	/// <summary>
	/// Provides a class for maintaining the behavior settings for a column.
	/// </summary>
	/// <see cref="Infragistics.Web.UI.GridControls.WebDataGrid.ColumnSettings"/>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ColumnSetting : ObjectBase, ICollectionObject
	{
		private const string ColumnKeyID = "CS_CK";

		private WebDataGrid _grid;
		private ColumnSettingCollection ownerCollection;
		private KeyChangedEventHandler _keyChangedEvent;

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnSetting"/> class.
		/// </summary>
		/// <param name="grid">The owner grid.</param>
		public ColumnSetting(WebDataGrid grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnSetting"/>.
		/// </summary>
		public ColumnSetting()
		{
		}


		protected internal override string FullAddress
		{
			get
			{
				return this.ColumnKey;
			}
		}



		/// <summary>
		/// Gets the owning grid.
		/// </summary>
		protected WebDataGrid Grid
		{
			get
			{
				// The grid reached through the owning collection takes precedence over the one
				// passed to the constructor.
				if (this.OwnerCollection != null)
				{
					return this.OwnerCollection.ControlMain as WebDataGrid;
				}
				return _grid;
			}
		}

		/// <summary>
		/// Gets the collection this setting is a part of.
		/// </summary>
		protected internal ColumnSettingCollection OwnerCollection
		{
			get { return this.ownerCollection; }
		}

		/// <summary>
		/// Gets/Sets a string value specifying the column this setting affects.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_P_ColumnKey")]
		[Editor("Infragistics.Web.UI.Design.ColumnSettingKeyEditor," + AssemblyVersion.DesignAssemblyName, typeof(System.Drawing.Design.UITypeEditor))]
		public string ColumnKey
		{
			get { return this.GetValue(ColumnKeyID, ""); }
			set 
			{
				// The handler is detached using the old key before the new key is stored, because
				// Detach looks the column up by the current ColumnKey.
				String currentKey = this.ColumnKey;
				if (!String.IsNullOrEmpty(currentKey))
				{
					this.DetachEventHandlers();
				}
				this.SetValue(ColumnKeyID, value);
				// An empty key attaches nothing, so a setting with no key never follows column
				// renames.
				if (!String.IsNullOrEmpty(value))
				{
					this.AttachEventHandlers();
				}
			}
		}

		#region AttachEventHandlers
		/// <summary>
		/// Attaches the event handlers having to do with synchronizing this object on the server when a column's key is changed.
		/// </summary>
		protected internal void AttachEventHandlers()
		{
			WebDataGrid targetGrid = this.Grid;
			if (targetGrid == null)
				return;

			ControlDataField targetColumn = null;
			if (targetGrid.Fields != null)
				targetColumn = targetGrid.Fields.FromKey(this.ColumnKey) as ControlDataField;
			if (targetColumn == null && targetGrid.Columns != null)
				targetColumn = targetGrid.FindColumn(this.ColumnKey);

			// If we found the column that we target then attach to its KeyChanged event so that we can update our ColumnKey attribute
			// when the key of the column changes.
			if (targetColumn != null && _keyChangedEvent == null)
			{
				_keyChangedEvent = new KeyChangedEventHandler(this.ColumnKeyChanged);
				targetColumn.KeyChanged += new KeyChangedEventHandler(this.ColumnKeyChanged);
			}
		}
		#endregion //AttachEventHandlers

		#region DetachEventHandlers
		/// <summary>
		/// Detaches the event handlers having to do with synchronizing this object on the server when a column's key is changed.
		/// </summary>
		protected internal void DetachEventHandlers()
		{
			WebDataGrid targetGrid = this.Grid;
			if (targetGrid == null)
				return;

			ControlDataField targetColumn = null;
			if (targetGrid.Fields != null)
				targetColumn = targetGrid.Fields.FromKey(this.ColumnKey) as ControlDataField;
			// For the Columns fallback, Detach uses Columns.FromKey while Attach uses FindColumn.
			// A column found only one way may stay subscribed.
			if (targetColumn == null && targetGrid.Columns != null)
				targetColumn = targetGrid.Columns.FromKey(this.ColumnKey);

			if (targetColumn != null && _keyChangedEvent != null)
			{
				targetColumn.KeyChanged -= _keyChangedEvent;
				_keyChangedEvent = null;
			}
		}
		#endregion //DetachEventHandlers
		#region ColumnKeyChanged
		/// <summary>
		/// Applied to the KeyChanged event of the target column. 
		/// Updates the ColumnKey attribute of this object to match the new column key.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ColumnKeyChanged(object sender, KeyChangedEventArgs e)
		{
			// This writes the stored value directly, without going through the ColumnKey setter,
			// so the subscription to the renamed column stays in place.
			this.SetValue(ColumnKeyID, e.Field.Key);
		}
		#endregion

		#region ICollectionObject members

		string ICollectionObject.GetObjectType()
		{
			// The type name is stored with dots replaced by '~'. CreateCollectionObject ignores
			// this string and always builds the collection's own setting type.
			return this.GetType().FullName.Replace('.', '~');
		}

		void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
		{
			if (this.ownerCollection == owner)
				this.ownerCollection = null;

			this.DetachEventHandlers();
		}

		void ICollectionObject.OnAddedToCollection(ObjectCollection owner)
		{
			// Only the first owner is recorded. Adding the setting to a second collection keeps
			// the first as OwnerCollection.
			if (this.ownerCollection == null)
				this.ownerCollection = owner as ColumnSettingCollection;

			// A setting added while the owner is tracking viewstate marks all its keys dirty, so
			// its whole state is saved this request and not only later changes.
			if (((System.Web.UI.IStateManager)owner).IsTrackingViewState)
			{
				this.TrackViewState();
				((ICollectionObject)this).SetDirty();
			}

			this.AttachEventHandlers();
		}

		void ICollectionObject.SetDirty()
		{
			System.Collections.ICollection vsKeys = this.ViewState.Keys;
			foreach (string key in vsKeys)
			{
				this.ViewState.SetItemDirty(key, true);
			}
		}

		int ICollectionObject.Index
		{
			get
			{
				if (this.OwnerCollection != null)
					return this.OwnerCollection.IndexOf(this);
				else
					return -1;
			}
		}


		#endregion //ICollectionObject members

		protected override int PropCount
		{
			get 
			{
				return 0;
			}
		}

		#region OnSerializeClientProperties



		//In some instances we ay want to serialize properties for use in client code that we don't need to keep around on the server.
		//In this instance, we'll still want to override this method for the sake of performance
		protected override void SaveClientProperties()
		{
			this.WriteClientOnlyProperty("ck", this.ColumnKey);
			base.SaveClientProperties();
		}




		#endregion //OnSerializeClientProperties
	}
	#endregion //ColumnSetting
	#region ColumnFixingSetting

	/// <summary>
	/// Provides a class for maintaining the behavior settings for a column for the ColumnFixing behavior.
	/// </summary>
	/// <see cref="Infragistics.Web.UI.GridControls.WebDataGrid.ColumnSettings"/>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ColumnFixingSetting : ColumnSetting
	{
		private const string ENABLE = "P0";
		private const string SHOWFIXBUTTON = "P1";
		private const string FIXBUTTONALIGNMENT = "P2";
		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnFixingSetting"/> class.
		/// </summary>
		/// <param name="grid">The owner grid.</param>
		public ColumnFixingSetting(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnFixingSetting"/> class.
		/// </summary>
		/// <param name="grid">The owner grid.</param>
		/// <param name="columnKey">The column to target.</param>
		public ColumnFixingSetting(WebDataGrid grid, String columnKey)
			: base(grid)
		{
			this.ColumnKey = columnKey;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnFixingSetting"/>.
		/// </summary>
		public ColumnFixingSetting() { }

		/// <summary>
		///  Gets/Sets if this column is fixable.
		/// </summary>
		/// <remarks>If the grid's <see cref="ColumnFixing.EnableFixing" /> is <b>False</b>, then the value of this
		/// property does not matter because the fixing controls are not shown.</remarks>
		/// <see cref="ColumnFixing.EnableFixing"/>
		[DefaultValue(true)]
		[LocalizedDescription("LD_P_CFixS_Enabled")]
		public bool EnableFixing
		{
			get { return this.GetValue(ENABLE, true); }
			set { this.SetValue(ENABLE, value); }
		}

		/// <summary>
		/// Gets/Sets the default fixed alignment for this column
		/// </summary>
		/// <remarks> This will only be honored when the <see cref="ColumnFixing.FixLocation"/> is changed by the user. If one of the
		/// fixing methods is called directly the passed direction wins.</remarks>
		/// <see cref="FixedColumnInfo" />
		/// <seealso cref="ColumnFixing.Fix(System.String,Infragistics.Web.UI.GridControls.FixLocation)"/>
		/// <seealso cref="ColumnFixing.Fix(System.String[],Infragistics.Web.UI.GridControls.FixLocation[])"/>
		/// <seealso cref="ColumnFixing.Fix(Infragistics.Web.UI.GridControls.GridField[],Infragistics.Web.UI.GridControls.FixLocation[])"/>
		/// <seealso cref="ColumnFixing.Fix(Infragistics.Web.UI.GridControls.GridField,Infragistics.Web.UI.GridControls.FixLocation)"/>
		[LocalizedDescription("LD_P_CFixS_FixLocation")]
		[DefaultValue(FixLocation.Left)]
		public FixLocation FixLocation
		{
			// FixLocation is kept in numeric slot 0, apart from the string-keyed P0 to P2 values.
			// PropCount 1 reserves that slot.
			get { return (FixLocation)this.GetValue(0, FixLocation.Left); }
			set { this.SetValue(0, value); }
		}

		/// <summary>
		/// Gets/Sets if the Fix buttons are shown when rendered. <strong>Default:</strong> true
		/// </summary>
		/// <seealso cref="ColumnFixing.FixButtonAlignment"/>
		[DefaultValue(true)]
		[LocalizedDescription("LD_P_CFixS_ShowFixButton")]
		public bool ShowFixButton
		{
			get { return this.GetValue(SHOWFIXBUTTON, true); }
			set { this.SetValue(SHOWFIXBUTTON, value); }
		}
		/// <summary>
		/// Gets/Sets the alignment of the Fix buttons when <see cref="ShowFixButton"/> is true.
		/// </summary>
		[DefaultValue(HeaderButtonAlignment.Right)]
		[LocalizedDescription("LD_P_CFixS_ButtonAlignment")]
		public HeaderButtonAlignment FixButtonAlignment
		{
			get { return (HeaderButtonAlignment)this.GetValue(FIXBUTTONALIGNMENT, HeaderButtonAlignment.Right); }
			set { this.SetValue(FIXBUTTONALIGNMENT, value); }
		}

		protected override int PropCount
		{
			get 
			{
				return 1;
			}
		}

		protected override void SaveClientProperties()
		{
			this.WriteClientOnlyProperty("cfse", this.EnableFixing);
			this.WriteClientOnlyProperty("cfsba", this.FixButtonAlignment);
			this.WriteClientOnlyProperty("cfssfb", this.ShowFixButton);

			base.SaveClientProperties();
		}
	}
	#endregion //ColumnFixingSetting
	#region ColumnSettingCollection

	/// <summary>
	/// Provides a headless collection for maintaining the behavior settings for column.
	/// </summary>
	[TypeConverter(typeof(NoteExpandableCollectionConverter))]
	public abstract class ColumnSettingCollection : ObjectCollection
	{
		private WebDataGrid _grid;
		private IBand _band;

		public ColumnSettingCollection(WebDataGrid grid)
        {
			_grid = grid;
        }
		public ColumnSettingCollection() { }




        /// <summary>
        /// Add a ColumnSetting to the collection
        /// </summary>
        /// <param name="columnSetting"></param>
        public void Add(ColumnSetting columnSetting)
        {
            this.InternalAdd(columnSetting);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                this.SetDirty();
        } 


        /// <summary>
        /// Gets the index of the specified item in the collection.
        /// </summary>
        /// <param name="item">The ColumnSetting to find.</param>
        /// <returns>The index of the specified item.</returns>
        public int IndexOf(ColumnSetting item)
        {
            return base.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item in the collection specified index.
        /// </summary>
        /// <param name="index">The index to insert at.</param>
        /// <param name="item">The ColumnSetting to insert.</param>
        public void Insert(int index, ColumnSetting item)
        {
            this.InternalInsert(index, item);
        }

        /// <summary>
        /// Determines whether the collection contains an item.
        /// </summary>
        /// <param name="item">The ColumnSetting to find.</param>
        /// <returns>True, if the ColumnSetting is in the collection. False.</returns>
        public bool Contains(ColumnSetting item)
        {
            return base.Contains(item);
        }

        public bool Contains(string key)
        {
			// Only the first setting whose key matches counts. Duplicate keys are not prevented.
			foreach (ColumnSetting setting in this.List)
			{
				if (setting.ColumnKey == key)
				return true;
			}
			return false;
        }
        
        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="item">The ColumnSetting to remove.</param>
        public void Remove(ColumnSetting item)
        {
            this.InternalRemove(item);
        }

        #region Indexer Properties

        public ColumnSetting this[int index]
        {
            get { return (ColumnSetting)this.List[index]; }
            set { this.List[index] = value; }
        }

		public ColumnSetting this[string columnKey]
		{
			get
			{
				foreach (ColumnSetting setting in this.List)
				{
					if (setting.ColumnKey == columnKey)
						return setting;
				}
				return null;
			}
		}

        #endregion

		#region Internal Methods

		protected internal void AttachEventHandlers()
		{
			foreach (ColumnSetting setting in this)
			{
				setting.AttachEventHandlers();
			}
		}

		protected internal void DetachEventHandlers()
		{
			foreach (ColumnSetting setting in this)
			{
				setting.DetachEventHandlers();
			}
		}

		/// <summary>
		/// Gets the Grid this collection belongs to.
		/// </summary>
		protected internal WebDataGrid Grid
		{
			get
			{
				// A grid given explicitly wins over ControlMain.
				if (_grid != null)
				return _grid;
			
				return this.ControlMain as WebDataGrid;
			}
			set
			{
				_grid = value;
			}
		}

		protected internal IBand Band
		{
			get
			{
				return _band;
			}
			set
			{
				_band = value;
			}
		}
		#endregion //Internal Methods
	}
	#endregion //ColumnSettingCollection
	#region ColumnFixingSettings

    /// <summary>
    /// Provides a headless collection for maintaining the behavior setting for a column for the ColumnFixing behavior.
    /// </summary>
    public class ColumnFixingSettings : ColumnSettingCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnFixingSettings"/> class.
        /// </summary>
        public ColumnFixingSettings()
        {
        }
        public ColumnFixingSettings(WebDataGrid grid)
            : base(grid)
        {
        }


        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            ColumnFixingSetting setting = new ColumnFixingSetting(this.Grid);

            return setting;
        }



        /// <summary>
        /// Adds a ColumnFixingSetting to the collection.
        /// </summary>
        /// <param name="item">The ColumnFixingSetting to add.</param>
        public void Add(ColumnFixingSetting item)
        {
            this.InternalAdd(item);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                this.SetDirty();
            
        } 


        /// <summary>
        /// Gets the index of the specified item in the collection.
        /// </summary>
        /// <param name="item">The ColumnFixingSetting to find.</param>
        /// <returns>The index of the specified item.</returns>
        public int IndexOf(ColumnFixingSetting item)
        {
            return base.IndexOf(item);
        }

		/// <summary>
		/// Gets the colum fixing settings associated with a key
		/// </summary>
		/// <param name="key">The column key to look for.</param>
		/// <returns>Null if it isn't found</returns>
		public ColumnFixingSetting GetColumnFixingSetting(String key)
		{
			foreach (ColumnFixingSetting c in this.List)
			{
				// The match is case-insensitive under the current culture. The indexer and
				// Contains(string) use case-sensitive ==, so they can disagree for a key that
				// differs only in case.
				if (String.Equals(c.ColumnKey, key, StringComparison.CurrentCultureIgnoreCase))
				{
					return c;
				}
			}

			return null;
		}

        /// <summary>
        /// Inserts an item in the collection specified index.
        /// </summary>
        /// <param name="index">The index to insert at.</param>
        /// <param name="item">The ColumnFixingSetting to insert.</param>
        public void Insert(int index, ColumnFixingSetting item)
        {
            this.InternalInsert(index, item);
        }

        /// <summary>
        /// Determines whether the collection contains an item.
        /// </summary>
        /// <param name="item">The ColumnFixingSetting to find.</param>
        /// <returns>True, if the ColumnFixingSetting is in the collection. False.</returns>
        public bool Contains(ColumnFixingSetting item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="item">The ColumnFixingSetting to remove.</param>
        public void Remove(ColumnFixingSetting item)
        {
            this.InternalRemove(item);
        }

        #region Indexer Properties

		/// <summary>
		/// Gets the column fixing settings associated with a column key.
		/// </summary>
		public ColumnFixingSetting this[string columnKey]
		{
			get
			{
				return base[columnKey] as ColumnFixingSetting;
			}
		}

        public ColumnFixingSetting this[int index]
        {
            get { return (ColumnFixingSetting)this.List[index]; }
            set { this.List[index] = value; }
        }

        #endregion //Indexer Properties

	}
	#endregion //ColumnFixingSettings
	#region FixedColumnInfo

	/// <summary>
	/// Represents a column that is fixed in a particular direction and is intended for use with the <see cref="ColumnFixing.Fix(Infragistics.Web.UI.GridControls.GridField[])"/> method. 
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class FixedColumnInfo : ObjectBase
	{
		private WebDataGrid _grid;
		/// <summary>
		/// -1 marks that no direction was given explicitly. Any cast FixLocation value is taken as
		/// explicit.
		/// </summary>
		private int _direction = -1;

		/// <summary>
		/// Initializes an instance of the <see cref="FixedColumnInfo"/> class.
		/// </summary>
		/// <param name="columnKey">The key of the column in which to fix.</param>
		/// <param name="direction">The requested way in which to fix.</param>
		public FixedColumnInfo(String columnKey, FixLocation direction)
		{
			this.SetValue(0, columnKey);
			_direction = (int)direction;
		}

		/// <summary>
		/// Initializes an instance of the <see cref="FixedColumnInfo"/> class.
		/// </summary>
		/// <param name="columnKey">The key of the column in which to fix.</param>
		public FixedColumnInfo(String columnKey)
		{
			this.SetValue(0, columnKey);
		}

		/// <summary>
		/// Gets/Sets the grid that owns this object.
		/// </summary>
		internal protected WebDataGrid Grid
		{
			get { return _grid; }
			set { _grid = value; }
		}

		protected override int PropCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Gets/Sets the column to fix.
		/// </summary>
		public string ColumnKey
		{
			get { return this.GetValue(0, ""); }
			set { this.SetValue(0, value); }
		}

		/// <summary>
		///  Gets/Sets the way in which to fix.
		/// </summary>
		public FixLocation FixLocation
		{
			get
			{
				// An explicit direction (set via constructor or setter) wins. Otherwise the
				// per-column setting is used, then the behavior's FixLocation, and finally Left
				// when no grid is attached.
				if ( _direction != -1)
					return (FixLocation)_direction;

				if (this.Grid != null)
				{
					ColumnFixing cf = this.Grid.Behaviors.ColumnFixing;
					if (cf.ColumnSettings.Contains(this.ColumnKey))
						return cf.ColumnSettings[this.ColumnKey].FixLocation;

					return cf.FixLocation;
				}
				
				return FixLocation.Left;
			}
			set { _direction = (int)value; }
		}

		/// <summary>
		/// Gets the column object.
		/// </summary>
		public GridField Column
		{
			get
			{
				if (this.Grid != null)
				{
					// When the grid has internal columns they are searched first. Fields is used
					// only when there are none, and a missing key yields null.
					if (this.Grid.HasColumnsInternal)
					{
						return this.Grid.FindInternalColumn(this.ColumnKey) as GridField;
					}

					if (this.Grid.Fields != null)
					{
						return this.Grid.Fields.FromKey(this.ColumnKey) as GridField;
					}
				}

				return null;
			}
		}

	}
	#endregion //FixedColumnInfo
	#region FixedColumnInfoCollection

	/// <summary>
	/// Represents the set of columns that are fixed.
	/// </summary>
	public class FixedColumnInfoCollection : System.Collections.CollectionBase
	{
		private WebDataGrid _grid;
		private int _leftFixed;
		private int _rightFixed;
		private int _leftFixedDataCols;
		private int _rightFixedDataCols;

		/// <summary>
		/// Initialzes an instance of the <see cref="FixedColumnInfoCollection"/> class.
		/// </summary>
		public FixedColumnInfoCollection(WebDataGrid grid)
		{
			_grid = grid;
		}

		/// <summary>
		/// Gets the number columns fixed to the left.
		/// </summary>
		public int LeftFixedCount
		{
			get
			{
				return _leftFixed;
			}
		}

		/// <summary>
		/// Gets the number columns fixed to the right.
		/// </summary>
		public int RightFixedCount
		{
			get
			{
				return _rightFixed;
			}
		}

		internal int LeftFixedDataCols
		{
			get
			{
				return _leftFixedDataCols;
			}
			set
			{
				_leftFixedDataCols = value;
			}
		}
		internal int RightFixedDataCols
		{
			get
			{
				return _rightFixedDataCols;
			}
			set
			{
				_rightFixedDataCols = value;
			}
		}


		/// <summary>
		/// Restores an item without any positioning or fixability checks: only the count for its
		/// side goes up. Columns are assumed to already hold their VisibleIndex. Unlike Add,
		/// duplicates are not filtered.
		/// </summary>
		internal void ReAdd(FixedColumnInfo item)
		{
			if (this.Grid.Fields.Count == 0)
				this.Grid.EnsureDataBoundInternal();

			item.Grid = this.Grid;

			switch (item.FixLocation)
			{
				case FixLocation.Left:
					_leftFixed++;
					break;
				case FixLocation.Right:
					_rightFixed++;
					break;
			}

			this.InnerList.Add(item);
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="item">The object to add.</param>
		public void Add(FixedColumnInfo item)
		{
			// Adding a null item or a key already in the list does nothing. Keys are compared with
			// ==, so matching is case-sensitive here, unlike GetColumnFixingSetting.
			if (item != null &&
				!this.Contains(item.ColumnKey))
			{
				item.Grid = this.Grid;

				// Fields are bound on demand so that item.Column and the field count can be
				// resolved before a position is assigned.
				if (this.Grid.Fields.Count == 0)
					this.Grid.EnsureDataBoundInternal();

                // The key is checked against the first header-layout row only when both header
                // layout and internal columns exist. Otherwise an unknown key gets through, and
                // item.Column can then be null when VisibleIndex is set below.
                if (this.Grid.HasHeaderLayout && 
					this.Grid.HasColumnsInternal &&
					this.Grid.HeaderLayout[0].FromKey(item.ColumnKey) == null)
				{
					throw new Exception(string.Format(SR.GetString("WDG_ColFix_NoColumn_Exp"), item.ColumnKey));
				}

				ColumnFixing fixing = this.Grid.Behaviors.ColumnFixing;
				if (fixing != null)
				{

					// A column with no entry in ColumnSettings counts as fixable. Only an explicit
					// setting with EnableFixing false blocks it.
					if (!fixing.ColumnSettings.Contains(item.ColumnKey) ||
						fixing.ColumnSettings[item.ColumnKey].EnableFixing)
					{
						if (this.Grid.HasHeaderLayout && this.Grid.HasColumnsInternal)
						{
							((IVisibleItemsEnumerable)this.Grid.ColumnsInternal).GetEnumerator().Invalidate();
						}

						// Only a fixable column reaches this switch. A column whose setting has
						// EnableFixing false is silently left out: no exception, no count change
						// and no entry in the list.
						switch (item.FixLocation)
						{
							case FixLocation.Left:
                                // A right-fixed column always goes to the last visible slot,
                                // computed from header-layout or field count minus one. With 8
                                // columns it gets VisibleIndex 7, so each later right fix takes
                                // the last slot and the one fixed before it shifts one place left.
                                item.Column.VisibleIndex = _leftFixed;
								_leftFixed++;
								break;
							case FixLocation.Right:
                                item.Column.VisibleIndex = (this.Grid.HasHeaderLayout ? this.Grid.HeaderLayout[0].Count : this.Grid.Fields.Count) - 1;
								_rightFixed++;
								break;
						}

						this.InnerList.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Adds an item to the collection with a fixed direction of Left.
		/// </summary>
		/// <param name="columnKey">The key of the column.</param>
		public void Add(string columnKey)
		{
			this.Add(new FixedColumnInfo(columnKey));
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="columnKey">The key of the column.</param>
		/// <param name="direction">The fixed direction of the column.</param>
		public void Add(string columnKey, FixLocation direction)
		{
			this.Add(new FixedColumnInfo(columnKey, direction));
		}

		/// <summary>
		/// Adds an item to the collection with a fixed direction of Left.
		/// </summary>
		/// <param name="column">The column to fix.</param>
		public void Add(GridField column)
		{
			this.Add(new FixedColumnInfo(column.Key));
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="column">The column to fix.</param>
		/// <param name="direction">The fixed direction of the column.</param>
		public void Add(GridField column, FixLocation direction)
		{
			this.Add(new FixedColumnInfo(column.Key, direction));
		}

		/// <summary>
		/// Finds the index of the specified item.
		/// </summary>
		/// <param name="item">The item to locate.</param>
		/// <returns>The index of the item, if found, <strong>-1</strong> otherwise.</returns>
		public int IndexOf(FixedColumnInfo item)
		{
			return this.InnerList.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item into the collection at the specified index.
		/// </summary>
		/// <param name="index">The index at which to insert the item.</param>
		/// <param name="item">The item to insert.</param>
		public void Insert(int index, FixedColumnInfo item)
		{
			if (this.Grid.Fields.Count == 0)
				this.Grid.EnsureDataBoundInternal();

			// A duplicate key is ignored. Binding above still runs first, even when nothing is
			// inserted.
			if (!this.Contains(item.ColumnKey))
			{
				item.Grid = this.Grid;
				if (this.Grid.HasHeaderLayout && this.Grid.HasColumnsInternal)
				{
					if (this.Grid.HeaderLayout[0].FromKey(item.ColumnKey) == null)
					{
						throw new Exception(string.Format(SR.GetString("WDG_ColFix_NoColumn_Exp"), item.ColumnKey));
					}

					((IVisibleItemsEnumerable)this.Grid.ColumnsInternal).GetEnumerator().Invalidate();
				}


				switch (item.FixLocation)
				{
					case FixLocation.Left:
						// Left insert: the new column takes the VisibleIndex of the nearest
						// left-fixed item at or before the insert index. If there is none, it is
						// appended after the current left-fixed block (_leftFixed). The other left
						// columns are not renumbered here.
						FixedColumnInfo fci = this.FindPreviousLeftFixedColumn(index);
						if (fci != null)
						{
							item.Column.VisibleIndex = fci.Column.VisibleIndex;
						}
						else
						{
							item.Column.VisibleIndex = _leftFixed;
						}
						_leftFixed++;
						break;
					case FixLocation.Right:
                        // Right insert: the new column sits one slot before the nearest
                        // right-fixed item at or after the index. If that item has VisibleIndex 9,
                        // the new one gets 8. With no such item it takes the last slot.
                        FixedColumnInfo f = this.FindNextRightFixedColumn(index);
						if (f != null)
						{
							item.Column.VisibleIndex = f.Column.VisibleIndex - 1;
						}
						else
						{
							item.Column.VisibleIndex = (this.Grid.HasHeaderLayout ? this.Grid.HeaderLayout[0].Count : this.Grid.Fields.Count) - 1;
						}
						_rightFixed++;
						break;
				}

				// The list order mirrors the slot order computed above. Inserting anywhere else
				// would make ReorderLeftFixed assign indices that differ from what the switch
				// chose.
				this.InnerList.Insert(index, item);
			}
		}

		/// <summary>
		/// Finds out if the collection contains an item. 
		/// </summary>
		/// <param name="item">The item to locate.</param>
		/// <returns><strong>True</strong> if the item is found, <strong>False</strong> otherwise.</returns>
		public bool Contains(FixedColumnInfo item)
		{
			return this.InnerList.Contains(item);
		}

		/// <summary>
		/// Finds out if the collection contains an item. 
		/// </summary>
		/// <param name="key">The column key to locate.</param>
		/// <returns></returns>
		public bool Contains(string key)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (((FixedColumnInfo)this.InnerList[i]).ColumnKey == key)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Removes an item from the collection.
		/// </summary>
		/// <param name="item">The item to remove.</param>
		public void Remove(FixedColumnInfo item)
		{
			if (this.Grid.Fields.Count == 0)
				this.Grid.EnsureDataBoundInternal();
			
			this.InnerList.Remove(item);

			// FixLocation is read after removal and may fall back to the column setting or the
			// behavior default. If that changed since the item was added, the wrong counter is
			// decremented.
			switch (item.FixLocation)
			{
				case FixLocation.Left:
					_leftFixed--;
					// After a left column leaves, the remaining left-fixed columns are renumbered
					// 0..n-1 in list order to close the gap. Right-fixed columns keep their
					// indices.
					this.ReorderLeftFixed();

					break;
				case FixLocation.Right:
					_rightFixed--;
					break;
			}
		}

		/// <summary>
		/// Removes an item from the collection by index.
		/// </summary>
		/// <param name="index">The index of the item to remove.</param>
		public void RemoveAt(int index)
		{
			// The location is read before RemoveAt, because the item cannot be reached afterwards.
			FixLocation location = this[index].FixLocation;
			this.InnerList.RemoveAt(index);
			switch (location)
			{
				case FixLocation.Left:
					_leftFixed--;
					this.ReorderLeftFixed();
					break;
				case FixLocation.Right:
					_rightFixed--;
					break;
			}
		}

		/// <summary>
		/// Clears the collection
		/// </summary>
		protected override void OnClear()
		{
			// The counters are reset together with the list, so LeftFixedCount and RightFixedCount
			// stay equal to the item counts per side.
			_leftFixed = 0;
			_rightFixed = 0;
			base.OnClear();
		}

		/// <summary>
		/// Gets/Sets the item at the specified index.
		/// </summary>
		public FixedColumnInfo this[int index]
		{
			// The setter replaces an entry without touching the left and right counters or any
			// VisibleIndex.
			get { return (FixedColumnInfo)this.InnerList[index]; }
			set { this.InnerList[index] = value; }
		}

		/// <summary>
		/// Gets/Sets the item with the specified key.
		/// </summary>
		public FixedColumnInfo this[string key]
		{
			get
			{
				for (int i = 0; i < this.InnerList.Count; i++)
				{

					if (((FixedColumnInfo)this.InnerList[i]).ColumnKey == key)
						return (FixedColumnInfo)this.InnerList[i];
				}
				return null;
			}
		}

		protected internal WebDataGrid Grid
		{
			get
			{
				return _grid;
			}
		}

		/// <summary>
		/// Gives left-fixed items consecutive VisibleIndex values 0, 1, 2 in the order they appear
		/// in the list, skipping right-fixed items.
		/// </summary>
		private void ReorderLeftFixed()
		{
			// Once you get to the number of left fixed columns you can stop. We don't want to change the 
			// VisibleIndex of right columns just because we removed/repositioned a left fixed column.
			for (int index = 0, fixedIndex = 0;
				fixedIndex < _leftFixed && index < this.Count;
				index++ )
			{
				if (this[index].FixLocation == FixLocation.Left)
				{
					this[index].Column.VisibleIndex = fixedIndex;
					fixedIndex++;
				}
			}
		}

		/// <summary>
		/// Returns the index of the previous left column. 
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private FixedColumnInfo FindPreviousLeftFixedColumn(int index)
		{
			// The search includes the item currently at index and walks back to 0. An out-of-range
			// index, including one equal to Count for an append, yields null.
			if (index > -1 && index < this.InnerList.Count)
			{
				for (int i = index; i > -1; i--)
				{
					FixedColumnInfo info = this[i];
					if (info.FixLocation == FixLocation.Left)
					{
						return info;
					}
				}
			}

			return null;
		}

		private FixedColumnInfo FindNextRightFixedColumn(int index)
		{
			// The search includes the item at index and walks forward. An index equal to Count
			// yields null, so appended right columns fall back to the last slot.
			if (index > -1 && index < this.InnerList.Count)
			{
				for (int i = index; i < this.InnerList.Count; i++)
				{
					FixedColumnInfo info = this[i];
					if (info.FixLocation == FixLocation.Right)
					{
						return info;
					}
				}
			}

			return null;

		}
	}
	#endregion //FixedColumnInfoCollection
	#region ColumnMoveSetting

	/// <summary>
	/// Provides a class for maintaining the behavior settings for a column.
	/// </summary>
	/// <see cref="Infragistics.Web.UI.GridControls.WebDataGrid.ColumnSettings"/>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ColumnMoveSetting : ColumnSetting
	{
		string ENABLE_MOVE_PROP = "ms0";

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnMoveSetting"/> class.
		/// </summary>
		/// <param name="grid">The owner grid.</param>
		public ColumnMoveSetting(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnMoveSetting"/>.
		/// </summary>
		public ColumnMoveSetting()
		{
		}

		#region EnableMove

		/// <summary>
		///  Gets/Sets if this column is movable.
		/// </summary>
		/// <remarks>If the grid's <see cref="ColumnMoving.EnableMoving" /> is <b>False</b>, then the value of this
		/// property does not matter because the columns cannot be moved.</remarks>
		/// <see cref="ColumnMoving.EnableMoving"/>
		[LocalizedDescription("LD_P_EnableMove")]
		[DefaultValue(true)]
		public bool EnableMove
		{
			get { return this.GetValue(0, true); }
			set { this.SetValue(0, value); }
		}
		#endregion //Enabled

		protected override int PropCount
		{
			get
			{
				return 1;
			}
		}

		#region Viewstate

        #region SaveViewState

        protected override object SaveViewState()
        {
            // EnableMove is copied into a named viewstate key before saving and read back after
            // loading. A missing key keeps the default of true.
            this.ViewState[ENABLE_MOVE_PROP] = this.EnableMove;
            return base.SaveViewState();
        }

        #endregion // SaveViewState

        #region LoadViewState

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            if (this.ViewState[ENABLE_MOVE_PROP] != null)
            {
                this.EnableMove = (bool)this.ViewState[ENABLE_MOVE_PROP];
            }
        }

        #endregion // LoadViewState

        #endregion // Viewstate
	}
	#endregion //ColumnMoveSetting
	#region ColumnMoveSettings

    /// <summary>
    /// Provides a headless collection for maintaining the behavior setting for a column for the ColumnMoving behavior.
    /// </summary>
    public class ColumnMoveSettings : ColumnSettingCollection
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnMoveSettings"/> class.
        /// </summary>
		public ColumnMoveSettings(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnMoveSettings"/>.
		/// </summary>
		public ColumnMoveSettings()
		{
		}

        protected internal override ICollectionObject CreateCollectionObject(string objectType)
        {
            ColumnMoveSetting setting = new ColumnMoveSetting(this.Grid);

            return setting;
        }



        /// <summary>
        /// Adds a ColumnMoveSetting to the collection.
        /// </summary>
        /// <param name="ColumnMoveSetting">The ColumnMoveSetting to add.</param>
        public void Add(ColumnMoveSetting ColumnMoveSetting)
        {
            this.InternalAdd(ColumnMoveSetting);
            if (((System.Web.UI.IStateManager)this).IsTrackingViewState)
                this.SetDirty();
            
        } 


        /// <summary>
        /// Gets the index of the specified item in the collection.
        /// </summary>
        /// <param name="item">The ColumnMoveSetting to find.</param>
        /// <returns>The index of the specified item.</returns>
        public int IndexOf(ColumnMoveSetting item)
        {
            return base.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item in the collection specified index.
        /// </summary>
        /// <param name="index">The index to insert at.</param>
        /// <param name="item">The ColumnMoveSetting to insert.</param>
        public void Insert(int index, ColumnMoveSetting item)
        {
            this.InternalInsert(index, item);
        }

        /// <summary>
        /// Determines whether the collection contains an item.
        /// </summary>
        /// <param name="item">The ColumnMoveSetting to find.</param>
        /// <returns>True, if the ColumnMoveSetting is in the collection. False.</returns>
        public bool Contains(ColumnMoveSetting item)
        {
            return base.Contains(item);
        }

        /// <summary>
        /// Removes an item from the collection.
        /// </summary>
        /// <param name="item">The ColumnMoveSetting to remove.</param>
        public void Remove(ColumnMoveSetting item)
        {
            this.InternalRemove(item);
        }

        #region Indexer Properties

		/// <summary>
		/// Gets the column move settings associated with a column key.
		/// </summary>
		public ColumnMoveSetting this[string columnKey]
		{
			get
			{
				return base[columnKey] as ColumnMoveSetting;
			}
		}
        public ColumnMoveSetting this[int index]
        {
            get { return (ColumnMoveSetting)this.List[index]; }
            set { this.List[index] = value; }
        }
        #endregion //Indexer Properties

    }
	#endregion ColumnMoveSettings
}
