/*
 * Reports empty row island support and toggles childless row population.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IEmptyRowIslands
    {
        bool EnablesEmptyRowIslands { get; } 
        bool EnableChildlessRowsPopulation { get; set; }
    }
}
