namespace Infragistics.Web.UI.Resources {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DialogWindowStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DialogWindowStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.DialogWindowStrings", typeof(DialogWindowStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string LD_DialogWindowAutoPostBackFlags_P_ClosedStateChange {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_ClosedStateChange", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_MaximizedStateChange {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_MaximizedStateChange", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_MinimizedStateChange {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_MinimizedStateChange", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_Moved {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_Moved", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_PinnedStateChange {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_PinnedStateChange", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_Resized {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_Resized", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowAutoPostBackFlags_P_WindowStateChange {
            get {
                return ResourceManager.GetString("LD_DialogWindowAutoPostBackFlags_P_WindowStateChange", resourceCulture);
            }
        }

        internal static string LD_DialogWindowClientEvents_P_ClosedStateChanged {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_ClosedStateChanged", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_ClosedStateChanging {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_ClosedStateChanging", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_HeaderMouseDown {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_HeaderMouseDown", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_HeaderMouseOut {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_HeaderMouseOut", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_HeaderMouseOver {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_HeaderMouseOver", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_HeaderMouseUp {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_HeaderMouseUp", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_Loaded {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_Loaded", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_MaximizedStateChanged {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_MaximizedStateChanged", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_MaximizedStateChanging {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_MaximizedStateChanging", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_MinimizedStateChanged {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_MinimizedStateChanged", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_MinimizedStateChanging {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_MinimizedStateChanging", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_Moved {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_Moved", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_Moving {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_Moving", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_PinnedStateChanged {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_PinnedStateChanged", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_PinnedStateChanging {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_PinnedStateChanging", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_Resized {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_Resized", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_ResizerMouseOut {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_ResizerMouseOut", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_ResizerMouseOver {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_ResizerMouseOver", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_Resizing {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_Resizing", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_WindowStateChanged {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_WindowStateChanged", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowClientEvents_P_WindowStateChanging {
            get {
                return ResourceManager.GetString("LD_DialogWindowClientEvents_P_WindowStateChanging", resourceCulture);
            }
        }

        internal static string LD_DialogWindowHeader_P_MinimizedWidth {
            get {
                return ResourceManager.GetString("LD_DialogWindowHeader_P_MinimizedWidth", resourceCulture);
            }
        }

        internal static string LD_DialogWindowRoundedCorners_P_BodyContentAreaCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyContentAreaCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyCornerBottomLeftCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyCornerBottomLeftCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyCornerBottomRightCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyCornerBottomRightCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyCornerTopLeftCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyCornerTopLeftCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyCornerTopRightCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyCornerTopRightCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyEdgeBottomCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyEdgeBottomCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyEdgeLeftCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyEdgeLeftCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyEdgeRightCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyEdgeRightCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_BodyEdgeTopCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_BodyEdgeTopCssClass", resourceCulture);
            }
        }

        internal static string LD_DialogWindowRoundedCorners_P_HeaderContentCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_HeaderContentCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_HeaderCornerLeftCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_HeaderCornerLeftCssClass", resourceCulture);
            }
        }
        
        internal static string LD_DialogWindowRoundedCorners_P_HeaderCornerRightCssClass {
            get {
                return ResourceManager.GetString("LD_DialogWindowRoundedCorners_P_HeaderCornerRightCssClass", resourceCulture);
            }
        }

        internal static string LD_WebDialogWindow_E_Moved {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_E_Moved", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_E_PinnedChanged {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_E_PinnedChanged", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_E_Resized {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_E_Resized", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_E_StateChanged {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_E_StateChanged", resourceCulture);
            }
        }

        internal static string LD_WebDialogWindow_P_AutoPostBackFlags {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_AutoPostBackFlags", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_ContentPane {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_ContentPane", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_DesignTimeMinimize {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_DesignTimeMinimize", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Header {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Header", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_InitialLocation {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_InitialLocation", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Left {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Left", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_MaintainLocationOnScroll {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_MaintainLocationOnScroll", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Modal {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Modal", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_ModalBackgroundCssClass {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_ModalBackgroundCssClass", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_ModalTabIndices {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_ModalTabIndices", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Movable {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Movable", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Pinned {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Pinned", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Resizer {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Resizer", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_RoundedCorners {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_RoundedCorners", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_Top {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_Top", resourceCulture);
            }
        }

        internal static string LD_WebDialogWindow_P_UseBodyAsParent {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_UseBodyAsParent", resourceCulture);
            }
        }
        
        internal static string LD_WebDialogWindow_P_WindowState {
            get {
                return ResourceManager.GetString("LD_WebDialogWindow_P_WindowState", resourceCulture);
            }
        }

        internal static string LS_DW_Close_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Close_AltText", resourceCulture);
            }
        }
        
        internal static string LS_DW_Maximize_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Maximize_AltText", resourceCulture);
            }
        }
        
        internal static string LS_DW_Minimize_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Minimize_AltText", resourceCulture);
            }
        }
        
        internal static string LS_DW_Pin_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Pin_AltText", resourceCulture);
            }
        }
        
        internal static string LS_DW_Restore_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Restore_AltText", resourceCulture);
            }
        }
        
        internal static string LS_DW_Unpin_AltText {
            get {
                return ResourceManager.GetString("LS_DW_Unpin_AltText", resourceCulture);
            }
        }
    }
}
