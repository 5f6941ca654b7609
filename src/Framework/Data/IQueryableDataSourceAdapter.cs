namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Marks an adapter whose data source filters and sorts by query expressions, so that filter conditions
    /// are joined with "&amp;&amp;" and column names are written plain instead of in SQL form.
    /// </summary>
    public interface IQueryableDataSourceAdapter : IDataSourceAdapter
    {
    }
}
