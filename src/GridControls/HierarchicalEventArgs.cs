using System;
using System.ComponentModel;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Event arguments that carry a row of a hierarchical grid.
	/// </summary>
	public class ContainerRowEventArgs : EventArgs
	{
		private ContainerGridRecord _row;

		/// <summary>
		/// Initializes a new instance of the ContainerRowEventArgs class.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		public ContainerRowEventArgs(ContainerGridRecord row)
		{
			this._row = row;
		}

		/// <summary>
		/// The row of the event.
		/// </summary>
		public ContainerGridRecord Row
		{
			get { return this._row; }
		}
	}

	/// <summary>
	/// Event arguments that carry a row of a hierarchical grid, for an event that can be canceled.
	/// </summary>
	public class ContainerRowCancelEventArgs : ContainerRowEventArgs
	{
		private bool _cancel;

		/// <summary>
		/// Initializes a new instance of the ContainerRowCancelEventArgs class.
		/// </summary>
		/// <param name="row">The row of the event.</param>
		public ContainerRowCancelEventArgs(ContainerGridRecord row)
			: base(row)
		{
		}

		/// <summary>
		/// Gets or sets whether the action of the event is canceled.
		/// </summary>
		public bool Cancel
		{
			get { return this._cancel; }
			set { this._cancel = value; }
		}
	}

	/// <summary>
	/// Event arguments that carry a row island (child grid) of a hierarchical grid.
	/// </summary>
	public class RowIslandEventArgs : EventArgs
	{
		private ContainerGrid _rowIsland;

		/// <summary>
		/// Initializes a new instance of the RowIslandEventArgs class.
		/// </summary>
		/// <param name="rowIsland">The row island of the event.</param>
		public RowIslandEventArgs(ContainerGrid rowIsland)
		{
			this._rowIsland = rowIsland;
		}

		/// <summary>
		/// The row island of the event.
		/// </summary>
		public ContainerGrid RowIsland
		{
			get { return this._rowIsland; }
		}
	}

	/// <summary>
	/// Event arguments that carry a band of a hierarchical grid.
	/// </summary>
	public class BandEventArgs : EventArgs
	{
		private IBand _band;

		/// <summary>
		/// Initializes a new instance of the BandEventArgs class.
		/// </summary>
		/// <param name="band">The band of the event.</param>
		public BandEventArgs(IBand band)
		{
			this._band = band;
		}

		/// <summary>
		/// The band of the event.
		/// </summary>
		public IBand Band
		{
			get { return this._band; }
		}
	}

	/// <summary>
	/// Event arguments that carry a grouped row.
	/// </summary>
	public class GroupedRowEventArgs : EventArgs
	{
		private GroupedRecord _groupedRow;

		/// <summary>
		/// Initializes a new instance of the GroupedRowEventArgs class.
		/// </summary>
		/// <param name="groupedRow">The grouped row of the event.</param>
		public GroupedRowEventArgs(GroupedRecord groupedRow)
		{
			this._groupedRow = groupedRow;
		}

		/// <summary>
		/// The grouped row of the event.
		/// </summary>
		public GroupedRecord GroupedRow
		{
			get { return this._groupedRow; }
		}
	}

	/// <summary>
	/// Event arguments of the change of the grouped columns of a band, before it is made.
	/// </summary>
	public class GroupedColumnsChangingEventArgs : CancelEventArgs
	{
		private IBand _band;
		private GroupByChangeAction _action;
		private GroupedColumn[] _effectedColumns;
		private int _newIndex;

		/// <summary>
		/// Initializes a new instance of the GroupedColumnsChangingEventArgs class.
		/// </summary>
		/// <param name="band">The band whose grouped columns change.</param>
		/// <param name="action">The change.</param>
		/// <param name="effectedColumns">The grouped columns that the change affects.</param>
		/// <param name="newIndex">The new position of a moved grouped column, or -1.</param>
		public GroupedColumnsChangingEventArgs(IBand band, GroupByChangeAction action, GroupedColumn[] effectedColumns, int newIndex)
		{
			this._band = band;
			this._action = action;
			this._effectedColumns = effectedColumns;
			this._newIndex = newIndex;
		}

		/// <summary>
		/// The band whose grouped columns change.
		/// </summary>
		public IBand Band
		{
			get { return this._band; }
		}

		/// <summary>
		/// The change.
		/// </summary>
		public GroupByChangeAction Action
		{
			get { return this._action; }
		}

		/// <summary>
		/// The grouped columns that the change affects.
		/// </summary>
		public GroupedColumn[] EffectedColumns
		{
			get { return this._effectedColumns; }
		}

		/// <summary>
		/// The new position of a moved grouped column, or -1.
		/// </summary>
		public int NewIndex
		{
			get { return this._newIndex; }
		}
	}

	/// <summary>
	/// Event arguments of the change of the grouped columns of a band, after it is made.
	/// </summary>
	public class GroupedColumnsChangedEventArgs : EventArgs
	{
		private IBand _band;
		private GroupByChangeAction _action;

		/// <summary>
		/// Initializes a new instance of the GroupedColumnsChangedEventArgs class.
		/// </summary>
		/// <param name="band">The band whose grouped columns changed.</param>
		/// <param name="action">The change.</param>
		public GroupedColumnsChangedEventArgs(IBand band, GroupByChangeAction action)
		{
			this._band = band;
			this._action = action;
		}

		/// <summary>
		/// The band whose grouped columns changed.
		/// </summary>
		public IBand Band
		{
			get { return this._band; }
		}

		/// <summary>
		/// The change.
		/// </summary>
		public GroupByChangeAction Action
		{
			get { return this._action; }
		}
	}
}
