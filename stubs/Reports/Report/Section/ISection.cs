// Stand-in for the report engine's section that the document exporter names: a run of pages with one page setup, holding grids.
using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.Grid;

namespace Infragistics.Documents.Reports.Report.Section
{
	/// <summary>
	/// A part of a report that starts on a new page and lays its grids out one after another.
	/// </summary>
	public interface ISection
	{
		Report Parent { get; }

		PageSize PageSize { get; set; }

		PageOrientation PageOrientation { get; set; }

		PageMargins PageMargins { get; }

		IGrid AddGrid();
	}

	internal class SectionElement : ISection
	{
		private readonly List<GridElement> grids = new List<GridElement>();

		public SectionElement(Report parent)
		{
			this.Parent = parent;
			this.PageSize = PageSizes.Letter;
			this.PageMargins = PageMargins.Narrow;
		}

		public Report Parent { get; private set; }

		public PageSize PageSize { get; set; }

		public PageOrientation PageOrientation { get; set; }

		public PageMargins PageMargins { get; private set; }

		public IList<GridElement> Grids
		{
			get { return this.grids; }
		}

		public IGrid AddGrid()
		{
			GridElement grid = new GridElement();
			this.grids.Add(grid);
			return grid;
		}
	}
}
