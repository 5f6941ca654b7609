using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// The interface that must be implemented by the data source adapter.
    /// </summary>
    public interface IDataSourceAdapter
    {
        /// <summary>
        /// Gets the schema of the adapter.
        /// </summary>
        DataFieldCollection Schema { get; }

        /// <summary>
        /// Fields added to the adapter beyond those in its Schema; this property can be read and
        /// replaced.
        /// </summary>
        DataFieldCollection UnboundFields { get; set; }

        /// <summary>
        /// The fields that form the record key; an array, so a key can span more than one field.
        /// </summary>
        DataField[] PrimaryKey { get; set; }

        /// <summary>
        /// Returns the records selected under the given arguments, using the standard ASP.NET
        /// select arguments.
        /// </summary>
        DataRecordCollection Select(DataSourceSelectArguments selectArguments);

        /// <summary>
        /// Passes the row keys with the new and old values; the outcome is reported through the
        /// callback rather than returned.
        /// </summary>
        void Update(object dataItem, System.Collections.IDictionary keys, System.Collections.IDictionary values, System.Collections.IDictionary oldValues, DataSourceViewOperationCallback callback);

        /// <summary>
        /// Parameters used by Update.
        /// </summary>
        ParameterCollection UpdateParameters { get; }

        /// <summary>
        /// Deletes the row with the given keys; oldValues gives the values the row held, and the
        /// outcome goes to the callback.
        /// </summary>
        void Delete(System.Collections.IDictionary keys, System.Collections.IDictionary oldValues, DataSourceViewOperationCallback callback);

        /// <summary>
        /// Parameters used by Delete.
        /// </summary>
        ParameterCollection DeleteParameters { get; }

        /// <summary>
        /// The filter record exposed by the adapter.
        /// </summary>
        FilterRecord FilterRecord { get; }

        /// <summary>
        /// Looks up a field by its name.
        /// </summary>
        DataField DataFieldFromName(string fieldName);
    }
}
