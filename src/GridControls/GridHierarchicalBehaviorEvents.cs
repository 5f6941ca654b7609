/*
 * Holds the hierarchical grid's behavior-level events and raises each through an On... method.
 * Each raiser checks its ...Handled property, which is true only while a handler is attached,
 * copies the delegate to a local, and invokes it. Row collapsing, grouped column added and grouped
 * columns changing pass the owning grid as sender with their own event args. The footer and header
 * events pass only the band. ContainerGridRecord.Expanded raises OnRowCollapsing and
 * GroupedColumns raises OnGroupedColumnsChanging.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.XPath;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	#region GridHierarchicalBehaviorEvents

	public class GridHierarchicalBehaviorEvents
	{
		#region Handler Members

		public delegate void RowCollapsingHandler(object sender, RowCollapsingEventArgs e);
		public delegate void ShowFooterChangedHandler(object sender);
		public delegate void ShowHeaderChangedHandler(object sender);
		public delegate void GroupedColumnAddedHandler(object sender, GroupedColumnAddedEventArgs e);
		public delegate void GroupedColumnsChangingHandler(object sender, GroupedColumnsChangingInternalEventArgs e);

		#endregion Handler Members

		#region Constructors
		/// <summary>
		/// Leaves Grid null, so events raised from this instance pass a null sender.
		/// </summary>
		public GridHierarchicalBehaviorEvents() { }

		public GridHierarchicalBehaviorEvents(WebHierarchicalDataGrid owner)
		{
			_grid = owner;
		}
		#endregion //Constructors

		#region Properties

		private WebHierarchicalDataGrid _grid;
		/// <summary>
		/// Gets the grid to which these behavior events belong
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WebHierarchicalDataGrid Grid
		{
			get { return this._grid; }
		}

		#endregion //Properties

		#region RowCollapsing

		public event RowCollapsingHandler RowCollapsing;

		public bool RowCollapsingHandled
		{
			get { return this.RowCollapsing != null; }
		}

		public void OnRowCollapsing(ContainerGridRecord row)
		{
			if (this.RowCollapsingHandled)
			{
				RowCollapsingHandler del = this.RowCollapsing;
				RowCollapsingEventArgs e = new RowCollapsingEventArgs(row);
				
				// The grid, not this events object, is the sender.
				del(this.Grid, e);
			}
		}

        /// <summary>
        /// Overload for grouped rows; handlers get GroupedRow set and Row null.
        /// </summary>
        public void OnRowCollapsing(GroupedRecord row)
        {
            if (this.RowCollapsingHandled)
            {
                RowCollapsingHandler del = this.RowCollapsing;
                RowCollapsingEventArgs e = new RowCollapsingEventArgs(row);

                del(this.Grid, e);
            }
        }

		/// <summary>
		/// Holds exactly one of Row or GroupedRow, depending on which constructor built it; the
		/// other stays null.
		/// </summary>
		public class RowCollapsingEventArgs : EventArgs
		{
			private ContainerGridRecord _row = null;
            private GroupedRecord _grpRow = null;

			public RowCollapsingEventArgs(ContainerGridRecord row)
			{
				_row = row;
			}

            public RowCollapsingEventArgs(GroupedRecord grpRow)
            {
                _grpRow = grpRow;
            }

			/// <summary>
			/// Gets the row for which the Collapsed event was triggered
			/// </summary>
			public ContainerGridRecord Row
			{
				get  {  return this._row;  }
			}

            public GroupedRecord GroupedRow
            {
                get { return this._grpRow; }
            }
		}

		#endregion RowCollapsing

		#region ShowFooterChanged

		public event ShowFooterChangedHandler ShowFooterChanged;

		public bool ShowFooterChangedHandled
		{
			get { return this.ShowFooterChanged != null; }
		}

		public void OnShowFooterChanged(IBand band)
		{
			if (this.ShowFooterChangedHandled)
			{
				ShowFooterChangedHandler del = this.ShowFooterChanged;
				
				// The band is handed to handlers as their only argument.
				del(band);
			}
		}

		#endregion ShowFooterChanged

		#region ShowHeaderChanged

		public event ShowHeaderChangedHandler ShowHeaderChanged;

		public bool ShowHeaderChangedHandled
		{
			get { return this.ShowHeaderChanged != null; }
		}

		public void OnShowHeaderChanged(IBand band)
		{
			if (this.ShowHeaderChangedHandled)
			{
				ShowHeaderChangedHandler del = this.ShowHeaderChanged;

				del(band);
			}
		}

		#endregion ShowHeaderChanged

		#region GroupedColumnAdded

		public event GroupedColumnAddedHandler GroupedColumnAdded;

		public bool GroupedColumnAddedHandled
		{
			get { return this.GroupedColumnAdded != null; }
		}

		public void OnGroupedColumnAdded(GroupedColumn groupedColumn)
		{
			if (this.GroupedColumnAddedHandled)
			{
				GroupedColumnAddedHandler del = this.GroupedColumnAdded;
				// The args carry the grouped column that was added, and the grid is the sender.
				GroupedColumnAddedEventArgs e = new GroupedColumnAddedEventArgs(groupedColumn);
				del(this.Grid, e);
			}
		}

		public class GroupedColumnAddedEventArgs : EventArgs
		{
			private GroupedColumn _groupedColumn = null;

			public GroupedColumnAddedEventArgs(GroupedColumn groupedColumn)
			{
				_groupedColumn = groupedColumn;
			}

			/// <summary>
			/// Gets the groupedColumn that was added
			/// </summary>
			public GroupedColumn GroupedColumn
			{
				get { return this._groupedColumn; }
			}
		}

		#endregion //GroupedColumnAdded

		#region GroupedColumnsChanging

		public event GroupedColumnsChangingHandler GroupedColumnsChanging;

		public bool GroupedColumnsChangingHandled
		{
			get { return this.GroupedColumnsChanging != null; }
		}

		public void OnGroupedColumnsChanging(IBand band)
		{
			if (this.GroupedColumnsChangingHandled)
			{
				GroupedColumnsChangingHandler del = this.GroupedColumnsChanging;
				GroupedColumnsChangingInternalEventArgs e = new GroupedColumnsChangingInternalEventArgs(band);
				del(this.Grid, e);
			}
		}

		/// <summary>
		/// Carries the band whose grouped columns are changing.
		/// </summary>
		public class GroupedColumnsChangingInternalEventArgs : EventArgs
		{
			private IBand _band = null;

			public GroupedColumnsChangingInternalEventArgs(IBand band)
			{
				this._band = band;
			}

			public IBand Band
			{
				get { return this._band; }
			}
		}

		#endregion //GroupedColumnsChanging
	}

	#endregion GridHierarchicalBehaviorEvents
}
