/*
 * Lets a behavior clear its per-column information through one call.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface IClearBehaviorColumnInfo
    {
        void ClearBehaviorColumnInfo();
    }

}
