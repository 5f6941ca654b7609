namespace Infragistics.Web.UI
{
    /// <summary>
    /// Specifies the sort direction used in a sorting operation.
    /// </summary>
    public enum SortDirection
    {
        /// <summary>
        /// A sort where the direction of the sort is not needed to be defined, not set
        /// </summary>
        None,
        /// <summary>
        /// A sort operation that is ascending
        /// </summary>
        Ascending,
        /// <summary>
        /// A sort operation that is descending
        /// </summary>
        Descending
    }
}
