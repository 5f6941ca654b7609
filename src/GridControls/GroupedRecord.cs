using System;
using System.Xml;
using System.Xml.XPath;
using System.Web;
using System.Web.UI;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a row with a group contents.
	/// </summary>
	[ObjectProperties(IncludeAll=true)]
	[ObjectDefaultProperties( PropertyNames = "GroupedText,Expanded")]
	public class GroupedRecord : ObjectBase, ICollectionObject, IXPathDataNavigableChild, IXPathDataNavigableParent, IXPathDataNavigableObject
	{
		#region Constants
		/// <summary>
		/// Short property keys used with GetValue/SetValue for state that survives postbacks;
		/// changing them breaks loading of previously saved state.
		/// </summary>
		private const string EXPANDED = "P0";
		private const string VALUE = "P1";
		private const string START_INDEX = "P2";
		private const string END_INDEX = "P3";
		#endregion // Constants

		#region Fields
		private string						_groupedText		= null;
		private string						_columnKey			= null;
		private ControlDataField			_columnGroupedBy	= null;
		private GroupedRecordCollection		_childGroupRows		= null;
		private GroupRecordEnumerator		_dataRowsEnum		= null;
		private GroupedRecordCollection		_ownerCollection	= null;
		private IXPathDataNavigableParent	_xmlParent			= null;
		private IXPathDataNavigable			_xml				= null;
		private string						_activeRowCss		= String.Empty;
		private string						_activeCellCss		= String.Empty;
		private string						_groupName			= null;
		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="GroupedRecord"/>
		/// </summary>
		public GroupedRecord()
		{ 
		}

		/// <summary>
		/// Initializes a new <see cref="GroupedRecord"/>
		/// </summary>
		/// <param name="columnGroupedBy">Column that is grouped by.</param>
		/// <param name="value">Value of the grouped column of all rows that belong to this group.</param>
		/// <param name="groupName">Optional group name value</param>
		public GroupedRecord(ControlDataField columnGroupedBy, object value, string groupName)
		{
			_columnGroupedBy = columnGroupedBy;
			ValueInternal = value;
			_groupName = groupName;
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Gets/Sets the user-specified text for GroupedRecord.
		/// </summary>
		public string Text
		{
			get
			{
				// A user-set text always wins; without grouping settings or a resolved column
				// there is nothing to format, so the stored text, possibly null, is returned.
				if ( null != _groupedText ||
					null == GroupingSettings ||
					null == ColumnGroupedBy )
					return _groupedText;

				object oValue = this.GetGroupValueObject();
				// The string form from GetGroupValue is used only when the value object is null,
				// which it never is, since GetGroupValueObject returns an empty string rather than
				// null.
				string strValue = GetGroupValue();
				if ( null != oValue )
				{
					GridField field = (GridField)this.ColumnGroupedBy;
					Type CustomDefaultValueTy = field.Type;
					// FormatValue may return null, in which case the fallback below formats the
					// raw value itself.
					strValue = oValue == null ? "" : field.FormatValue(oValue, false);

					if (strValue == null)
					{
						// For a DateTime column with no format result, only the date part is
						// shown, using the current culture's short date pattern.
						if (CustomDefaultValueTy == typeof(DateTime))
						{
							if (oValue is System.DateTime)
							{
								System.DateTime d = (System.DateTime)oValue;
								strValue = d.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
							}
							else
								strValue = oValue.ToString();
						}
						else
							strValue = oValue.ToString();
					}
				}

				// Mask arguments are {0} header caption, {1} group value, {2} child group count or
				// data row count, {3} index span. For example, rows 4 through 9 give {3} = 6; if
				// both indices are still -1 the span is 1.
				return String.Format(this.GroupingSettings.GroupedRowTextMaskResolved, ColumnGroupedBy.HeaderCaption.Text, strValue, GetRowsCount(), ((EndRowIndex - StartRowIndex) + 1));
			}
			set
			{
				  _groupedText = value;
			}
		}
		/// <summary>
		/// Gets the value of the grouped column of all rows that belong to this group.
		/// </summary>
		public object Value
		{
			get
			{
				return ValueInternal;
			}
		}
		/// <summary>
		/// Gets the column that is grouped by.
		/// </summary>
		public ControlDataField ColumnGroupedBy
		{
			get
			{
				// After a postback only the column key is restored, so the field is resolved
				// lazily from the owning grid once the record is in a collection.
				if ( null == _columnGroupedBy && null != _columnKey && null != _ownerCollection )
				{
					ContainerGrid grid		= _ownerCollection.Owner;
					if ( null != grid && null != grid.Fields )
					{
						this._columnGroupedBy = grid.Fields.FromKey( _columnKey );
					}
				}

				return _columnGroupedBy;
			}
		}
		/// <summary>
		/// Gets whether this group contains sub-groups.
		/// </summary>
		public bool HasChildGroupRows
		{
			get
			{
				return null != _childGroupRows;
			}
		}
		/// <summary>
		/// Gets the subgroups collection of this group.
		/// </summary>
		public GroupedRecordCollection ChildGroupRows
		{
			get
			{
				if ( null == _childGroupRows )
				{
					// The subgroup collection is created on first access, so reading this property
					// makes HasChildGroupRows true from then on.
					_childGroupRows = new GroupedRecordCollection(null != this.OwnerCollection ? this.OwnerCollection.Owner : null, this);
					// A collection created after tracking began must track too, or its changes
					// would not be saved into view state.
					if ( ((IStateManager)this).IsTrackingViewState )
						((IStateManager)_childGroupRows).TrackViewState();
				}
				return _childGroupRows;
			}
		}
		/// <summary>
		/// Gets/sets whether this group is expanded.
		/// </summary>
		[DefaultValue(true)]
		public bool Expanded
		{
			get
			{
				return GetValue(EXPANDED, true);
			}
			set
			{
				// The old value is read before the store so that only a change from expanded to
				// collapsed raises the collapsing event.
				bool oldValue = Expanded;
				SetValue(EXPANDED, value);
				
				if ( oldValue &&
					!value &&
					null != OwnerCollection )
				{
					OwnerCollection.Owner.MainGrid.BehaviorEvents.OnRowCollapsing(this);
				}
			}
		}
		/// <summary>
		/// Gets an enumerator that can be used to retrieve all the rows in this group.
		/// </summary>
		public GroupRecordEnumerator Rows
		{
			get
			{
				// Without a row range or a grid to read from, there are no rows to enumerate and
				// null is returned.
				if ( -1 == StartRowIndex ||
					-1 == EndRowIndex ||
					null == OwnerCollection ||
					null == OwnerCollection.Owner )
					return null;

				// The enumerator is cached; it reads the current indices again on every Reset.
				if ( null == _dataRowsEnum )
				{
					this._dataRowsEnum = new GroupRecordEnumerator(this, OwnerCollection.Owner);
				}

				return _dataRowsEnum;
			}
		}
		/// <summary>
		/// Gets the index of this object in its owner collection.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Index
		{
			get
			{
				if ( null == OwnerCollection ) return -1;
				return OwnerCollection.IndexOf(this);
			}
		}
		/// <summary>
		/// Gets the owner of this object.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GroupedRecordCollection OwnerCollection
		{
			get
			{
				return this._ownerCollection;
			}
		}
		#endregion // Properties

		#region Methods
		/// <summary>
		/// Returns the object type.
		/// </summary>
		/// <returns></returns>
		public string GetObjectType()
		{
			return this.GetType().Name;
		}

		void ICollectionObject.OnRemovedFromCollection(ObjectCollection owner)
		{
			// The record is detached from its owner, so ColumnGroupedBy, GroupingSettings and
			// Index lose their grid context.
			_ownerCollection = null;
		}

		void ICollectionObject.OnAddedToCollection( ObjectCollection owner )
		{
			this._ownerCollection = owner as GroupedRecordCollection;
			// Existing subgroups contribute their indent depth to the grid's expansion cell width
			// once this record joins a collection.
			if ( this.HasChildGroupRows )
				this.ChildGroupRows.CalculateGroupByExpansionTDWith( true );
		}

		void ICollectionObject.SetDirty()
		{
			// Marking every key dirty makes the whole state be saved, as is needed when the item
			// is re-added to a collection.
			ICollection keys = ViewState.Keys;
			foreach ( string key in keys )
			{
				ViewState.SetItemDirty(key, true);
			}
		}
		#endregion // Methods

		#region IXPathDataNavigable Members

		#region IXPathDataNavigableChild Members

		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				// With no explicit XML parent, the owning collection is used as the parent.
				if ( null == this._xmlParent )
					return this.OwnerCollection;
				return this._xmlParent;
			}
			set
			{
				this._xmlParent = value;
			}
		}

		int IXPathDataNavigableChild.ChildIndex
		{
			get { return this.Index; }
		}

		#endregion

		/// <summary>
		/// Called to generate the attributes to list on the XML element.
		/// </summary>
		/// <param name="attributes"></param>
		protected virtual void GenerateAttributes( Hashtable attributes )
		{
			attributes["index"]			= this.Index.ToString();
			attributes["colKey"]		= this.ColumnGroupedBy.Key;
			attributes["text"]			= this.Text;
			// A group with subgroups has no direct row range, so -1 is sent for both indices.
			attributes["srtIndex"]		= this.HasChildGroupRows ? "-1" : this.StartRowIndex.ToString();
			attributes["endIndex"]		= this.HasChildGroupRows ? "-1" : this.EndRowIndex.ToString();
			attributes["cldRowCnt"]		= this.HasChildGroupRows ? this.ChildGroupRows.Count.ToString() : "0";
			attributes["expanded"]		= this.Expanded ? "1" : "0";
			attributes["activeRowCss"]  = this._activeRowCss;
			attributes["activeCellCss"]  = this._activeCellCss;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{
				// The navigator is built once and cached, keeping the sibling links captured at
				// that moment; Reset clears it so it can be rebuilt after the collection changes.
				if ( null == this._xml )
				{
					IXPathDataNavigableParent parent = ((IXPathDataNavigableChild)this).Parent;
					IXPathDataNavigableObject xmlChildren = null;

					if ( this.HasChildGroupRows && this.ChildGroupRows.Count > 0 )
						xmlChildren = this.ChildGroupRows;

					IXPathDataNavigableObject xmlFirstChild		= parent.GetFirstChild() as IXPathDataNavigableObject;
					IXPathDataNavigableObject xmlNextSibling	= null;
					xmlNextSibling = parent.GetNextSibling( this ) as IXPathDataNavigableObject;
					IXPathDataNavigableObject xmlPrevSibling	= parent.GetPrevSibling( this ) as IXPathDataNavigableObject;

					this._xml = new XPathDataNavigable( this, "GroupedRow", (IXPathDataNavigableObject)parent, xmlChildren, xmlFirstChild, xmlNextSibling, xmlPrevSibling, new XpathGenerateAttributes(GenerateAttributes) );
				}
				return this._xml; 
			}
		}

		void IXPathDataNavigableObject.Reset()
		{
			this._xml = null;
		}

		#region IXPathDataNavigableParent Members

		IXPathDataNavigableChild IXPathDataNavigableParent.GetFirstChild()
		{
			if ( this.HasChildGroupRows )
				return this.ChildGroupRows;
			return null;
		}

		/// <summary>
		/// A record's only XML child is its subgroup collection, so it has no siblings to report.
		/// </summary>
		IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
		{
			return null;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
		{
			return null;
		}
		#endregion

		#endregion

		#region Base Override Methods

		/// <summary>
		/// Called when state tracking needs to begin.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();

			if ( null != this._childGroupRows )
				((IStateManager)_childGroupRows).TrackViewState();
		}

		/// <summary>
		/// Called when the items should be loaded back from their saved view state.
		/// </summary>
		/// <param name="savedState">The saved view state as returned from <see cref="SaveViewState"/></param>
		protected override void LoadViewState(object savedState)
		{
			// The state is a two-item list: index 0 is the base state and index 1 is the subgroup
			// state or null, matching SaveViewState.
			ArrayList states = (ArrayList)savedState;
			base.LoadViewState( states[0] );

			this._columnKey = (string)ViewState["grpByColKey"];


			if ( null != ViewState["groupedRowText"] )
				this._groupedText = (string)ViewState["groupedRowText"];

			// The field is resolved here only when the owner is already known; otherwise
			// ColumnGroupedBy resolves it later from the key.
			if ( null != this._ownerCollection && null != this._ownerCollection.Owner )
			{
				ContainerGrid grid = this._ownerCollection.Owner;
				if ( null != grid.Fields )
				{
					this._columnGroupedBy = grid.Fields.FromKey( this._columnKey );
				}
			}

			// Reading ChildGroupRows creates the subgroup collection, so records restored with
			// saved subgroups report HasChildGroupRows.
			if ( null != states[1] )
				((IStateManager)ChildGroupRows).LoadViewState( states[1] );
		}

		/// <summary>
		/// Called when the object should be saved its view state.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// Only the column key is saved, not the field object; ColumnGroupedBy must resolve
			// here or this throws.
			ViewState["grpByColKey"]	= this.ColumnGroupedBy.Key;
			if ( null != this._groupedText )
				ViewState["groupedRowText"]	= this._groupedText;
			return new ArrayList
				(
					new object[] { 
								base.SaveViewState(), 
								this.HasChildGroupRows ? ((IStateManager)this.ChildGroupRows).SaveViewState() : null
								} 
				);
		}
		#endregion // Base Override Methods

		/// <summary>
		/// Inclusive index of the first grid row in this group; -1 means unset.
		/// </summary>
		internal int StartRowIndex
		{
			get
			{
				return GetValue(START_INDEX, -1);
			}
			set
			{
				SetValue(START_INDEX, value);
			}
		}

		/// <summary>
		/// Inclusive index of the last grid row in this group; -1 means unset.
		/// </summary>
		internal int EndRowIndex
		{
			get
			{
				return GetValue(END_INDEX, -1);
			}
			set
			{
				SetValue(END_INDEX, value);
			}
		}

		internal string ActiveRowCss
        {
			get
			{
				return this._activeRowCss;
			}
			set
			{
				this._activeRowCss = value;
			}
		}

		internal string ActiveCellCss
        {
			get
			{
				return this._activeCellCss;
			}
			set
			{
				this._activeCellCss = value;
			}
		}

		private GroupingSettings GroupingSettings
		{
			get
			{
				return (null == OwnerCollection || null == OwnerCollection.Owner || null == OwnerCollection.Owner.Band) ? null : OwnerCollection.Owner.Band.GroupingSettings;
			}
		}
		private string GroupName
		{
			get
			{
				return _groupName;
			}
		}

		private object ValueInternal
		{
			get
			{
				return GetValue(VALUE, (object)null);
			}
			set
			{
				SetValue(VALUE, value);
			}
		}

		private string GetGroupValue()
		{
			// A group name, when given, replaces the raw value as the displayed group value.
			if ( null != _groupName )
				return _groupName;

			if ( null == Value )
				return String.Empty;

			return Value.ToString();
		}


		private object GetGroupValueObject()
		{
			if ( null != _groupName )
				return _groupName;

			// A null value is shown as an empty string.
			if ( null == Value )
				return String.Empty;

			return Value;
		}

		private int GetRowsCount()
		{
			// With subgroups, the count is the number of subgroups, not of data rows.
			if ( this.HasChildGroupRows)
			{
				return this.ChildGroupRows.Count;
			}
			else
			{
				int myCount = 0;
				GroupRecordEnumerator enumerator = this.Rows;
				if ( null != enumerator )
				{
					// Reset reloads the start and end indices, so the count reflects the current
					// range. For example, start 3 and end 7 gives 5.
					enumerator.Reset();
					while ( enumerator.MoveNext() )
					{
						myCount ++;
					}
				}
				return myCount;
			}
		}
	}

	/// <summary>
	/// Enumerates the data rows that belong to a <see cref="GroupedRecord"/>.
	/// </summary>
	public class GroupRecordEnumerator : IEnumerator
	{
		#region Fields
		private int					_startIndex;
		private int					_endIndex;
		private ContainerGrid		_grid;
		private GroupedRecord		_row;
		private int					_position	= -1;
		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="GroupRecordEnumerator"/>
		/// </summary>
		/// <param name="row">Group whose rows are enumerated.</param>
		/// <param name="grid">Grid that holds the rows.</param>
		public GroupRecordEnumerator(GroupedRecord row, ContainerGrid grid)
		{
			_row = row;
			if ( null != _row )
			{
				_startIndex = _row.StartRowIndex;
				_endIndex = _row.EndRowIndex;
			}
			_grid = grid;
		}
		#endregion // Constructor

		#region IEnumerator Members
		/// <summary>
		/// Advances to the next row of the group.
		/// </summary>
		/// <returns>True while there is a row at the new position</returns>
		public bool MoveNext()
		{
			// The first move jumps to the group's start index, not to zero.
			if ( -1 == _position )
				_position = _startIndex;
			else
				_position++;

			// The end index is inclusive.
			return _position <= _endIndex;
		}

		/// <summary>
		/// Moves the enumerator before the first row of the group.
		/// </summary>
		public void Reset()
		{
			_position = -1;
			if ( null != _row )
			{
				_startIndex = _row.StartRowIndex;
				_endIndex = _row.EndRowIndex;
			}
		}

		/// <summary>
		/// Gets the row at the current position.
		/// </summary>
		public object Current
		{
			get
			{
				try
				{
					// Indexing outside the grid's rows is turned into InvalidOperationException,
					// following the IEnumerator contract for an invalid position.
					return _grid.Rows[_position];
				}
				catch ( IndexOutOfRangeException )
				{
					throw new InvalidOperationException();
				}
			}
		}
		#endregion // IEnumerator Members
	}
}
