/*
 * Two filtering placements: Top, which is 0, and Bottom, which is 1.
 */
namespace Infragistics.Web.UI.GridControls
{
	public enum FilteringAlignment
	{
		Top,
		Bottom
	}
}
