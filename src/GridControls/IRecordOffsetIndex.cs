/*
 * Exposes a single read-only record offset index as an int.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IRecordOffsetIndex
    {
        int RecordOffsetIndex { get; }
    }
}
