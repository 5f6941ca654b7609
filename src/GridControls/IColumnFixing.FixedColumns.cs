/*
 * Partial fixing contract that adds the collection of fixed column infos.
 */
namespace Infragistics.Web.UI.GridControls
{
	public partial interface IColumnFixing : IBehaviorInterface
	{
		FixedColumnInfoCollection FixedColumns{ get; }
	}
}
