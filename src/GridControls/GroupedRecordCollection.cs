using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Represents a group of GroupedRecord Objects
	/// </summary>
	[GridControlObjectEditor(typeof(GroupedRecordCollectionEditor))]   
	[Editor(typeof(GroupedRecordCollectionWebPropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class GroupedRecordCollection : ObjectCollection, IXPathDataNavigableChild, IXPathDataNavigableParent, IXPathDataNavigableObject
	{
		#region Fields
		private GroupedRecord				_parentRow	= null;
		private ContainerGrid				_owner		= null;
		private IXPathDataNavigable			_xml		= null;
		/// <summary>
		/// -1 means the span is not computed yet; once computed it is cached for the collection's
		/// lifetime.
		/// </summary>
		private int                         _spanCount  = -1;
		#endregion // Fields

		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="GroupedRecordCollection"/> that can be used to store the root-level GroupedRecords.
		/// </summary>
		/// <param name="owner">Collection owner.</param>
		public GroupedRecordCollection(ContainerGrid owner)
		{
			_owner		= owner;
			this.ControlMain = owner;
			// Each new collection may raise the grid's expansion cell width to its own indent
			// depth plus one.
			this.CalculateGroupByExpansionTDWith( false );
		}
		
		/// <summary>
		/// Initializes a new <see cref="GroupedRecordCollection"/> that can be used to store a subgroups of a GroupedRecord
		/// </summary>
		/// <param name="owner">Collection owner</param>
		/// <param name="parentRow"></param>
		public GroupedRecordCollection(ContainerGrid owner, GroupedRecord parentRow)
		{
			_parentRow	= parentRow;
			_owner		= owner;
			this.ControlMain = owner;

			this.CalculateGroupByExpansionTDWith( false );
		}
		#endregion // Constructors

		#region Properties
		/// <summary>
		/// Gets the row whose subgroups are stored in this collection.
		/// </summary>
		public GroupedRecord ParentRow
		{
			get
			{
				return _parentRow;
			}
		}

		/// <summary>
		/// Gets the <see cref="GroupedRecord"/> at the specified index.
		/// </summary>
		/// <param name="index">Index of the item.</param>
		public GroupedRecord this[int index]
		{
			get
			{
				return List[index] as GroupedRecord;
			}
		}
        #endregion // Properties

		#region Methods

		#region Public
		/// <summary>
		/// Adds a <see cref="GroupedRecord"/> to the collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		public void Add( GroupedRecord item )
		{
			this.InternalAdd( item );
		}

		/// <summary>
		/// Returns a <see cref="GroupedRecord"/> for another row.
		/// </summary>
		/// <param name="row"></param>
		/// <returns>The group that contains the row or null</returns>
		public GroupedRecord GetGroupedRow( ContainerGridRecord row )
		{
			if ( null != row && row.OwnerControl == this.Owner )
			{
				int index = row.Index;

				// Groups are searched by their inclusive row ranges, and the first one that covers
				// the row's index is returned.
				for( int i = 0; i < this.Count; i++ )
				{
					if ( this[i].StartRowIndex <= index && index <= this[i].EndRowIndex )
					{
						return this[i];
					}
				}
			}

			return null;
		}
		#endregion // Public

		#region Internal
		internal ContainerGrid Owner
		{
			get
			{
				return _owner;
			}
		}
		
		internal int Indent
		{
			get
			{
				if ( null == ParentRow )
					return 0;

				// The depth is counted by walking up through parent records: root collection 0,
				// its subgroups 1, and so on.
				return ParentRow.OwnerCollection.Indent + 1;
			}
		}

		internal int IndexOfSame( GroupedRecord item )
		{
			if ( null != item )
			{
				for(int i = 0; i < this.Count; i++ )
				{
					if ( item.ColumnGroupedBy == this[i].ColumnGroupedBy )
					{
                        object val = this[i].Value;
						// When either value is null, object.Equals matches only null with null.
						if(  item.Value == null || val == null)
						{
						
							if(object.Equals(item.Value, val))
								return i;
						}
						if ( item.Value != null &&
							 item.Value.Equals( val ))
						{
							return i;
						}
					}
				}
			}

			return -1;
		}

		
		#endregion // Internal
		
		#region Private Methods
		private int IndentFactor { get { return Owner != null && Owner.Band != null ? Owner.Band.GroupingSettings.IndentationFactorResolved : 0; } }
		
		
        private int SpanCount
        {
            get
            {
                if (this._spanCount == -1)
                {
                    // Counts visible fields, plus the grid's cell offset, plus one when an enabled
                    // row selector is present. For example, 5 visible fields, offset 1 and
                    // selectors give 7.
                    this._spanCount = 0;

                    foreach (GridField field in Owner.Fields)
                    {
                        if (false == field.Hidden)
                        {
                            this._spanCount++;
                        }
                    }

					this._spanCount += this.Owner.CellIndexOffIncrement;

					GridBehavior behavior = (GridBehavior)this.Owner.Behaviors.GetBehaviorByInterface<IRowSelectorsBehavior>();
					if ( behavior != null && behavior.Enabled )
					{
						this._spanCount++;
					}
                }
                return this._spanCount;
            }
        }

		#endregion // Private Methods

		#region Base Class Overrides
		/// <summary>
		/// Called when a collection item should be created.
		/// </summary>
		/// <param name="objectType">A string that can be used to identify the object type to create.</param>
		/// <returns>A new item or null</returns>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			return new GroupedRecord();
		}
		#endregion // Base Class Overrides

		#region IXPathDataNavigable Members

		/// <summary>
		/// Called to generate the attributes to list on the XML element.
		/// </summary>
		/// <param name="attributes"></param>
		protected virtual void GenerateAttributes( Hashtable attributes )
		{
            attributes["spanCount"] = this.SpanCount.ToString();
            attributes["indent"]    = this.Indent.ToString();
            attributes["indFact"]   = this.IndentFactor.ToString();
			if ( 0 == IndentFactor )
			{
				// When the indentation factor is 0, a fixed button cell width of 20 is used.
				attributes["btnTdWidth"]	= (20).ToString();
			}
			else
			{
				// Width is the maximum nesting depth times the factor. For example, depth 3 and
				// factor 20 give 60.
				attributes["btnTdWidth"]	= (Owner.GroupByExpansionTDWith * IndentFactor).ToString();
			}
		}

		IXPathDataNavigable IXPathDataNavigableObject.Xml
		{
			get
			{
				if ( null == this._xml )
				{
					ContainerGrid control = this.ControlMain as ContainerGrid;

					IXPathDataNavigableObject xmlChildren = null;
					// The first record serves as the XML child; records link to each other as
					// siblings.
					if ( this.Count > 0 )
						xmlChildren = this[0];

					IXPathDataNavigableParent parent = control;

					if ( this.ParentRow != null )
						parent = this.ParentRow;

					IXPathDataNavigableObject xmlFirstChild		= parent.GetFirstChild() as IXPathDataNavigableObject;
					IXPathDataNavigableObject xmlNextSibling	= null;
					xmlNextSibling = parent.GetNextSibling( this ) as IXPathDataNavigableObject;
					IXPathDataNavigableObject xmlPrevSibling	= parent.GetPrevSibling( this ) as IXPathDataNavigableObject;

					this._xml = new XPathDataNavigable( this, "GroupedRows", (IXPathDataNavigableObject)parent, xmlChildren, xmlFirstChild, xmlNextSibling, xmlPrevSibling, new XpathGenerateAttributes(GenerateAttributes) );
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
			if ( this.Count > 0 )
				return this[0];
			return null;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetNextSibling(IXPathDataNavigableChild item)
		{
			GroupedRecord row = item as GroupedRecord;
			if ( row != null )
			{
				int index = item.ChildIndex;

				// A negative ChildIndex, from a record with no owner, falls back to a search in
				// this collection.
				if ( index < 0 )
					index = this.IndexOf( row );

				if ( index < this.Count - 1 )
					return this[ index + 1 ];
			}
			return null;
		}

		IXPathDataNavigableChild IXPathDataNavigableParent.GetPrevSibling(IXPathDataNavigableChild item)
		{
			GroupedRecord row = item as GroupedRecord;
			if ( row != null )
			{
				int index = item.ChildIndex;

				if ( index < 0 )
					index = this.IndexOf( row );

				if ( index > 0 )
					return this[ index - 1 ];
			}
			return null;
		}
		#endregion

		#region IXPathDataNavigableChild Members

		IXPathDataNavigableParent IXPathDataNavigableChild.Parent
		{
			get
			{
				if ( this.ParentRow != null )
					return this.ParentRow;
				else
					return this.Owner;
			}
			set
			{
				// The parent is fixed by ParentRow or Owner and cannot be reassigned.
				throw new NotSupportedException();
			}
		}

		int IXPathDataNavigableChild.ChildIndex
		{
			get { throw new NotSupportedException(); }
		}

		#endregion
 
		#endregion

		#region CalculateGroupByExpansionTDWith
		/// <summary>
		/// Method for setting the size of the GroupByExpansionTD depending of the total indentation.
		/// </summary>
		internal void CalculateGroupByExpansionTDWith( bool recursively )
		{
			if ( recursively )
			{
				// Children are processed first, but the grid width only grows, so the order does
				// not change the result.
				foreach( GroupedRecord row in this )
				{
					if ( row.HasChildGroupRows )
					{
						row.ChildGroupRows.CalculateGroupByExpansionTDWith( true );
					}
				}
			}

			int indent = this.Indent + 1;

			// The grid width only ever grows here; removing groups never shrinks it.
			if ( indent > Owner.GroupByExpansionTDWith )
			{
				Owner.GroupByExpansionTDWith = indent;
			}
		}
		#endregion

		#endregion
	}
}
