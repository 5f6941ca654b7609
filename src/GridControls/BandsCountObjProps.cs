namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// BandsCountObjProps - Enumerates the default properties of the Bands collection.
    /// </summary>
    public enum BandsCountObjProps
    {
        /// <summary>
        /// BandCnt is 0, so Count is 1.
        /// </summary>
        BandCnt = 0,
        Count
    }
}
