using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.Framework.Data
{
    /// <summary>
    /// Binding data context that can be used to specify the settings for supplying data to a client control or data source.
    /// </summary>
    [PersistenceMode(PersistenceMode.InnerProperty)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClientBindingDataContext : ObjectBase
    {
        /// <summary>
        /// Server URI to retrieve the data.
        /// </summary>
        public const string DefaultServiceUri = "";

        /// <summary>
        /// The AJAX-enabled WCF method name.
        /// </summary>
        public const string DefaultOperationName = "";

        /// <summary>
        /// Whether the service fetch is done automatically.
        /// </summary>
        public const bool DefaultAutoFetch = true;
        /// <summary>
        /// Filtering settings.
        /// </summary>
        public const string DefaultFetchParamters = "";

        /// <summary>
        /// Returns or sets a Uri to a WCF AJAX-enabled endpoint.
        /// </summary>
        [LocalizedCategory("ClientBinding"),
        LocalizedDescription("ClientBindingDataContext_ServiceUri"),
        NotifyParentProperty(true),
        DefaultValue(ClientBindingDataContext.DefaultServiceUri)]
        public string ServiceUri
        {
            get
            {
                // Slots 1 to 4 are used here; PropCount returns 5 to cover the highest index.
                return this.GetValue(1, ClientBindingDataContext.DefaultServiceUri);
            }
            set
            {
                this.SetValue(1, value);
            }
        }

        /// <summary>
        /// The name of the WCF service method to be called with specified parameters.
        /// </summary>
        [LocalizedCategory("ClientBinding"),
        LocalizedDescription("ClientBindingDataContext_OperationName"),
        NotifyParentProperty(true),
        DefaultValue(ClientBindingDataContext.DefaultOperationName)]
        public string OperationName
        {
            get
            {
                return GetValue(2, ClientBindingDataContext.DefaultOperationName);
            }
            set
            {
                SetValue(2, value);
            }
        }

        /// <summary>
        /// Whether the client will perform the first fetch for the client bound item when the site load.
        /// </summary>
        [LocalizedCategory("ClientBinding"),
        LocalizedDescription("ClientBindingDataContext_EnableAutoFetch"),
        NotifyParentProperty(true),
        DefaultValue(ClientBindingDataContext.DefaultAutoFetch)]
        public bool EnableAutoFetch
        {
            get
            {
                // The automatic fetch is on unless it is turned off, which matches
                // DefaultAutoFetch and the DefaultValue attribute.
                return GetValue(3, ClientBindingDataContext.DefaultAutoFetch);
            }
            set
            {
                SetValue(3, value);
            }
        }

        /// <summary>
        /// JSON-formatted filtering settings for paging and sorting.
        /// Set to maintain state for the data between pages.
        /// </summary>
        [LocalizedCategory("ClientBinding"),
        LocalizedDescription("ClientBindingDataContext_FetchParameters"),
        NotifyParentProperty(true),
        DefaultValue(ClientBindingDataContext.DefaultFetchParamters)]
        public string FetchParameters
        {
            get
            {
                return GetValue(4, ClientBindingDataContext.DefaultFetchParamters);
            }
            set
            {
                SetValue(4, value);
            }
        }

        #region Overrides / Event Handling

        /// <summary>
        /// Gets the number of properties.
        /// </summary>
        protected override int PropCount { get { return 5; } }

        #endregion
    }
}
