namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Specifies the properties used in the VirtualScrollingSettings class.
    /// </summary>
	public enum VirtualScrollingProps
	{
        /// <summary>
        /// The delay before data is fetched during virtual scrolling.
        /// </summary>
        DataFetchDelay = 1,

        /// <summary>
        /// Sets the css class for the tooltip office display cell.
        /// </summary>
        TooltipCssClass = 2,
        /// <summary>
        /// The index used for displaying the tooltip office display cell with preloaded rows and columns. This determines which of the cached rows to take for displaying the tooltip cell.
        /// </summary>
        RowCacheOffsetIndex = 3,
        /// <summary>
        /// The amount or rows that is cached on the client.
        /// </summary>
        RowCacheSize = 4,
        /// <summary>
        /// The average row height when certain amount of data get fetched. 
        /// </summary>
        AverageRowHeight = 5,
        /// <summary>
        /// Sets the visibility of the tooltip office display cell.
        /// </summary>
        TooltipVisibility = 6,
		/// <summary>
		/// Count of the enums
		/// </summary>
		Count = 7
	}
}
