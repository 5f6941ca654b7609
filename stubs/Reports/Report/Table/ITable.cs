// Stand-in for the report engine's table element types that the document export event args carry (the exporter builds grids, so these stay empty).
namespace Infragistics.Documents.Reports.Report.Table
{
	/// <summary>
	/// A table of a report.
	/// </summary>
	public interface ITable
	{
	}

	/// <summary>
	/// A row of a report table.
	/// </summary>
	public interface ITableRow
	{
	}

	/// <summary>
	/// A cell of a report table row.
	/// </summary>
	public interface ITableCell
	{
	}
}
