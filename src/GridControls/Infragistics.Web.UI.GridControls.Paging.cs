namespace Infragistics.Web.UI.GridControls
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Web.UI;

    using Infragistics.Web.UI.Framework;
    using Infragistics.Web.UI.Framework.AppStyling;
    using Infragistics.Web.UI.Framework.Data;

    using ScriptReference = System.Web.UI.ScriptReference;

    #endregion // Using directives

    /// <summary>
    /// Class defining a Paging behavior in the <see cref="Infragistics.Web.UI.GridControls.WebDataGrid"/>. 
    /// </summary>
    /// <related topic="{@link WebDataGrid_Behaviors;Behaviors} Overview">Overview of Behaviors in the WebDataGrid</related>
    [LocalizedDescription("BHVRD_Paging")]
    [LocalizedDisplayName("BHVR_Paging")]
    public class Paging : GridBehavior, IPaging, IBehaviorInterface, ITemplateBehavior, IRecordOffsetIndex, IInheritableBehavior, IHierarchicalBehavior
    {
        #region Constants

        internal const string BehaviorName = "Paging";

        /// <summary>
        /// These short keys name the stored property values, so changing one breaks any state
        /// already saved under the old key.
        /// </summary>
        private const string PAGESIZE = "P0";
        private const string PAGERMODE = "P1";
        private const string CURRENTINDEXCSSCLASS = "P2";
        private const string PAGELINKCSSCLASS = "P3";
        private const string PAGERCSSCLASS = "P4";
        private const string PAGE_INDEX = "P5";
        private const string PAGER_APPEARANCE = "P6";
        private const string ENABLE_AJAX_PAGING = "P7";
        private const string NEXT_PAGE_TEXT = "P8";
        private const string PREVIOUS_PAGE_TEXT = "P9";
        private const string FIRST_PAGE_TEXT = "P10";
        private const string LAST_PAGE_TEXT = "P11";
        private const string QUICK_PAGES = "P12";
        private const string ENABLE_INHERITANCE = "P13";

        private const int DefaultPageIndex = 0;

        #endregion // Constants

        #region Member Variables

        private bool _isPageIndexChanged;

        // styling
        private StyleBot _styleBot;

        // event handlers
        private GridBehaviorEvents.BeforeContentRenderHandler _beforeContentEvent;
        private GridBehaviorEvents.AfterContentRenderHandler _afterContentEvent;
        private GridBehaviorEvents.DataBindingHandler _dataBinding;
        private GridBehaviorEvents.DataBoundHandler _dataBound;

        // initialization
        private GridBehaviorEvents.ResetToDefaultHandler _resetToDefault;
        private GridBehaviorEvents.PartialResetToDefaultHandler _partialResetToDefault;

        // dataview
        private DataSourceObjectView _dataView;
        private Delegate _pageIndexChangedDlg;
        private PageIndexChangingHandler eventPageIndexChanging;

        // pager templates
        private ITemplate _pagerTemplate;
        private TemplateContainer _pagerTemplateContainerTop;
        private TemplateContainer _pagerTemplateContainerBottom;

        internal bool _doNotClearRecords;

        /// <summary>
        /// Role order is fixed: 0 is the pager, 1 is the current page link, and 2 is any other page
        /// link. RenderPager and RenderPageLink pick roles by these indexes, and GetRoleCount must
        /// equal the array length.
        /// </summary>
        private RoleInfo[] _roleInfos = new RoleInfo[] { 
            new RoleInfo( "Pager", -1, null, 0 ), 
            new RoleInfo("PageCurrent", -1, null, 100), 
            new RoleInfo("PageLink", -1, null, 0)};

        #endregion // Member Variables

        #region Ctor

        /// <summary>
        /// Creates and initializes a new instance of the <see cref="Paging"/> class.
        /// </summary>		
        public Paging()
            : base()
        {
        }

        #endregion // Ctor

        #region Properties

        #region Public

        #region Name

        /// <summary>
        /// Gets the unique name of the inheriting behavior.
        /// </summary>		
        public override string Name
        {
            get
            {
                return BehaviorName;
            }
        }

        #endregion // Name

        #region Enabled
        /// <summary>
        /// Gets or sets a value that determines if the behavior is Enabled or not.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;

                // Turning paging on or off changes which rows are bound, so records are cleared
                // and a bind is requested.
                if (this.Grid != null)
                {
                    this.Grid.RequireDataBinding(true);
                    this.Grid.RequireRecordsClear = true;
                }
            }
        }
        #endregion //Enabled

        #region PageSize

        /// <summary>
        /// Gets or sets the number of records per page.
        /// </summary>
        [DefaultValue(8)]
        [LocalizedDescription("LD_WDG_PAGER_P_PageSize")]
        [NotifyParentProperty(true)]
        public int PageSize
        {
            get { return this.GetValue<int>(PAGESIZE, 8); }
            set
            {
                // A value of zero or less is ignored without error. This keeps the divisions in
                // CalculatePageCount safe.
                if (value <= 0) return;
                this.SetValue(PAGESIZE, value);

                // A new page size changes which rows belong to the page, so the grid is marked for
                // a rebind.
                if (this.Enabled && this.Grid != null)
                {
                    this.Grid.RequireDataBinding(true);
                }
            }
        }

        #endregion // PageSize

        #region CurrentPageSize

        /// <summary>
        /// Gets the number of records in the current page.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// If <see cref="Paging.PageIndex"/> is the last, calculates 
        /// number based on the total records and page size.
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int CurrentPageSize
        {
            get
            {
                int pageCount = this.PageCount;
                // Every page before the last is assumed to be full.
                if (this.PageIndex < pageCount - 1 || this.DataView == null)
                {
                    return this.PageSize;
                }

                // On the last page, the records before it are subtracted from the total. For
                // example, 20 records with a PageSize of 8 give 3 pages, and the last page holds
                // 20 - 2 * 8 = 4 records. Without a data view, the full PageSize is returned.
                return this.DataView.DataAdapter.GetRecordCount() - (pageCount - 1) * this.PageSize;
            }
        }

        #endregion // CurrentPageSize

        #region PagerAppearance

        /// <summary>
        /// Gets or sets the <see cref="PagerAppearance"/> enumeration value to indicate the position of the pager.
        /// </summary>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_PAGER_P_PagerAppearance")]
        [DefaultValue(typeof(PagerAppearance), "Bottom")]
        [NotifyParentProperty(true)]
        public PagerAppearance PagerAppearance
        {
            get { return (PagerAppearance)this.GetValue(PAGER_APPEARANCE, (int)PagerAppearance.Bottom); }
            set
            {
                this.SetValue(PAGER_APPEARANCE, (int)value);
                // Changing the position swaps the render handlers at once.
                this.EnsureHandledEvents();
            }
        }

        #endregion // PagerAppearance

        #region PagerMode

        /// <summary>
        /// Gets or sets the <see cref="Infragistics.Web.UI.GridControls.PagerMode"/> enumeration value to indicate the current mode of the Pager.
        /// </summary>
        [DefaultValue(typeof(PagerMode), "Numeric")]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_PAGER_P_PagerMode")]
        [NotifyParentProperty(true)]
        public PagerMode PagerMode
        {
            get { return (PagerMode)this.GetValue(PAGERMODE, (int)PagerMode.Numeric); }
            set { this.SetValue(PAGERMODE, (int)value); }
        }

        #endregion // PagerMode

        #region PageIndex

        /// <summary>
        /// Gets or sets the zero based index of the current page.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(DefaultPageIndex)]
        [LocalizedDescription("LD_WDG_PAGER_P_PageIndex")]
        public int PageIndex
        {
            get { return this.GetValue(PAGE_INDEX, Paging.DefaultPageIndex); }
            set
            {
                // The active cell belongs to the rows of the old page, so it is cleared only when
                // the index really changes.
                Activation activation = this.Grid != null ? this.Grid.Behaviors.GetBehavior<Activation>() : null;
                if (activation != null && value != this.PageIndex)
                {
                    activation.ActiveCell = null;
                }

                // The old value is read before the store, so a real change can be detected.
                // Setting the same index does not force a rebind.
                int lastPageIndex = this.PageIndex;

                this.SetValue(PAGE_INDEX, value);

                // _doNotClearRecords lets CopyTo reset the index without clearing records or
                // requesting a bind.
                if (this.Enabled && this.Grid != null && !this._doNotClearRecords && lastPageIndex != value)
                {
                    this.Grid.RequireRecordsClear = true;
                    this.Grid.RequireDataBinding(true);
                }
            }
        }

        #endregion // PageIndex

        #region PageCount

        /// <summary>
        /// Gets the total number of pages.
        /// </summary>
        [LocalizedDescription("LD_WDG_PAGER_P_PageCount")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int PageCount
        {
            get { return this.CalculatePageCount(); }
        }

        #endregion // PageCount

        #region DataView

        private DataSourceObjectView DataView
        {
            get
            {
                if (this._dataView == null)
                {
                    if (this.Grid == null)
                        return null;

                    this._dataView = this.Grid.GetDataView();
                }

                return this._dataView;
            }
        }

        #endregion // DataView        

        #region PagerCssClass

        /// <summary>
        /// Gets or sets the CSS class of the GridPager element.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A complete set of predefined styles can be defined externally and applied to the control by the <see cref="Infragistics.Web.UI.Framework.AppStyling.IScenario"/> property.
        /// If this property is set to an empty string, the default behavior of the grid is to automatically define and apply a set of default styles
        /// generated from the current built-in theme with the roles provided by this behavior. This property can also be used to explicitly
        /// apply individually defined visual styles which will take precedence over 
		/// all other specified styles.
        /// </para>
        /// </remarks>		
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WDG_PAGER_P_PagerCssClass")]
        [DefaultValue("")]
        [LocalizedCategory("LC_Appearance")]
        public string PagerCssClass
        {
            get { return this.GetValue(PAGERCSSCLASS, string.Empty); }
            set { this.SetValue(PAGERCSSCLASS, value); }
        }

        #endregion // PagerCssClass

        #region CurrentPageLinkCssClass

        /// <summary>
        /// Gets or sets the CSS class used to represent a page number element in the pager when the page is the current one.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A complete set of predefined styles can be defined externally and applied to the control by the <see cref="Infragistics.Web.UI.Framework.AppStyling.IScenario"/> property.
        /// If this property is set to an empty string, the default behavior of the grid is to automatically define and apply a set of default styles
        /// generated from the current built-in theme with the roles provided by this behavior. This property can also be used to explicitly
        /// apply individually defined visual styles which will take precedence over 
		/// all other specified styles.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_WDG_PAGER_P_CurrentPageLinkCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        public string CurrentPageLinkCssClass
        {
            get { return this.GetValue(CURRENTINDEXCSSCLASS, string.Empty); }
            set { this.SetValue(CURRENTINDEXCSSCLASS, value); }
        }

        #endregion // CurrentPageLinkCssClass

        #region PageLinkCssClass

        /// <summary>
        /// Gets or sets the CSS class used to represent a page number element in the Pager.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> A complete set of predefined styles can be defined externally and applied to the control by the <see cref="Infragistics.Web.UI.Framework.AppStyling.IScenario"/> property.
        /// If this property is set to an empty string, the default behavior of the grid is to automatically define and apply a set of default styles
        /// generated from the current built-in theme with the roles provided by this behavior. This property can also be used to explicitly
        /// apply individually defined visual styles which will take precedence over 
		/// all other specified styles.
        /// </para>
        /// </remarks>
        [LocalizedDescription("LD_WDG_PAGER_P_PageLinkCssClass")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        public string PageLinkCssClass
        {
            get { return this.GetValue(PAGELINKCSSCLASS, string.Empty); }
            set { this.SetValue(PAGELINKCSSCLASS, value); }
        }

        #endregion // PageLinkCssClass

        #region NextPageText

        /// <summary>
        /// Gets or sets the text of the next page link.
        /// </summary>
        [DefaultValue("&gt;")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_PAGER_P_NextPageText")]
        public string NextPageText
        {
            get
            {
                return this.GetValue(NEXT_PAGE_TEXT, "&gt;");
            }
            set { this.SetValue(NEXT_PAGE_TEXT, value); }
        }

        #endregion // NextPageText

        #region PreviousPageText

        /// <summary>
        /// Gets or sets the text of the previous page link.
        /// </summary>
        [DefaultValue("&lt;")]
        [LocalizedCategory("LC_Appearance")]
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_WDG_PAGER_P_PreviousPageText")]
        public string PreviousPageText
        {
            get { return this.GetValue(PREVIOUS_PAGE_TEXT, "&lt;"); }
            set { this.SetValue(PREVIOUS_PAGE_TEXT, value); }
        }

        #endregion // PreviousPageText

        #region FirstPageText

        /// <summary>
        /// Gets or sets the text of the first page link.
        /// </summary>
        [DefaultValue("&lt;&lt;")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_WDG_PAGER_P_FirstPageText")]
        public string FirstPageText
        {
            get { return this.GetValue(FIRST_PAGE_TEXT, "&lt;&lt;"); }
            set { this.SetValue(FIRST_PAGE_TEXT, value); }
        }

        #endregion // FirstPageText

        #region LastPageText

        /// <summary>
        /// Gets or sets the text of the last page link.
        /// </summary>
        [LocalizedDescription("LD_WDG_PAGER_P_LastPageText")]
        [DefaultValue("&gt;&gt;")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Appearance")]
        public string LastPageText
        {
            get { return this.GetValue(LAST_PAGE_TEXT, "&gt;&gt;"); }
            set { this.SetValue(LAST_PAGE_TEXT, value); }
        }

        #endregion // LastPageText

        #region QuickPages

        /// <summary>
        /// Gets or sets the number of quick pages to show when the pager is in
        /// Numeric mode.
        /// </summary>
        [LocalizedDescription("LD_WDG_PAGER_P_QuickPages")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(0)]
        [NotifyParentProperty(true)]
        public int QuickPages
        {
            get { return this.GetValue(QUICK_PAGES, 0); }
            set { this.SetValue(QUICK_PAGES, value); }
        }

        #endregion // QuickPages

        #region EnableInheritance
        /// <summary>
        /// Specifies whether inheritance of Paging from band to band in the hierarchical data grid will be automatic. The default for EnableInheritance is false. If EnableInheritance is true, the paging settings from the parent grid will overwrite the settings of the child grids.
        /// </summary>
        [LocalizedDescription("LD_WHDG_HB_P_EnableInheritance")]
        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool EnableInheritance
        {
            get { return this.GetValue(ENABLE_INHERITANCE, false); }
            set { this.SetValue(ENABLE_INHERITANCE, value); }
        }

        #endregion // EnableInheritance

        #endregion // Public

        #region Protected

        /// <summary>
        /// Returns/sets a boolean that determines if the behavior requires DataBinding to function properly.
        /// </summary>		
        protected override bool RequiresDataBinding
        {
            get
            {
                return true;
            }
        }

        #endregion // Protected

        #endregion // Properties

        #region Methods

        #region Public

        #region RebindGrid

        /// <summary>
        /// Helper method to rebind the grid.
        /// </summary>
        protected void RebindGrid()
        {
            // Clearing records makes the bind rebuild the rows for the new page instead of reusing
            // the old ones.
            this.Grid.RequireRecordsClear = true;

            // The flag is set both before and after DataBind, so it is still set after the bind
            // completes.
            if (this.Grid is ContainerGrid)
                ((ContainerGrid)this.Grid)._needToRaiseGrowRowInit = true;

            this.Grid.DataBind();

            if (this.Grid is ContainerGrid)
                ((ContainerGrid)this.Grid)._needToRaiseGrowRowInit = true;
        }

        #endregion // RebindGrid

        #region RenderTop

        /// <summary>
        /// Invoked BeforeContent pre-render.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RenderTop(object sender, RenderEventArgs e)
        {
            HtmlTextWriter writer = e.Writer;
            
            // The marker attribute tells the client which pager a rendered element belongs to.
            Grid.RunBot.AddXAttribute(writer, "mkr", "pager_top");

            this.RenderPager(writer, PagerAppearance.Top);
        }

        #endregion // RenderTop

        #region RenderBottom

        /// <summary>
        /// Invoked AfterContent pre-render.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void RenderBottom(object sender, RenderEventArgs e)
        {
            HtmlTextWriter writer = e.Writer;
            
            Grid.RunBot.AddXAttribute(writer, "mkr", "pager_bottom");

            this.RenderPager(writer, PagerAppearance.Bottom);
        }

        #endregion // RenderBottom

        #region Render Methods

        #region RenderPager

        /// <summary>
        /// Invoked when the Pager or any of its containing behaviors need to be rendered.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="appearance"></param>
        protected virtual void RenderPager(HtmlTextWriter writer, PagerAppearance appearance)
        {
            this._styleBot = this.Grid.RunBot.StyleBot;

            if (!this.Grid.RunBot.DesignMode)
            {
                // Outside design mode, a source that cannot page gets a message in place of the
                // pager.
                if (this.DataView == null || !this.DataView.CanPage)
                {
                    writer.Write(SR.GetString("WDG_B_P_PagingNotSupported"));
                    return;
                }
            }

            RoleInfo ri = this.GetRoleInfo(0);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, this._styleBot.GetStyleClassString(ri.Index, this.PagerCssClass));
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            // Crawlers always get plain href links, even when a template or another pager mode is
            // set, because the other pagers depend on client script.
            if (this.Grid.RunBot.UserAgent.IsWebCrawler())
            {
                RenderSeoPager(writer);
            }
            else if (this.HasPagerTemplate)
            {
                // The template is rendered into a buffer so its markup can be changed before it is
                // written. 1 << 16 is the buffer's initial capacity.
                StringBuilder sb = new StringBuilder(1 << 16);
                StringWriter sw = new StringWriter(sb);
                HtmlTextWriter htw = new HtmlTextWriter(sw);

                if (appearance == PagerAppearance.Top)
                {
                    this.PagerTemplateContainerTop.RenderControl(htw);
                }
                else
                {
                    this.PagerTemplateContainerBottom.RenderControl(htw);
                }

                // Each brace in the template markup is doubled before it is written, so "{x}" is
                // emitted as "{{x}}".
                string html = sb.ToString().Replace("{", "{{").Replace("}", "}}");
                writer.Write(html);
            }
            else
            {
                switch (PagerMode)
                {
                    case PagerMode.Numeric:
                        this.RenderNumericPager(writer);
                        break;

                    case PagerMode.NumericFirstLast:
                        this.RenderNumericFirstLastPager(writer);
                        break;

                    case PagerMode.NextPrevious:
                        this.RenderNextPreviousPager(writer, false);
                        break;

                    case PagerMode.NextPreviousFirstLast:
                        this.RenderNextPreviousPager(writer, true);
                        break;
                }
            }

            writer.RenderEndTag();
        }

        #endregion // RenderPager

        #region RenderSeoPager

        /// <summary>
        /// Renders SEO capable pager that uses URLs to navigate between pages.
        /// </summary>
        /// <param name="writer">The HtmlTextWriter that will be used to render the pager links.</param>
        protected virtual void RenderSeoPager(HtmlTextWriter writer)
        {
            int pageCount = CalculatePageCount();
            int currentPageIndex = PageIndex;

            for (int i = 0, count = pageCount; i < count; i++)
            {
                RenderSeoPageLink(writer, i, i == currentPageIndex);

                if (i < pageCount - 1)
                {
                    writer.Write("&nbsp;");
                }
            }
        }
        #endregion // RenderSeoPager

        #region RenderNumericPager

        /// <summary>
        /// Invoked when the Pager is in numeric mode.
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderNumericPager(HtmlTextWriter writer)
        {
            int quickPageCount = this.QuickPages;
            int pageCount = CalculatePageCount();
            int selectedPage = this.PageIndex;

            // QuickPages limits the links to a window around the selected page. The comparison is
            // strict, so the window starts at 0 unless the selected page is more than QuickPages
            // pages from the start. For example, with 10 pages, the selected page 5 and QuickPages
            // 2, the window runs from 3 to 7. A QuickPages of 0 or less shows every page.
            int start = quickPageCount > 0 && quickPageCount < selectedPage ? selectedPage - quickPageCount : 0;
            // The window end is clamped to the last page index.
            int end = quickPageCount > 0 && selectedPage + quickPageCount < pageCount - 1 ? selectedPage + quickPageCount : pageCount - 1;

            // A leading "..." link jumps to the page just before the window, which is page 2 in
            // the example above.
            if (start > 0)
            {
                this.RenderPageLink(writer, "...", start - 1, false);
                writer.Write("&nbsp;");
            }

            for (int i = start; i <= end; i++)
            {
                this.RenderPageLink(writer, i, i == selectedPage);

                // A separator is written after each number except the last page, so it also sits
                // before a trailing "..." link.
                if (i < pageCount - 1)
                {
                    writer.Write("&nbsp;");
                }
            }

            // A trailing "..." link jumps to the page just after the window, which is page 8 in
            // the example above.
            if (end < pageCount - 1)
            {
                writer.Write("&nbsp;");
                this.RenderPageLink(writer, "...", end + 1, false);
            }
        }

        #endregion // RenderNumericPager

        #region RenderNumericFirstLastPager

        /// <summary>
        /// Invoked when the Pager is in numericfirstlast mode.
        /// </summary>
        /// <param name="writer"></param>
        protected virtual void RenderNumericFirstLastPager(HtmlTextWriter writer)
        {
            int pageCount = CalculatePageCount();
            int currentPageIndex = this.PageIndex;
            // First and last links appear only when there is somewhere to go in that direction.
            bool hasPrevious = currentPageIndex > 0;
            bool hasNext = currentPageIndex < pageCount - 1;

            if (hasPrevious)
            {
                RenderPageLink(writer, this.FirstPageText, 0, false);
                writer.Write("&nbsp;");
            }

            // The numeric part is the same as in Numeric mode, including any QuickPages window.
            RenderNumericPager(writer); // Numeric

            if (hasNext)
            {
                writer.Write("&nbsp;");
                RenderPageLink(writer, this.LastPageText, pageCount - 1, false);
            }
        }

        #endregion // RenderNumericFirstLastPager

        #region RenderNextPreviousPager

        /// <summary>
        /// Invoked when the Pager is in nextprevious mode.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="renderFirstLast"></param>
        protected virtual void RenderNextPreviousPager(HtmlTextWriter writer, bool renderFirstLast)
        {
            int pageCount = CalculatePageCount();
            // With fewer than two pages, no next or previous links are rendered.
            if (pageCount < 2) return;

            int currentPageIndex = this.PageIndex;
            bool hasPrevious = currentPageIndex > 0;
            bool hasNext = currentPageIndex < pageCount - 1;

            if (hasPrevious)
            {
                if (renderFirstLast)
                {
                    this.RenderPageLink(writer, this.FirstPageText, 0, false);
                    writer.Write("&nbsp;");
                }

                this.RenderPageLink(writer, this.PreviousPageText, currentPageIndex - 1, false);

                // A separator is written only when a link follows.
                if (hasNext)
                {
                    writer.Write("&nbsp;");
                }
            }

            if (hasNext)
            {
                this.RenderPageLink(writer, this.NextPageText, currentPageIndex + 1, false);

                if (renderFirstLast)
                {
                    writer.Write("&nbsp;");
                    this.RenderPageLink(writer, this.LastPageText, pageCount - 1, false);
                }
            }
        }

        #endregion // RenderNextPreviousPager

        #region RenderSeoPageLink

        /// <summary>
        /// Renders a page index link that directly navigates to the specified page index.
        /// </summary>
        /// <param name="writer">The HtmlTextWriter that will render the link.</param>
        /// <param name="index">The index of the page in the current set of pages.</param>
        /// <param name="current">Indicator that can be set to true to render the link as the current page index link.</param>
        protected virtual void RenderSeoPageLink(HtmlTextWriter writer, int index, bool current)
        {
            if (current)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                // Page numbers are shown one-based. Index 0 is displayed as "1".
                writer.Write(index + 1);
                writer.RenderEndTag();

                return;
            }

            // The link keeps only the page path and replaces any other query string with the page
            // parameter. The index in the URL is zero-based.
            string url = string.Format("{0}?{1}_page={2}", this.Grid.Page.Request.Url.AbsolutePath, this.Grid.ClientID, index);

            writer.AddAttribute(HtmlTextWriterAttribute.Href, url);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(index + 1);
            writer.RenderEndTag();
        }
        #endregion // RenderSeoPageLink

        #region RenderPageLink

        /// <summary>
        /// Renders a page index link.
        /// </summary>
        /// <param name="writer">The HtmlTexWriter that will render the link.</param>
        /// <param name="index">The index of the page in the current set of pages.</param>
        /// <param name="current">Indicator that can be set to true to render the link as the current page index link.</param>
        protected virtual void RenderPageLink(HtmlTextWriter writer, int index, bool current)
        {
            // css role
            int ri;
            string css;

            if (current)
            {
                ri = 1;
                css = this.CurrentPageLinkCssClass;
            }
            else
            {
                ri = 2;
                css = this.PageLinkCssClass;
            }

            // The "idx" attribute carries the zero-based target page for client script. The
            // visible text is one-based or custom.
            this.Grid.RunBot.AddXAttribute(writer, "idx", index.ToString());
            RoleInfo roleInfo = this.GetRoleInfo(ri);

            css = this._styleBot.GetStyleClassString(roleInfo.Index, css);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(index + 1);
            writer.RenderEndTag();
        }

        #endregion // RenderPageLink

        #region RenderPageLink

        /// <summary>
        /// Renders a page index link.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="text"></param>
        /// <param name="index"></param>
        /// <param name="current"></param>
        protected virtual void RenderPageLink(HtmlTextWriter writer, string text, int index, bool current)
        {
            // css role
            int ri;
            string css;

            if (current)
            {
                ri = 1;
                css = this.CurrentPageLinkCssClass;
            }
            else
            {
                ri = 2;
                css = this.PageLinkCssClass;
            }
            
            // Text links such as "...", first, last, next and previous carry their target page in
            // "idx", just like numeric links.
            this.Grid.RunBot.AddXAttribute(writer, "idx", index.ToString());
            RoleInfo roleInfo = this.GetRoleInfo(ri);

            css = this._styleBot.GetStyleClassString(roleInfo.Index, css);
            writer.AddAttribute(HtmlTextWriterAttribute.Class, css);
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            writer.Write(text);
            writer.RenderEndTag();
        }

        #endregion // RenderPageLink

        #endregion // Render Methods

        #region WriteClientOnlyProperty

        /// <summary>
        /// Writes a property that is sent to the client only.
        /// </summary>
        protected override void WriteClientOnlyProperty(string name, object prop)
        {
            base.WriteClientOnlyProperty(name, prop);
        }
        #endregion // WriteClientOnlyProperty
        
        #region GetRoleCount

        /// <summary>
        /// Returns the number of roles for this behavior.
        /// </summary>	
        protected override int GetRoleCount()
        {
            return 3;
        }

        #endregion // GetRoleCount

        #region GetRoleInfo

        /// <summary>
        /// Returns information about a given role by index.
        /// </summary>
        /// <param name="index">The index of the role we want information for.</param>
        /// <returns></returns>
        protected override RoleInfo GetRoleInfo(int index)
        {
            // An index outside 0 to 2 returns null, and callers that read Index from the result
            // would then fail.
            if (index < 0 || index >= this.GetRoleCount())
                return null;

            return this._roleInfos[index];
        }

        #endregion // GetRoleInfo

        #endregion // Public

        #region Private

        #region CalculatePageCount

        /// <summary>
        /// Returns the total number of pages.
        /// </summary>
        private int CalculatePageCount()
        {
            WebDataGrid grid = this.Grid;
            if (grid == null)
                return 0;

            if (grid.RunBot.DesignMode)
                return 5;

            DataSourceObjectView dataView = grid.GetDataView();
            if (dataView == null || dataView.DataAdapter == null)
                return 0;

            // With custom binding the record count comes from the grid's stored total and not from
            // the adapter, because the bound source then holds only one page.
            int recordCount = this.Grid.CustomBinding ? this.Grid._customBindingRecordCount : dataView.DataAdapter.GetRecordCount();
            // A negative record count, from the adapter or from custom binding, is treated as no
            // pages.
            if (recordCount < 0)
            {
                return 0;
            }

            // Integer division gives the full pages. A remainder or an empty source adds one page.
            // With a PageSize of 8, 20 records give 2 + 1 = 3 pages, 16 records give 2 pages, and
            // 0 records give 1 page. PageSize is never zero, because its setter drops values of
            // zero or less.
            int pageCount = recordCount / this.PageSize;

            // Zero records still count as one page, so the pager always has at least one link and
            // "PageCount - 1" is never negative.
            if (pageCount <= 0 || recordCount % this.PageSize > 0)
            {
                pageCount++;
            }

            return pageCount;
        }

        #endregion // CalculatePageCount

        #region DataBound

        private void DataBound(object sender, EventArgs e)
        {
            // If the page came back empty, for example after rows were deleted or the page size
            // grew, and it is not the first page, the index moves to the last valid page. Setting
            // PageIndex marks the grid for another bind.
            if (Grid.Rows.Count == 0 && this.PageIndex > 0)
            {
                this.PageIndex = this.PageCount - 1;
            }
        }

        #endregion // DataBound

        #region DataBinding

        private void DataBinding(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                DataSourceObject ds = this.DataView.OwnerDataSource;

                int startRowIndex = ds.StartRowIndex;
                int maxRows = ds.MaximumRows;

                // The data source window is moved forward by the rows of earlier pages. For
                // example, on PageIndex 2 with a PageSize of 8, StartRowIndex grows by 16.
                ds.StartRowIndex += this.PageIndex * this.PageSize;

                // If the source already had a row limit, the page is cut to fit inside it. For
                // example, with a start of 0, a limit of 20, PageIndex 1 and a PageSize of 8: 16 <
                // 20, so MaximumRows = 16 - 8 = 8. On PageIndex 2, 24 is not less than 20 and the
                // start is 0, so MaximumRows becomes 8.
                if (maxRows > 0)
                {
                    // This branch compares against the original start and limit, saved before
                    // StartRowIndex was changed. Reading them after the change would shift the
                    // result.
                    if ((this.PageIndex + 1) * this.PageSize < startRowIndex + maxRows)
                    {
                        ds.MaximumRows = ((this.PageIndex + 1) * this.PageSize) - ds.StartRowIndex;
                    }
                    else if (startRowIndex == 0 && maxRows > this.PageSize)
                    {
                        ds.MaximumRows = this.PageSize; 
                    }
                }
                else
                {
                    // Without a prior limit, exactly one page of rows is requested.
                    ds.MaximumRows = this.PageSize;
                }
            }
        }

        #endregion

        #region BehaviorEvents_ResetToDefault
        /// <summary>
        /// A full or partial reset of the grid goes back to the first page.
        /// </summary>
        private void BehaviorEvents_ResetToDefault(object sender, EventArgs e)
        {
            this.PageIndex = 0;
        }
        #endregion // BehaviorEvents_ResetToDefault

        #region BehaviorEvents_PartialResetToDefault
        private void BehaviorEvents_PartialResetToDefault(object sender, EventArgs e)
        {
            this.PageIndex = 0;
        }
        #endregion // BehaviorEvents_PartialResetToDefault
        
        #region SaveClientProperties

        /// <summary>
        /// Saves the client properties for the extender to the client.
        /// </summary>
        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();

            this.WriteClientOnlyProperty("pi", this.PageIndex);
            this.WriteClientOnlyProperty("pc", this.PageCount);
            this.WriteClientOnlyProperty("ps", this.PageSize);
            this.WriteClientOnlyProperty("pa", this.PagerAppearance);
            this.WriteClientOnlyProperty("pic", this._isPageIndexChanged);

            if (this.Grid.EnableClientRendering)
            {
                // These values let client rendering build the same pager. They are sent only when
                // that mode is on.
                this.WriteClientOnlyProperty("pcus", this.PagerTemplate != null);
                this.WriteClientOnlyProperty("pm", this.PagerMode);
                this.WriteClientOnlyProperty("pqp", this.QuickPages);
                this.WriteClientOnlyProperty("pnxtTxt", this.NextPageText);
                this.WriteClientOnlyProperty("pprvTxt", this.PreviousPageText);
                this.WriteClientOnlyProperty("pfstTxt", this.FirstPageText);
                this.WriteClientOnlyProperty("plstTxt", this.LastPageText);

                if (Grid != null
                && Grid.RunBot != null
                && Grid.RunBot.StyleBot != null)
                {
                    // The link classes are resolved through the style roles 1 and 2, matching
                    // server rendering. They are sent only when a style resolver exists.
                    this.WriteClientOnlyProperty("pcp", this.ResolveCssClass(this.CurrentPageLinkCssClass, 1));
                    this.WriteClientOnlyProperty("plp", this.ResolveCssClass(this.PageLinkCssClass, 2));
                }
            }
        }
        #endregion // SaveClientProperties

        #endregion // Private

        #endregion // Methods

        #region IPaging Members

        /// <summary>
        /// Event raised after a new PageIndex is set.
        /// </summary>
        public event PageIndexChangedHandler PageIndexChanged
        {
            // Subscriptions are stored on the grid, not here, so this accessor needs Grid to be
            // set.
            add
            {
                this.Grid.PageIndexChanged += value;
            }
            remove
            {
                this.Grid.PageIndexChanged -= value;
            }
        }

        /// <summary>
        /// Returns true if there are any listeners for the PageIndexChanged event.
        /// Used internally to optimize server requests.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasPageIndexChanged
        {
            // Without a grid, the event list is looked up on the owner. That owner is either the
            // hierarchical grid's view or a Band.
            get
            {
                if (this.Grid != null)
                {
                    return this.Grid.GridEvents[WebDataGrid.EventPageChangedID] != null;
                }

                if (OwnerCollection != null)
                {
                    if (typeof(WebHierarchicalDataGrid).IsAssignableFrom(this.OwnerCollection.Owner.GetType()))
                    {
                        return ((WebHierarchicalDataGrid)(this.OwnerCollection.Owner)).GridView.GridEvents[WebDataGrid.EventPageChangedID] != null;
                    }
                    else if (this.OwnerCollection.Owner.GetType() == typeof(Band))
                    {
                        return ((Band)(this.OwnerCollection.Owner)).BehaviorEvents[Band.EventPageChangedID] != null;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Raises the PageIndexChanged event.
        /// </summary>
        /// <param name="oldIndex">The index of the previous page.</param>
        public void OnPageIndexChanged(int oldIndex)
        {
            // Handlers are fetched from the grid's event list, so handlers added through Band or
            // the hierarchical grid must first be copied there, as CopyBandEvents does.
            if (this.HasPageIndexChanged)
            {
                PagingEventArgs args = new PagingEventArgs(oldIndex);
                ((PageIndexChangedHandler)this.Grid.GridEvents[WebDataGrid.EventPageChangedID]).Invoke(this.Grid, args);
            }

            // This flag is sent to the client as "pic", even when no server handler is attached.
            this._isPageIndexChanged = true;
        }

        /// <summary>
        /// Overridden. Handles callbacks.
        /// </summary>
        /// <param name="actionType">Type of action.</param>
        /// <param name="id">Id of the content row.</param>
        /// <param name="value">The value passed from the client.</param>
        /// <param name="tag">The tag of the content row.</param>
        protected override void OnAction(string actionType, object id, object value, object tag)
        {
            base.OnAction(actionType, id, value, tag);

            if (actionType == "PageChange")
            {
                int index = this.PageIndex;
                int newIndex = 0;

                if (value != null)
                {
                    // The value is unboxed directly, so it must be a boxed int. A null value means
                    // page 0.
                    newIndex = (int)value;
                }

                if (index != newIndex)
                {
                    // The order of steps is: store the new index, drop cached view-state data,
                    // raise PageIndexChanging, rebind, then raise PageIndexChanged. The data
                    // source must be invalidated before the rebind, or the old page's rows would
                    // be reused.
                    this.PageIndex = newIndex;

                    if (this.Grid.EnableDataViewState)
                        this.Grid.InvalidateDataSource();

                    // The changing and changed events both receive the old index. By the time they
                    // fire, PageIndex already holds the new one.
                    this.OnPageIndexChanging(index);
                    this.RebindGrid();
                    this.OnPageIndexChanged(index);
                }
            }
        }

        #endregion

        #region OnCallbackCreated
        /// <summary>
        /// See <see cref="IAsyncBehavior"/>.<c>OnCallbackCreated</c> for documentation
        /// on this method..
        /// </summary>
        protected override void OnCallbackCreated(CallbackObject callbackObject)
        {
            base.OnCallbackCreated(callbackObject);

            // A page change replaces all rows and the pager, so the whole grid is rendered again
            // on callback.
            this.Grid.RequestFullAsyncRender();
        }
        #endregion //OnCallbackCreated

        #region OnItemCommand

        /// <summary>
        /// Handles command messages sent from the client to the server. 
        /// </summary>
		/// <param name="source">Unused parameter.</param>
		/// <param name="args">The args.</param>
        /// <returns>True if it handled the specified command; false otherwise.</returns>
        protected override bool OnItemCommand(object source, HandleCommandEventArgs args)
        {
            if (args.CommandName == "Page")
            {
                args.Handled = true;

                // The command is marked handled even when the argument is not a string. In that
                // case the base class still gets the command.
                if (args.CommandArgument is string)
                {
                    // Cached view-state data would hold the old page, so it is dropped before any
                    // page change.
                    if (this.Grid.EnableDataViewState)
                        this.Grid.InvalidateDataSource();

                    switch ((string)args.CommandArgument)
                    {
                        case "Next":
                            // Next and Prev do nothing at the ends, so the index stays within 0 to
                            // PageCount - 1.
                            if (this.PageIndex < this.PageCount - 1)
                            {
                                this.PageIndex++;
                                this.RebindGrid();
                            }
                            break;
                        case "Prev":
                            if (this.PageIndex > 0)
                            {
                                this.PageIndex--;
                                this.RebindGrid();
                            }
                            break;
                        case "Last":
                            // Last and First always rebind, even when the grid is already on that
                            // page.
                            this.PageIndex = this.PageCount - 1;
                            this.RebindGrid();
                            break;
                        case "First":
                            this.PageIndex = 0;
                            this.RebindGrid();
                            break;
                        default:
                            int index = -1;
                            // If parsing fails, int.TryParse sets index to 0, so a non-numeric
                            // argument goes to the first page. Numbers outside 0 to PageCount - 1
                            // are ignored.
                            int.TryParse((string)args.CommandArgument, out index);
                            if (index >= 0 && index < this.PageCount)
                            {
                                this.PageIndex = index;
                                this.RebindGrid();
                            }
                            break;
                    }
                    return true;
                }
            }

            return base.OnItemCommand(source, args);
        }

        #endregion // OnItemCommand

        #region PagingClientEvents

        /// <summary>
        /// Client side events specific to the Paging feature.
        /// </summary>		
		[TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_P_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotifyParentProperty(true)]
        public PagingClientEvents PagingClientEvents
        {
            get { return this.ClientEvents as PagingClientEvents; }
        }

        #endregion // PagingClientEvents

        #region CreateClientEvents

        /// <summary>
        /// Overridden. Creates an instance of the client events for the extender.
        /// </summary>
        /// <returns>Returns an instance of the <see cref="PagingClientEvents"/></returns>
        protected override ClientEventsBase CreateClientEvents()
        {
            return new PagingClientEvents(this.Grid, this, this.IsTrackingViewState);
        }

        #endregion // CreateClientEvents

        #region PageIndexChanging
        /// <summary>
        /// Handlers are added and removed with a compare-exchange retry loop. If another thread
        /// changed the delegate between the read and the swap, the loop retries on the new value,
        /// so no concurrent subscription is lost.
        /// </summary>
        private event PageIndexChangingHandler _pageIndexChanging
        {
            add
            {
                PageIndexChangingHandler origEventDelegate;
                PageIndexChangingHandler oldEventDelegate;
                PageIndexChangingHandler newEventDelegate;
                origEventDelegate = this.eventPageIndexChanging;
                do
                {
                    oldEventDelegate = origEventDelegate;
                    newEventDelegate = (PageIndexChangingHandler)Delegate.Combine(oldEventDelegate, value);
                    origEventDelegate = System.Threading.Interlocked.CompareExchange<PageIndexChangingHandler>(ref this.eventPageIndexChanging, newEventDelegate, oldEventDelegate);
                }
                while (origEventDelegate != oldEventDelegate);
            }
            remove
            {
                PageIndexChangingHandler origEventDelegate;
                PageIndexChangingHandler oldEventDelegate;
                PageIndexChangingHandler newEventDelegate;
                origEventDelegate = this.eventPageIndexChanging;
                do
                {
                    oldEventDelegate = origEventDelegate;
                    newEventDelegate = (PageIndexChangingHandler)Delegate.Remove(oldEventDelegate, value);
                    origEventDelegate = System.Threading.Interlocked.CompareExchange<PageIndexChangingHandler>(ref this.eventPageIndexChanging, newEventDelegate, oldEventDelegate);
                }
                while (origEventDelegate != oldEventDelegate);
            }
        }

        /// <summary>
        /// PageIndexChanging is exposed only through IPaging and is raised by OnAction just before
        /// the rebind.
        /// </summary>
        event PageIndexChangingHandler IPaging.PageIndexChanging
        {
            add
            {
                this._pageIndexChanging += value;
            }

            remove
            {
                this._pageIndexChanging -= value;
            }
        }

        /// <summary>
        /// OnPageIndexChanging.
        /// </summary>
        /// <param name="oldIndex">The old index.</param>
        private void OnPageIndexChanging(int oldIndex)
        {
            if (this.eventPageIndexChanging != null)
            {
                this.eventPageIndexChanging(this.Grid, new PagingEventArgs(oldIndex));
            }
        }
        #endregion // PageIndexChanging

        #region Templates

        #region PagerTemplate
        /// <summary>
        /// Gets or sets an instance of a container template. PagerTemplate definition houses all of the available Paging markup, including a PagerTemplate if defined.
        /// </summary>
        [PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public ITemplate PagerTemplate
        {
            get
            {
                return this._pagerTemplate;
            }
            set
            {
                this._pagerTemplate = value;
            }
        }

        #endregion // PagerTemplate

        #region PagerTemplateContainer

        /// <summary>
        /// Fetches the container of the pager template.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateContainer PagerTemplateContainerTop
        {
            get
            {
                if (this._pagerTemplateContainerTop == null)
                {
                    this._pagerTemplateContainerTop = new TemplateContainer(this);
                }

                return this._pagerTemplateContainerTop;
            }
        }

        /// <summary>
        /// Fetches the container of the pager template.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateContainer PagerTemplateContainerBottom
        {
            get
            {
                if (this._pagerTemplateContainerBottom == null)
                {
                    this._pagerTemplateContainerBottom = new TemplateContainer(this);
                }

                return this._pagerTemplateContainerBottom;
            }
        }

        /// <summary>
        /// Fetches the container of the pager template. 
        /// (Obsolete. Left for backward compatibility. It simply refers to PagerTemplateContainerBottom. Please change your logic to refer to PagerTemplateContainerTop and/or PagerTemplateContainerBottom.)
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("PagerTemplateContainer is obsolete. Left for backward compatibility. It simply refers to PagerTemplateContainerBottom. Please change your logic to refer to PagerTemplateContainerTop and/or PagerTemplateContainerBottom.")]
        public TemplateContainer PagerTemplateContainer
        {
            get
            {
                return this.PagerTemplateContainerBottom;
            }
        }

        #endregion // PagerTemplateContainer

        #region HasPagerTemplate

        /// <summary>
        /// Returns true if a PagerTemplate is used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool HasPagerTemplate
        {
            get
            {
                // This checks the containers, not PagerTemplate. The container getters create
                // containers on first access, so reading PagerTemplateContainerTop or
                // PagerTemplateContainerBottom makes this true even without a template.
                return (
                    (this._pagerTemplateContainerTop != null) ||
                    (this._pagerTemplateContainerBottom != null)
                );
            }
        }

        #endregion //HasPagerTemplate

        #region GetTemplateNames
        /// <summary>
        /// Helper method. Used to return a list of names for our templatable elements.
        /// </summary>
        /// <returns></returns>
        public string[] GetTemplateNames()
        {
            return new string[] { "PagerTemplate", SR.GetString("PagerTemplate") };
        }

        #endregion //GetTemplateNames

        #region InstantiateTemplates
        /// <summary>
        /// Helper method. Used to instantiate our templates.
        /// </summary>
        public void InstantiateTemplates()
        {
            // Templates are instantiated only once, while no container exists yet. Each container
            // is added to the grid's template container and data-bound, so child controls exist
            // before rendering.
            if (this.HasPagerTemplate == false &&
                this.PagerTemplate != null)
            {
                if (this.PagerAppearance == PagerAppearance.Top || this.PagerAppearance == PagerAppearance.Both)
                {
                    this.PagerTemplateContainerTop.Controls.Clear();
                    this.PagerTemplate.InstantiateIn(this.PagerTemplateContainerTop);
                    this.Grid.TemplateContainerControl.Controls.Add(this.PagerTemplateContainerTop);
                    this.PagerTemplateContainerTop.DataBind();
                }

                if (this.PagerAppearance == PagerAppearance.Bottom || this.PagerAppearance == PagerAppearance.Both)
                {
                    this.PagerTemplateContainerBottom.Controls.Clear();
                    this.PagerTemplate.InstantiateIn(this.PagerTemplateContainerBottom);
                    this.Grid.TemplateContainerControl.Controls.Add(this.PagerTemplateContainerBottom);
                    this.PagerTemplateContainerBottom.DataBind();
                }
            }
            else if (this.HasPagerTemplate == true &&
                this.PagerTemplate == null)
            {
                if (this.PagerAppearance == PagerAppearance.Top || this.PagerAppearance == PagerAppearance.Both)
                {
                    this.PagerTemplateContainerTop.Controls.Clear();
                }

                if (this.PagerAppearance == PagerAppearance.Bottom || this.PagerAppearance == PagerAppearance.Both)
                {
                    this.PagerTemplateContainerBottom.Controls.Clear();
                }
            }
        }
        #endregion //InstantiateTemplates

        #endregion // Templates

        #region IRecordOffsetIndex Members

        int IRecordOffsetIndex.RecordOffsetIndex
        {
            get
            {
                // This offset is the row number where the page starts. For example, PageIndex 3
                // with a PageSize of 8 gives 24.
                return this.PageIndex * this.PageSize;
            }
        }

        #endregion  

        #region CopyTo
        public override void CopyTo(ObjectBase obj, bool deep)
        {
            base.CopyTo(obj, deep);

            Paging pagingBehavor = (Paging)obj;

            if (!deep)
            {
                // The flag is raised only around this assignment, so resetting the index on a
                // shallow copy does not clear its records or request a bind. It is lowered again
                // so later page changes rebind as usual.
                pagingBehavor._doNotClearRecords = true;
                pagingBehavor.PageIndex = 0;
                pagingBehavor._doNotClearRecords = false;
            }
            
            // The template is shared by reference with the copy, not cloned.
            pagingBehavor.PagerTemplate = this.PagerTemplate;

            if (pagingBehavor.Grid != null && this.Grid != null)
            {
                // Handlers for the page-changed event move to the copy's grid, so they still fire
                // there.
                if (this.HasPageIndexChanged)
                {
                    pagingBehavor.Grid.GridEvents.AddHandler(WebDataGrid.EventPageChangedID, this.Grid.GridEvents[WebDataGrid.EventPageChangedID]);
                }
            }
        }
        #endregion // CopyTo

        #region Base Class Overrides

        #region LoadViewState
        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);

            // A child grid takes its pager template from its band's paging settings after view
            // state loads.
            if (this.Grid != null && this.Grid is ContainerGrid)
            {
                ContainerGrid grid = (ContainerGrid)this.Grid;
                IBand band = grid.Band;

                if (band != null && band.BandHasBehaviors)
                {
                    if (band.Behaviors.Paging != null)
                        this.PagerTemplate = grid.Band.Behaviors.Paging.PagerTemplate;
                }
            }
        }
        #endregion // LoadViewState

        #region OnLoad

        /// <summary>
        /// Overridden.  Performs initialization.
        /// </summary>
        protected override void OnLoad()
        {
            this.EnsureHandledEvents();

            if (!this.Grid.RunBot.DesignMode)
            {
                // This key matches the URL built in RenderSeoPageLink ("<ClientID>_page=<index>"),
                // so crawler links select the page on load. Negative or non-numeric values are
                // ignored.
                string id = string.Format("{0}_page", this.Grid.ClientID);
                string index = this.Grid.Page.Request.QueryString[id];
                int newPageIndex;

                if (!string.IsNullOrEmpty(index) && int.TryParse(index, out newPageIndex) && newPageIndex >= 0)
                {
                    this.PageIndex = newPageIndex;
                }
            }
        }

        #endregion OnLoad

        #region EnsureHandledEvents
        /// <summary>
        /// Handlers are attached only once the grid exists, is initialized (or is in design mode),
        /// and paging is enabled. Each handler is stored so it is never attached twice.
        /// </summary>
        private void EnsureHandledEvents()
        {
            if (this.Grid == null ||
                (this.Grid.IsInitialized == false &&
                this.Grid.RunBot.DesignMode == false) ||
                this.Enabled == false) return;

            // With Both, both render handlers stay attached. Switching to Top or to Bottom
            // detaches the handler for the other position, so the pager is not drawn twice.
            if (this.PagerAppearance == PagerAppearance.Top || this.PagerAppearance == PagerAppearance.Both)
            {
                if (this._beforeContentEvent == null)
                {
                    this._beforeContentEvent = new GridBehaviorEvents.BeforeContentRenderHandler(RenderTop);
                    this.Grid.BehaviorEvents.BeforeContentRender += this._beforeContentEvent;
                }

                if (this.PagerAppearance == PagerAppearance.Top && this._afterContentEvent != null)
                {
                    this.Grid.BehaviorEvents.AfterContentRender -= this._afterContentEvent;
                    this._afterContentEvent = null;
                }
            }

            if (this.PagerAppearance == PagerAppearance.Bottom || this.PagerAppearance == PagerAppearance.Both)
            {
                if (this._afterContentEvent == null)
                {
                    this._afterContentEvent = new GridBehaviorEvents.AfterContentRenderHandler(RenderBottom);
                    this.Grid.BehaviorEvents.AfterContentRender += this._afterContentEvent;
                }

                if (this.PagerAppearance == PagerAppearance.Bottom && this._beforeContentEvent != null)
                {
                    this.Grid.BehaviorEvents.BeforeContentRender -= this._beforeContentEvent;
                    this._beforeContentEvent = null;
                }
            }

            if (this._dataBinding == null)
            {
                this._dataBinding = new GridBehaviorEvents.DataBindingHandler(this.DataBinding);
                this.Grid.BehaviorEvents.DataBinding += this._dataBinding;
            }

            if (this._dataBound == null)
            {
                this._dataBound = new GridBehaviorEvents.DataBoundHandler(this.DataBound);
                this.Grid.BehaviorEvents.DataBound += this._dataBound;
            }

            if (this._resetToDefault == null)
            {
                this._resetToDefault = new GridBehaviorEvents.ResetToDefaultHandler(this.BehaviorEvents_ResetToDefault);
                this.Grid.BehaviorEvents.ResetToDefault += this._resetToDefault;
            }

            if (this._partialResetToDefault == null)
            {
                this._partialResetToDefault = new GridBehaviorEvents.PartialResetToDefaultHandler(this.BehaviorEvents_PartialResetToDefault);
                this.Grid.BehaviorEvents.PartialResetToDefault += this._partialResetToDefault;
            }
        }
        #endregion // EnsureHandledEvents

        #region DisconnectEvents
        /// <summary>
        /// Every handler attached in EnsureHandledEvents is detached here and its field is cleared,
        /// so a later EnsureHandledEvents attaches it again.
        /// </summary>
        private void DisconnectEvents()
        {
            if (this._beforeContentEvent != null)
            {
                this.Grid.BehaviorEvents.BeforeContentRender -= this._beforeContentEvent;
                this._beforeContentEvent = null;
            }

            if (this._afterContentEvent != null)
            {
                this.Grid.BehaviorEvents.AfterContentRender -= this._afterContentEvent;
                this._afterContentEvent = null;
            }

            if (this._dataBinding != null)
            {
                this.Grid.BehaviorEvents.DataBinding -= this._dataBinding;
                this._dataBinding = null;
            }

            if (this._resetToDefault != null)
            {
                this.Grid.BehaviorEvents.ResetToDefault -= this._resetToDefault;
                this._resetToDefault = null;
            }

            if (this._partialResetToDefault != null)
            {
                this.Grid.BehaviorEvents.PartialResetToDefault -= this._partialResetToDefault;
                this._partialResetToDefault = null;
            }

            if (this._dataBound != null)
            {
                this.Grid.BehaviorEvents.DataBound -= this._dataBound;
                this._dataBound = null;
            }
        }
        #endregion // DisconnectEvents

        #region OnUnload
        /// <summary>
        /// Overriden. Handles unsubscribing the events and freeing resources.
        /// </summary>
        protected override void OnUnload()
        {
            this.DisconnectEvents();
        }
        #endregion // OnUnload

        #region RegisterScripts
        /// <summary>
        /// Registers extra scripts specific to this extender.
        /// </summary>
        /// <param name="scriptReferences">The list of script references</param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            base.RegisterScripts(scriptReferences);

            scriptReferences.Add(
                ControlRunBot.ResolveScriptReference(
                "Infragistics.Web.UI.GridControls.WebDataGrid.js",
                "Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
                "igWebDataGridPaging.js")
                );
        }
        #endregion // RegisterScripts

        #endregion // Base Class Overrides

        #region IInheritableBehavior Members
        void IInheritableBehavior.CopyBandEvents(IBand band)
        {
            if (this.Grid != null)
            {
                // Page-changed handlers declared on a band or on the hierarchical grid are added
                // to this child grid's own event list, so OnPageIndexChanged reaches them.
                if (band is Band && ((Band)band).BehaviorEvents[Band.EventPageChangedID] != null)
                {
                    this.Grid.GridEvents.AddHandler(WebDataGrid.EventPageChangedID, ((Band)band).BehaviorEvents[Band.EventPageChangedID]);
                }
                else if (band is WebHierarchicalDataGrid && ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventPageChangedID] != null)
                {
                    this.Grid.GridEvents.AddHandler(WebDataGrid.EventPageChangedID, ((WebHierarchicalDataGrid)band).GridView.GridEvents[WebDataGrid.EventPageChangedID]);
                }
            }
        }
        #endregion
    }
}
