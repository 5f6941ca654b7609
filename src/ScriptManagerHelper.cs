/*
 * Builds and shares one process-wide list of script resource names, filled on first access with
 * the core scripts followed by each control's scripts in a fixed order. It also reports whether a
 * control is being rendered at design time.
 */
#region Using directives

using System.Collections.Generic;
using System.Web;
using System.Web.UI;

#endregion

namespace Infragistics.Web.UI
{
    internal static class ScriptManagerHelper
    {
        /// <summary>
        /// Created and filled lazily inside ReferencesList; the Register methods add to it and need
        /// it to already exist.
        /// </summary>
        private static List<string> referencesList;
        /// <summary>
        /// Separate lock object guarding creation and filling of the shared list.
        /// </summary>
        private static readonly object referencesListLock = new object();

        /// <summary>
        /// Returns true when there is no current HttpContext, otherwise the control site's
        /// DesignMode flag, and false when the control has no site.
        /// </summary>
        internal static bool IsInDesignMode(Control c)
        {
            // Some Controls are rendered even outside an HttpContext
            if (System.Web.HttpContext.Current == null)
            {
                // With no HttpContext the method returns true without looking at the control's
                // site.
                return true;
            }

            // A control without a site is treated as running, not designing.
            return c.Site != null && c.Site.DesignMode;
        }

        #region Properties

        internal static List<string> ReferencesList
        {
            get
            {
                // Holding the lock while filling means concurrent first callers cannot both add
                // the same names and leave duplicates.
                lock (referencesListLock)
                {
                // The list is created once and the same instance is returned on every call.
                if (referencesList == null)
                    referencesList = new List<string>();

                // Filling is keyed on an empty list rather than a null one, so if a caller clears
                // the returned list, the next access fills it again.
                if (referencesList.Count == 0)
                {
                    //NOTE: This line registers core files necessary for all igControl:
                    RegisterCoreScripts();

                    // Control scripts are appended after the core scripts, in this call order;
                    // moving a call changes where its names appear in the list.
                    RegisterWebDataGridScripts();
                    RegisterWebDataTreeScripts();
                    RegisterWebDataMenuScripts();
                    RegisterWebProgressBarScripts();
                    RegisterWebMonthCalendarScripts();
                    RegisterWebSliderBarScripts();
                    RegisterTextEditorScripts();
                    RegisterWebHierarchicalDataGridScripts();
                    RegisterWebDialogWindowScripts();
                    RegisterWebSplitterScripts();
                    RegisterWebTabScripts();
                    RegisterDropDownScripts();
                    RegisterImageViewerScripts();
                    RegisterExplorerBarScripts();
                    RegisterRatingScripts();
                    RegisterCaptchaScripts();
                }
                // Callers receive the shared list itself, not a copy, so changes they make are
                // seen by every later caller.
                return referencesList;
                }
            }
        }
        #endregion //Properties

        #region RegisterScript methods

        /// <summary>
        /// Must run first so the core names lead the list; it assumes referencesList is already
        /// created.
        /// </summary>
        private static void RegisterCoreScripts()
        {
            // Names are dot-separated resource paths ending in the script file name.
            referencesList.Add("Infragistics.Web.UI.Scripts.0_igControlMain.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.2_igCollections.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.3_igUIBehaviors.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.4_igEnums.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.5_igObjects.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.7_igClientStateManager.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.8_igCallback.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.9_igPropertyManagers.js");
            // The shared animation, drag-drop, drop-down, layout pane and resize scripts come
            // after the numbered core scripts in list order.
            referencesList.Add("Infragistics.Web.UI.SharedScripts.igAnimation.js");
            referencesList.Add("Infragistics.Web.UI.SharedScripts.igDragDrop.js");
            referencesList.Add("Infragistics.Web.UI.SharedScripts.igDropDown.js");
            referencesList.Add("Infragistics.Web.UI.SharedScripts.igLayoutPane.js");
            referencesList.Add("Infragistics.Web.UI.SharedScripts.igResizeBehavior.js");
            // The files numbered 1 and 6 are added last, so list order does not follow the numeric
            // prefixes.
            referencesList.Add("Infragistics.Web.UI.Scripts.1_igControlMainClientBinding.js");
            referencesList.Add("Infragistics.Web.UI.Scripts.6_igObjectsClientBinding.js");
        }

        /// <summary>
        /// Adds 22 grid names, the largest group, beginning with the base and editor provider
        /// scripts before the main grid file.
        /// </summary>
        private static void RegisterWebDataGridScripts()
        {
            // Base script added before the scripts for the grid's individual features.
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridBase.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridEditorProviders.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGrid.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridActivation.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridEditBase.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridEditing.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridDeleting.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridCellEditing.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridRowAdding.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridRowEditingTemplate.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridColumnFixing.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridColumnMoving.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridColumnResizing.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridFiltering.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridPaging.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridRowSelectors.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridSelection.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridSorting.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridVirtualScrolling.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridSummaryRow.js");
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridClientBinding.js");
            // The clipboard script is the last grid name added.
            referencesList.Add("Infragistics.Web.UI.GridControls.WebDataGrid.js.igWebDataGridClipboard.js");
            
        }

        /// <summary>
        /// Adds two names: the tree script, then its node script.
        /// </summary>
        private static void RegisterWebDataTreeScripts()
        {
            referencesList.Add("Infragistics.Web.UI.NavigationControls.WebDataTree.js.igWebDataTree.js");
            referencesList.Add("Infragistics.Web.UI.NavigationControls.WebDataTree.js.igWebDataTreeNode.js");
        }

        /// <summary>
        /// Adds the menu script followed by its item script.
        /// </summary>
        private static void RegisterWebDataMenuScripts()
        {
            referencesList.Add("Infragistics.Web.UI.NavigationControls.WebDataMenu.js.igWebDataMenu.js");
            referencesList.Add("Infragistics.Web.UI.NavigationControls.WebDataMenu.js.igDataMenuItem.js");
        }

        /// <summary>
        /// Adds a single name, as do most of the following control methods.
        /// </summary>
        private static void RegisterWebProgressBarScripts()
        {
            referencesList.Add("Infragistics.Web.UI.DisplayControls.WebProgressBar.js.igProgressBar.js");
        }

        private static void RegisterWebMonthCalendarScripts()
        {
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebMonthCalendar.js.igCalendar.js");
        }

        private static void RegisterWebSliderBarScripts()
        {
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebSlider.js.igSlider.js");
        }

        private static void RegisterTextEditorScripts()
        {
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebTextEditor.js.igTextEditor.js");
        }
        /// <summary>
        /// Added after the text editor scripts, so it follows all WebDataGrid names in the list.
        /// </summary>
        private static void RegisterWebHierarchicalDataGridScripts()
        {
            referencesList.Add("Infragistics.Web.UI.GridControls.WebHierarchicalDataGrid.js.igWebHierarchicalDataGrid.js");
        }
        
        /// <summary>
        /// One dialog window script, added ahead of the splitter and tab layout scripts.
        /// </summary>
        private static void RegisterWebDialogWindowScripts()
        {
            referencesList.Add("Infragistics.Web.UI.LayoutControls.WebDialogWindow.js.igDialogWindow.js");
        }

        private static void RegisterWebSplitterScripts()
        {
            referencesList.Add("Infragistics.Web.UI.LayoutControls.WebSplitter.js.igSplitter.js");
        }
        /// <summary>
        /// One name for the tab control.
        /// </summary>
        private static void RegisterWebTabScripts()
        {
            referencesList.Add("Infragistics.Web.UI.LayoutControls.WebTab.js.igTab.js");
        }

        /// <summary>
        /// Drop-down control script, separate from the shared igDropDown script added with the core
        /// scripts.
        /// </summary>
        private static void RegisterDropDownScripts()
        {
            referencesList.Add("Infragistics.Web.UI.ListControls.WebDropDown.js.igWebDropDown.js");
        }

        private static void RegisterImageViewerScripts()
        {
            referencesList.Add("Infragistics.Web.UI.ListControls.WebImageViewer.js.igImageViewer.js");
        }

        /// <summary>
        /// Explorer bar script, added after the image viewer.
        /// </summary>
        private static void RegisterExplorerBarScripts()
        {
            referencesList.Add("Infragistics.Web.UI.NavigationControls.WebExplorerBar.js.igExplorerBar.js");
        }
        /// <summary>
        /// Adds two names: the base rating script, then the extended one.
        /// </summary>
        private static void RegisterRatingScripts()
        {
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebRating.js.igWebRating.js");
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebRating.js.igWebRatingEx.js");
        }

        /// <summary>
        /// The captcha script is the last name in the filled list.
        /// </summary>
        private static void RegisterCaptchaScripts()
        {
            referencesList.Add("Infragistics.Web.UI.EditorControls.WebCaptcha.js.igCaptcha.js");
        }

        #endregion //RegisterScript Methods
    }
}
