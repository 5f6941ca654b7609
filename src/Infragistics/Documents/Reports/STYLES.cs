using Infragistics.Web.UI.GridControls;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// Style role indexes that the report renderer passes to the grids' StyleBot, named after the
	/// grid role enumerations they come from.
	/// </summary>
	internal static class STYLES
	{
		public const int GRID = (int)WebDataGridRoles.Control;
		public const int GRID_HEADER = (int)WebDataGridRoles.Header;
		public const int HEADER_GROUP = (int)WebDataGridRoles.HeaderCaption;
		public const int GRID_FOOTER_AREA = (int)WebDataGridRoles.Footer;
		public const int GRID_FOOTER = (int)WebDataGridRoles.FooterCaption;
		public const int ITEM = (int)WebDataGridRoles.Item;
		public const int ITEM_ALTERNATING = (int)WebDataGridRoles.AltItem;
		public const int HEADER_GROUP_CELL = (int)WebDataGridRoles.GroupFieldHeaderCaption;
		public const int GROUP_MERGED = (int)WebHierarchicalDataGridRoles.MergedCell;
		public const int GROUP_MERGED_TOP = (int)WebHierarchicalDataGridRoles.MergedCellTop;
	}
}
