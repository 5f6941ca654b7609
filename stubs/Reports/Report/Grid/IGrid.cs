// Stand-in for the report engine's grid (table) element that the report builder names: columns, rows, and cells holding text, images and nested grids.
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report.Text;

namespace Infragistics.Documents.Reports.Report.Grid
{
	/// <summary>
	/// A table of rows and cells laid out over columns.
	/// </summary>
	public interface IGrid
	{
		Background Background { get; set; }

		Borders Borders { get; set; }

		Paddings Paddings { get; set; }

		Margins Margins { get; set; }

		Width Width { get; set; }

		IGridColumn AddColumn();

		IGridRow AddRow();
	}

	/// <summary>
	/// A column of a grid; cells take their width from the columns they cover.
	/// </summary>
	public interface IGridColumn
	{
		Width Width { get; set; }
	}

	/// <summary>
	/// A row of a grid.
	/// </summary>
	public interface IGridRow
	{
		/// <summary>
		/// When true the row is not broken across pages.
		/// </summary>
		bool KeepSolid { get; set; }

		IGridCell AddCell();
	}

	/// <summary>
	/// A cell of a grid row; its content is stacked from top to bottom.
	/// </summary>
	public interface IGridCell
	{
		Background Background { get; set; }

		Borders Borders { get; set; }

		Paddings Paddings { get; set; }

		ContentAlignment Alignment { get; set; }

		int ColSpan { get; set; }

		int RowSpan { get; set; }

		IText AddText();

		IGrid AddGrid();

		IImage AddImage(Image image);
	}

	internal class GridElement : IGrid
	{
		public GridElement()
		{
			this.Background = new Background(null, null);
			this.Borders = new Borders();
			this.Paddings = new Paddings();
			this.Margins = new Margins();
			this.Columns = new List<GridColumnElement>();
			this.Rows = new List<GridRowElement>();
		}

		public Background Background { get; set; }

		public Borders Borders { get; set; }

		public Paddings Paddings { get; set; }

		public Margins Margins { get; set; }

		public Width Width { get; set; }

		public List<GridColumnElement> Columns { get; private set; }

		public List<GridRowElement> Rows { get; private set; }

		public IGridColumn AddColumn()
		{
			GridColumnElement column = new GridColumnElement();
			this.Columns.Add(column);
			return column;
		}

		public IGridRow AddRow()
		{
			GridRowElement row = new GridRowElement();
			this.Rows.Add(row);
			return row;
		}
	}

	internal class GridColumnElement : IGridColumn
	{
		public Width Width { get; set; }
	}

	internal class GridRowElement : IGridRow
	{
		public GridRowElement()
		{
			this.Cells = new List<GridCellElement>();
		}

		public bool KeepSolid { get; set; }

		public List<GridCellElement> Cells { get; private set; }

		public IGridCell AddCell()
		{
			GridCellElement cell = new GridCellElement();
			this.Cells.Add(cell);
			return cell;
		}
	}

	internal class GridCellElement : IGridCell
	{
		public GridCellElement()
		{
			this.Background = new Background(null, null);
			this.Borders = new Borders();
			this.Paddings = new Paddings();
			this.ColSpan = 1;
			this.RowSpan = 1;
			this.Content = new List<object>();
		}

		public Background Background { get; set; }

		public Borders Borders { get; set; }

		public Paddings Paddings { get; set; }

		public ContentAlignment Alignment { get; set; }

		public int ColSpan { get; set; }

		public int RowSpan { get; set; }

		/// <summary>
		/// TextElement, GridElement and ImageElement items in the order added.
		/// </summary>
		public List<object> Content { get; private set; }

		public IText AddText()
		{
			TextElement text = new TextElement();
			this.Content.Add(text);
			return text;
		}

		public IGrid AddGrid()
		{
			GridElement grid = new GridElement();
			this.Content.Add(grid);
			return grid;
		}

		public IImage AddImage(Image image)
		{
			ImageElement element = new ImageElement(image);
			this.Content.Add(element);
			return element;
		}
	}
}
