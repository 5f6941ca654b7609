/*
 * Wraps the pane's template content in an ASP.NET UpdatePanel when AJAX is on. InstantiateTemplate
 * saves its four arguments in _paramsFromLastInstantiate and skips the rebuild when a later call
 * repeats them and no property has set _isContentModified. GetUpdatePanel and UserControlChanged
 * call it again with those saved arguments. EnableAjax and EnableDynamicUpdatePanel override the
 * ajax and dynamicUP arguments unless NotSet, and a ContentUrl of two or more characters turns
 * both off. When a trigger ID is given and a panel exists, a hidden span with that ID goes inside
 * the panel.
 */
using System;
using System.Text;

using System.ComponentModel;
using System.Web.UI.Design;
using System.Web.UI;
using System.Drawing.Design;

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Should be used inside the dialog for the 'FrameContextMenu'. 
    /// </summary>
    /// <remarks>
    /// For dilog use. Generally hosts UpdatePanel control with single content, that is a user control. Can also user template or content html as its content. 
    /// </remarks>
    public class AJAXContentPane : ContentPane
    {
        #region Constructor

        public AJAXContentPane()
            : base()
        {
        }
        #endregion //Constructor

        #region UpdatePanel Methods

        private UpdatePanel _updatePanel;

        /// <summary>
        /// Ensures UpdatePanel based on the parameters of the last instantiation.
        /// </summary>
        public System.Web.UI.UpdatePanel GetUpdatePanel(bool ensure)
        {
            // Returns the cached panel. With ensure set, it first re-runs InstantiateTemplate with
            // the saved arguments. Before any InstantiateTemplate call it stays null.
            if (_updatePanel == null)
            {
                if (ensure)
                {
                    bool ajax = true;
                    bool dynamicUP = true;

                    bool loadContent = true;
                    string triggerID = null;

                    Object[] args = _paramsFromLastInstantiate;
                    if (args != null)
                    {
                        // The order ajax, dynamicUP, triggerID, loadContent must match the array
                        // built in InstantiateTemplate.
                        ajax = (bool)args[0];
                        dynamicUP = (bool)args[1];
                        triggerID = (string)args[2];
                        loadContent = (bool)args[3];
                        InstantiateTemplate(ajax, dynamicUP, triggerID, loadContent);
                    }
                }
            }
            return _updatePanel;
        }

        internal bool HasUpdatePanel { get { return _updatePanel != null; } }

        /// <summary>
        /// Set only when InstantiateTemplate runs with loadContent true, and it is never cleared in
        /// this class.
        /// </summary>
        internal bool WasInstantiated = false;

        #endregion

        #region ViewState Constants and Properties

        private const string EnableDynamicUpdatePanelID = "DUP";
        private const string EnableAjaxID = "EAM";

        #region EnableDynamicUpdatePanel property
        /// <summary>
        /// Determines whether control will dynamically create UpdatePanel if it decided it should. Default is false as it is costly to create or leave on the page.
        /// </summary>
        [LocalizedDescription("LD_AJAXContentPane_P_EnableDynamicUpdatePanel")]
        [NotifyParentProperty(true), 
        DefaultValue(DefaultableBoolean.NotSet),
        LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean EnableDynamicUpdatePanel
        {
            get
            {
                return (DefaultableBoolean)GetValue(EnableDynamicUpdatePanelID, (int)DefaultableBoolean.NotSet);
            }
            set
            {
                // A change marks content modified, so the next InstantiateTemplate rebuilds even
                // when its arguments repeat.
                if (EnableDynamicUpdatePanel != value)
                {
                    _isContentModified = true;
                }
                SetValue(EnableDynamicUpdatePanelID, (int)value);
            }
        }
        #endregion

        #region EnableAjax property

        /// <summary>
        /// Determines whether control will or not create UpdatePanel. Default is True.
        /// </summary>
        /// <remarks>
        /// Setting value to false will result in deleting existing UpdatePanel as well as not 
        /// creating any clientJson.
        /// </remarks>
        [LocalizedDescription("LD_AJAXContentPane_P_EnableAjax")]
        [NotifyParentProperty(true), 
        DefaultValue(DefaultableBoolean.NotSet),
        LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean EnableAjax
        {
            get
            {
                return (DefaultableBoolean)GetValue(EnableAjaxID, (int)DefaultableBoolean.NotSet);
            }
            set
            {
                if (EnableAjax != value)
                {
                    _isContentModified = true;
                }
                // False drops the panel and the trigger flag at once, so a later instantiation
                // cannot reuse them.
                if (value == DefaultableBoolean.False)
                {
                    _updatePanel = null;
                    _shouldRenderAjaxTrigger = false;
                }
                SetValue(EnableAjaxID, (int)value);
            }
        }
        #endregion //EnableAjax property

        #endregion //ViewState Constants and Properties

        #region Internal

        private bool _shouldRenderAjaxTrigger;
        private Object[] _paramsFromLastInstantiate;

        internal void InstantiateTemplate(bool ajax, bool dynamicUP, string triggerID, bool loadContent)
        {
            // This is set before the early return below, so a repeated call still records that
            // content was requested.
            if (loadContent)
                WasInstantiated = true;

            // The first call stores a new array. Later calls compare against it and overwrite it
            // in place.
            Object[] args = _paramsFromLastInstantiate;
            if ( args == null)
            {
                args = _paramsFromLastInstantiate = new Object[] { ajax, dynamicUP, triggerID, loadContent };
            }
            else if (!_isContentModified && (bool)args[0] == ajax && (bool)args[1] == dynamicUP && (string)args[2] == triggerID && (bool)args[3] == loadContent)
            {
                // The arguments match the last call and no property changed, so the existing
                // controls stay.
                return;
            }
            else
            {
                // The arguments changed: forget the panel and trigger so they are rebuilt for the
                // new values.
                _shouldRenderAjaxTrigger = false;
                _updatePanel = null;
                args[0] = ajax;
                args[1] = dynamicUP;
                args[2] = triggerID;
                args[3] = loadContent;
            }

            // Cleared here so the next call with the same arguments takes the early return again.
            _isContentModified = false;

            DefaultableBoolean isAjaxPropertySet = EnableAjax;
            ITemplate template = null;

            // A ContentUrl of length 0 or 1 means inline content. A longer one is rendered as an
            // iframe by ContentPane.RenderContents, so no panel is kept.
            if (ContentUrl.Length < 2)
            {
                if (_updatePanel != null) // if UpdatePanel already in place do not process any further
                    return;
                template = Template;

                // NotSet keeps the caller's value. Example: ajax true with EnableAjax False gives
                // ajax false, which then forces dynamicUP false.
                if (isAjaxPropertySet == DefaultableBoolean.True)
                    ajax = true;
                else if (isAjaxPropertySet == DefaultableBoolean.False)
                    ajax = false;

                if (ajax == false)
                    dynamicUP = false;
                else
                {
                    DefaultableBoolean dynUpdateOn = EnableDynamicUpdatePanel;
                    if (dynUpdateOn == DefaultableBoolean.True)
                        dynamicUP = true;
                    else if (dynUpdateOn == DefaultableBoolean.False)
                        dynamicUP = false;

                }
            }
            else
            {
                _updatePanel = null;
                _shouldRenderAjaxTrigger = false;
                ajax = dynamicUP = false;
            }

            // The template container is cleared and rebuilt only when there is a template to load
            // or a panel to create. The "tmpl" and "up" prefixes on FullAddress give each pane
            // distinct IDs.
            if (template != null || dynamicUP)
            {
                TemplateContainer tc = TemplateContainer;
                Control parentControl = tc;
                if (tc.HasControls())
                    tc.Controls.Clear();
                string fulladdr = FullAddress;
                tc.ID = "tmpl" + fulladdr;

                if (dynamicUP)
                {
                    // The panel goes inside the template container, and the template is then
                    // instantiated into the panel's ContentTemplateContainer instead of the
                    // container itself.
                    _updatePanel = new UpdatePanel();
                    // Changed the update mode value from allways to conditional.
                    _updatePanel.UpdateMode = UpdatePanelUpdateMode.Conditional;
                    _updatePanel.ID = "up" + fulladdr;
                    // add Panel as UpdatePanel; RenderContents will add HiddenField
                    _shouldRenderAjaxTrigger = false;

                    tc.Controls.Add(_updatePanel);
                    parentControl = _updatePanel.ContentTemplateContainer;
                }

                // With loadContent false, the container and panel are built without the template's
                // controls.
                if (loadContent && template != null)
                    template.InstantiateIn(parentControl);

                // Adds the container to this pane only once across rebuilds.
                if (tc.Parent != this)
                    this.Controls.Add(tc);
            }
            else if (HasTemplate && TemplateContainer.HasControls())
            {
                TemplateContainer.Controls.Clear();
            }

            // AJAX is wanted but no panel was made here. The first UpdatePanel among the direct
            // children is reused; these are the template container's children when HasTemplate.
            if (ajax && _updatePanel == null && HasControls())
            {
                ControlCollection cc = Controls;
                if (HasTemplate)
                    cc = TemplateContainer.Controls;

                int cnt = (int)cc.Count;
                for (int i = 0; i < cnt; i++)
                {
                    Control c = cc[i];
                    if (c is UpdatePanel)
                    {
                        _updatePanel = (UpdatePanel)c;
                        break;
                    }
                }
                if (_updatePanel == null)
                {
                    // No panel was found, so this retries with dynamicUP true and the saved ajax
                    // value. The recursive call also handles the trigger, so this call stops.
                    InstantiateTemplate((bool)args[0], true, triggerID, loadContent);
                    return;
                }
            }

            // The flag keeps the hidden span from being added twice to one panel. It is cleared
            // whenever the panel is dropped.
            if (_shouldRenderAjaxTrigger == false && _updatePanel != null && triggerID != null)
            {
                _shouldRenderAjaxTrigger = true;
                // Set the visibility as well so we don't displa the empty space before the
                // AJAX-based trigger. Also a wrapped this element in a span tag instead of 
                // using a non-standard extension attribute.
                StringBuilder sb = new StringBuilder("<span style=\"display:none;visibility:hidden\" id=\"");
                sb.Append(triggerID).Append("\"></span>");
                LiteralControl l = new LiteralControl(sb.ToString());
                _updatePanel.ContentTemplateContainer.Controls.Add(l);
            }
        }

        /// <summary>
        /// Runs from ContentPane's UserControlUrl setter after Template is reset. Nothing happens
        /// before the first instantiation. After it, the old content and panel are discarded, and
        /// content is marked modified so the saved arguments rebuild it.
        /// </summary>
        protected internal override void UserControlChanged()
        {
            Object[] args = _paramsFromLastInstantiate;
            if (args == null)
                return;
            if (HasTemplate && TemplateContainer.HasControls())
            {
                TemplateContainer.Controls.Clear();
            }
            if (_updatePanel != null)
                _updatePanel = null;

            _isContentModified = true;
            InstantiateTemplate((bool)args[0], (bool)args[1], (string)args[2], (bool)args[3]);
        }
        #endregion //Internal
    }
}
