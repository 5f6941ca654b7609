// Stand-in for the spreadsheet engine's worksheet, row and cell types that the spreadsheet export event args carry.
using System.Collections.Generic;

namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// A named sheet holding rows of cells and their values.
	/// </summary>
	public class Worksheet
	{
		private readonly Dictionary<int, WorksheetRow> rows = new Dictionary<int, WorksheetRow>();

		public Worksheet(string name)
		{
			this.Name = name;
		}

		public string Name { get; set; }

		/// <summary>
		/// Returns the row at the zero-based index, creating it on first use.
		/// </summary>
		public WorksheetRow GetRow(int index)
		{
			WorksheetRow row;
			if (!this.rows.TryGetValue(index, out row))
			{
				row = new WorksheetRow(this, index);
				this.rows.Add(index, row);
			}
			return row;
		}
	}

	/// <summary>
	/// One row of a worksheet.
	/// </summary>
	public class WorksheetRow
	{
		private readonly Dictionary<int, WorksheetCell> cells = new Dictionary<int, WorksheetCell>();

		internal WorksheetRow(Worksheet worksheet, int index)
		{
			this.Worksheet = worksheet;
			this.Index = index;
		}

		public Worksheet Worksheet { get; private set; }

		public int Index { get; private set; }

		/// <summary>
		/// Returns the cell at the zero-based column index, creating it on first use.
		/// </summary>
		public WorksheetCell GetCell(int columnIndex)
		{
			WorksheetCell cell;
			if (!this.cells.TryGetValue(columnIndex, out cell))
			{
				cell = new WorksheetCell(this, columnIndex);
				this.cells.Add(columnIndex, cell);
			}
			return cell;
		}
	}

	/// <summary>
	/// One cell of a worksheet row, holding its value.
	/// </summary>
	public class WorksheetCell
	{
		internal WorksheetCell(WorksheetRow row, int columnIndex)
		{
			this.Row = row;
			this.ColumnIndex = columnIndex;
		}

		public WorksheetRow Row { get; private set; }

		public int ColumnIndex { get; private set; }

		public object Value { get; set; }
	}
}
