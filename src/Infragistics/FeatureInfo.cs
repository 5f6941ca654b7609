/*
 * Holds fixed strings for product release numbers, top-level feature names and sub-feature names,
 * grouped by name prefix. Every member is an internal const string on a static class with no
 * instances or state, so callers read the values directly by name.
 */
namespace Infragistics
{
    static class FeatureInfo
    {
        /// <summary>
        /// Version values use a text form of major.minor, such as "10.3". They are strings, so
        /// ordering them needs the numbers parsed, because as text "9.2" sorts after "10.1".
        /// </summary>
        internal const string Version_9_2 = "9.2";
        internal const string Version_10_1 = "10.1";
        internal const string Version_10_2 = "10.2";
        internal const string Version_10_3 = "10.3";
        internal const string Version_11_1 = "11.1";
        internal const string Version_11_2 = "11.2";
        internal const string Version_12_1 = "12.2";//NOTE! Version_12_1 is initially introduced with a typo. So to support both typos, it is defined with a "2" as well.
        /// <summary>
        /// This holds the same "12.2" value as Version_12_1, so no equality test on the value can
        /// tell these two names apart.
        /// </summary>
        internal const string Version_12_2 = "12.2";

        /// <summary>
        /// Feature names are free-form text, some with spaces and mixed case. The value need not
        /// match the constant's name: FeatureName_WebDataGridGrid holds "WebDataGrid".
        /// </summary>
        internal const string FeatureName_HierarchicalGrid = "HierarchicalGrid";
        internal const string FeatureName_WebDataGridGrid = "WebDataGrid";
        internal const string FeatureName_WebDataTree = "WebDataTree";
        internal const string FeatureName_WebSchedule = "WebSchedule";
        internal const string FeatureName_WebRating = "WebRating";
        internal const string FeatureName_WebCaptcha = "WebCaptcha";
        internal const string FeatureName_AjaxIndicator = "Ajax Indicator";
        internal const string FeatureName_ClientBindingAndTemplating = "Client Binding and Templating";
        internal const string FeatureName_IGDataSource = "igDataSource";
        internal const string FeatureName_IGGRid = "igGrid";

        /// <summary>
        /// Sub-feature names follow the same free-form pattern, and nothing in code ties each one
        /// to the feature it belongs to.
        /// </summary>
        internal const string SubFeatureName_VirtualScrolling = "Virtual Scrolling";
        internal const string SubFeatureName_ColumnFixing = "Column Fixing";
        internal const string SubFeatureName_ColumnHiding = "Column Hiding";
        internal const string SubFeatureName_MultiDayEventBanner = "Multy-Day Event Banner";
        internal const string SubFeatureName_MultiDayEventArrows = "Multy-Day Event Arrows";
        internal const string SubFeatureName_MultiResourceView = "Multi-Resource View";
        internal const string SubFeatureName_MultiResourceCaption = "Multi-Resource Caption";
        internal const string SubFeatureName_Filtering = "Filtering";
        internal const string SubFeatureName_Sorting = "Sorting";
        internal const string SubFeatureName_Paging = "Paging";
        internal const string SubFeatureName_IGDataSchema = "IGDataSchema";
        internal const string SubFeatureName_Selection = "Selection";
        internal const string SubFeatureName_DragAndDrop = "Drag And Drop";
        internal const string SubFeatureName_DragDropClientSideAPI = "Client Side API for Drag And Drop";
        internal const string SubFeatureName_HierarchicalGridFiltering = "Web Hierarchical Grid Filtering";
        internal const string SubFeatureName_SummaryRow = "Summary Row";
        internal const string SubFeatureName_DropDownNullText = "WebDropDownNullText";
        internal const string SubFeatureName_ZeroPrecisionVote = "Zero Precision Vote";
        internal const string SubFeatureName_ClientRowRenderingEvents = "Client-binding Row Rendering Events";
    }
}
