using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;
using System.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a grouped column in the GroupingSettings.GroupedColumns collection.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]	
    [ObjectDefaultProperties(PropertyNames = "ColumnKey")]
    public class GroupedColumn : ObjectBase, ICollectionObject
    {
        #region Constants
        private const string SORT_DIRECTION = "P0";
        #endregion // Constants

        #region Fields
		private IBand				_band			= null;
		private GroupedColumns		_owner			= null;
		#endregion // Fields

		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="GroupedColumn"/>
		/// </summary>
		public GroupedColumn()
		{

		}

		/// <summary>
		/// Initializes a new <see cref="GroupedColumn"/>
		/// </summary>
		/// <param name="columnKey">Key of the column to set as grouped column in the grouping settings of the grid.</param>
		public GroupedColumn(string columnKey)
		{
			this.ColumnKey = columnKey;
		}
		/// <summary>
		/// Initializes a new <see cref="GroupedColumn"/>
		/// </summary>
		/// <param name="columnKey">Key of the column to set as grouped column in the grouping settings of the grid.</param>
		/// <param name="sortDirection">Sort direction.</param>
		public GroupedColumn(string columnKey, GroupingSortDirection sortDirection)
		{
			this.ColumnKey = columnKey;
			this.SortDirection = sortDirection;
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets/sets the column key.
		/// </summary>
        [LocalizedDescription("LD_GC_ColumnKey")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.GroupedColumnColumnKeyEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string ColumnKey
        {
            get { return GetValue(0, string.Empty); }
            set { SetValue(0, value); }
        }
        
        /// <summary>
		/// Gets/sets the sort direction.
		/// </summary>
        [LocalizedDescription("LD_GC_P_SortDirection")]
		[DefaultValue(GroupingSortDirection.Ascending)]
		[NotifyParentProperty(true)]
        public GroupingSortDirection SortDirection
        {
            get 
			{ 
				// When no explicit direction has been set, the band's per-column default is used
				// if one exists.
				if (null != this.Band && false == this.HasValue(SORT_DIRECTION))
				{
					// The band's per-column settings are looked up by this column's key; a missing
					// entry falls back to ascending.
					ColumnGroupingSetting setting = this.Band.GroupingSettings.ColumnSettings[this.ColumnKey];
					if (null != setting)
						return setting.DefaultSortDirection;
				}

				return (GroupingSortDirection)GetValue(SORT_DIRECTION, GroupingSortDirection.Ascending); 
			}
            set { SetValue(SORT_DIRECTION, value); }
        }
		#endregion // Properties

		#region Methods
		#region Public
		/// <summary>
		/// Resolves the ControlDataField associated with this GoupedColumn
		/// </summary>
		/// <param name="containerGrid"></param>
		/// <returns></returns>
		public ControlDataField ResolveGroupColumn( ContainerGrid containerGrid )
		{
			if ( null == containerGrid || null == containerGrid.Fields )
				return null;

			return containerGrid.Fields.FromKey( this.ColumnKey );
		}
		
		#endregion // Public
		
		#region Overrides
		/// <summary>
		/// Returns the number of properties managed by this instance.
		/// </summary>
		protected override int PropCount
		{
			get { return 1; }
		}
		#endregion // Overrides
		#endregion // Methods

		#region GroupedColumns Implementation
		#region Properties
		#region Internal
		
		/// <summary>
		/// Gets/sets the band whose grouping settings hold this column.
		/// </summary>
		protected internal IBand Band
		{
			get
			{
				// The band is resolved lazily through owner collection and grouping settings, then
				// cached until removal clears it.
				if ( null == _band )
				{
					if ( null != _owner )
					{
						if ( null != _owner.Owner )
						{
							GroupingSettings settings = (GroupingSettings)_owner.Owner;
							this._band = settings.Band;
						}
					}
				}

				return _band;
			}
			set
			{
				_band = value;
			}
		}
		
		
		/// <summary>
		/// Gets the collection that owns this column.
		/// </summary>
		protected internal GroupedColumns Owner
		{
			get
			{
				return _owner;
			}
		}
		#endregion // Internal
		#endregion // Properties

		#region Methods

		#region ICollectionObject Members
		string ICollectionObject.GetObjectType()
		{
			// Dots are replaced with '~' in the type name used to identify the item type.
			return this.GetType().FullName.Replace('.', '~');
		}
		void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
		{
			// Only the band is cleared; the owner reference stays, so the next Band read resolves
			// it again from that owner.
			this._band = null;
		}
		void ICollectionObject.OnAddedToCollection( ObjectCollection owner )
		{
			this._owner = (GroupedColumns)owner;
			GroupingSettings settings = (GroupingSettings)((GroupedColumns)owner).Owner;
			if ( null != settings )
			{
				this._band = settings.Band;

				if ( null != this.Band )
				{
					WebHierarchicalDataGrid mGrid = null;
					// The band is either the top-level grid itself or a child band whose Owner is
					// the grid.
					if ( this.Band is WebHierarchicalDataGrid )
						mGrid = this.Band as WebHierarchicalDataGrid;
					else
						mGrid = ((Band)this.Band).Owner;

					if ( null != mGrid )
						mGrid.BehaviorEvents.OnGroupedColumnAdded(this);
				}
			}
			// An item added to a collection that is already tracking view state must track too, or
			// its changes will not be saved.
			if ( null != _owner && ((IStateManager)_owner).IsTrackingViewState )
				this.TrackViewState();
		}

		void ICollectionObject.SetDirty()
		{
			ICollection keys = this.ViewState.Keys;
			foreach ( string key in keys )
				ViewState.SetItemDirty( key, true );
		}

		int ICollectionObject.Index
		{
			get
			{
				if (null != this._owner)
					return this._owner.IndexOf(this);

				return -1;
			}
		}
		#endregion

		#endregion // Methods
		#endregion // GroupedColumns Implementation

		#region GroupedCollumnSerialization
		
		#region GroupedCollumnClientProperties

            #region SaveClientProperties
		/// <summary>
		/// Called when properties managed by this class should be serialized to the client.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// The resolved direction, including any band default, is sent to the client.
			WriteClientOnlyProperty( "sortDir", (object)this.SortDirection );
			base.SaveClientProperties();
		}
		#endregion // SaveClientProperties

		#endregion // GroupedCollumnClientProperties
		#endregion // GroupedCollumnSerialization
	}
}
