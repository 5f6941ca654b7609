namespace Infragistics.Web.UI.Resources {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DropDownStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DropDownStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.DropDownStrings", typeof(DropDownStrings).Assembly);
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
        
        internal static string LD_E_ItemAdded {
            get {
                return ResourceManager.GetString("LD_E_ItemAdded", resourceCulture);
            }
        }
        
        internal static string LD_E_ItemBound {
            get {
                return ResourceManager.GetString("LD_E_ItemBound", resourceCulture);
            }
        }
        
        internal static string LD_E_ItemInserted {
            get {
                return ResourceManager.GetString("LD_E_ItemInserted", resourceCulture);
            }
        }
        
        internal static string LD_E_ItemRemoved {
            get {
                return ResourceManager.GetString("LD_E_ItemRemoved", resourceCulture);
            }
        }
        
        internal static string LD_E_ItemsRequested {
            get {
                return ResourceManager.GetString("LD_E_ItemsRequested", resourceCulture);
            }
        }
        
        internal static string LD_E_SelectionChanged {
            get {
                return ResourceManager.GetString("LD_E_SelectionChanged", resourceCulture);
            }
        }
        
        internal static string LD_E_ValueChanged {
            get {
                return ResourceManager.GetString("LD_E_ValueChanged", resourceCulture);
            }
        }

        internal static string LD_P_AutoFilterQueryType {
            get {
                return ResourceManager.GetString("LD_P_AutoFilterQueryType", resourceCulture);
            }
        }
        
        internal static string LD_P_AutoFilterResultSize {
            get {
                return ResourceManager.GetString("LD_P_AutoFilterResultSize", resourceCulture);
            }
        }
        
        internal static string LD_P_AutoFilterSortOrder {
            get {
                return ResourceManager.GetString("LD_P_AutoFilterSortOrder", resourceCulture);
            }
        }
        
        internal static string LD_P_AutoFilterTimeoutMs {
            get {
                return ResourceManager.GetString("LD_P_AutoFilterTimeoutMs", resourceCulture);
            }
        }
        
        internal static string LD_P_AutoPostBack {
            get {
                return ResourceManager.GetString("LD_P_AutoPostBack", resourceCulture);
            }
        }
        
        internal static string LD_P_AutoPostBackFlags {
            get {
                return ResourceManager.GetString("LD_P_AutoPostBackFlags", resourceCulture);
            }
        }
        
        internal static string LD_P_ClientEvents {
            get {
                return ResourceManager.GetString("LD_P_ClientEvents", resourceCulture);
            }
        }
        
        internal static string LD_P_CloseDropDownOnSelect {
            get {
                return ResourceManager.GetString("LD_P_CloseDropDownOnSelect", resourceCulture);
            }
        }
        
        internal static string LD_P_CurrentPage {
            get {
                return ResourceManager.GetString("LD_P_CurrentPage", resourceCulture);
            }
        }
        
        internal static string LD_P_CurrentValue {
            get {
                return ResourceManager.GetString("LD_P_CurrentValue", resourceCulture);
            }
        }
        
        internal static string LD_P_DisplayMode {
            get {
                return ResourceManager.GetString("LD_P_DisplayMode", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownAnimationsDuration {
            get {
                return ResourceManager.GetString("LD_P_DropDownAnimationsDuration", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownAnimationType {
            get {
                return ResourceManager.GetString("LD_P_DropDownAnimationType", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownButton {
            get {
                return ResourceManager.GetString("LD_P_DropDownButton", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownContainerHeight {
            get {
                return ResourceManager.GetString("LD_P_DropDownContainerHeight", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownContainerWidth {
            get {
                return ResourceManager.GetString("LD_P_DropDownContainerWidth", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownItemBinding {
            get {
                return ResourceManager.GetString("LD_P_DropDownItemBinding", resourceCulture);
            }
        }
        
        internal static string LD_P_DropDownOrientation {
            get {
                return ResourceManager.GetString("LD_P_DropDownOrientation", resourceCulture);
            }
        }
        
        internal static string LD_P_EditorID {
            get {
                return ResourceManager.GetString("LD_P_EditorID", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableAutoCompleteFirstMatch {
            get {
                return ResourceManager.GetString("LD_P_EnableAutoCompleteFirstMatch", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableAutoFiltering {
            get {
                return ResourceManager.GetString("LD_P_EnableAutoFiltering", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableCachingOnClient {
            get {
                return ResourceManager.GetString("LD_P_EnableCachingOnClient", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableCaseSensitivity {
            get {
                return ResourceManager.GetString("LD_P_EnableCaseSensitivity", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableClientFilteringOnly {
            get {
                return ResourceManager.GetString("LD_P_EnableClientFilteringOnly", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableClosingDropDownOnBlur {
            get {
                return ResourceManager.GetString("LD_P_EnableClosingDropDownOnBlur", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableCustomValueSelection {
            get {
                return ResourceManager.GetString("LD_P_EnableCustomValueSelection", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableLoadOnDemand {
            get {
                return ResourceManager.GetString("LD_P_EnableLoadOnDemand", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableMultipleSelection {
            get {
                return ResourceManager.GetString("LD_P_EnableMultipleSelection", resourceCulture);
            }
        }
        
        internal static string LD_P_EnablePaging {
            get {
                return ResourceManager.GetString("LD_P_EnablePaging", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableRightToLeftSupport {
            get {
                return ResourceManager.GetString("LD_P_EnableRightToLeftSupport", resourceCulture);
            }
        }
        
        internal static string LD_P_FooterTemplate {
            get {
                return ResourceManager.GetString("LD_P_FooterTemplate", resourceCulture);
            }
        }
        
        internal static string LD_P_HeaderTemplate {
            get {
                return ResourceManager.GetString("LD_P_HeaderTemplate", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemActivated {
            get {
                return ResourceManager.GetString("LD_P_ItemActivated", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemDisabled {
            get {
                return ResourceManager.GetString("LD_P_ItemDisabled", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemFullAddress {
            get {
                return ResourceManager.GetString("LD_P_ItemFullAddress", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemIndex {
            get {
                return ResourceManager.GetString("LD_P_ItemIndex", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemIsCustom {
            get {
                return ResourceManager.GetString("LD_P_ItemIsCustom", resourceCulture);
            }
        }
        
        internal static string LD_P_Items {
            get {
                return ResourceManager.GetString("LD_P_Items", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemSelected {
            get {
                return ResourceManager.GetString("LD_P_ItemSelected", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemText {
            get {
                return ResourceManager.GetString("LD_P_ItemText", resourceCulture);
            }
        }
        
        internal static string LD_P_ItemValue {
            get {
                return ResourceManager.GetString("LD_P_ItemValue", resourceCulture);
            }
        }
        
        internal static string LD_P_MultipleSelectionType {
            get {
                return ResourceManager.GetString("LD_P_MultipleSelectionType", resourceCulture);
            }
        }
        
        internal static string LD_P_MultiSelectValueDelimiter {
            get {
                return ResourceManager.GetString("LD_P_MultiSelectValueDelimiter", resourceCulture);
            }
        }
        
        internal static string LD_P_OffsetX {
            get {
                return ResourceManager.GetString("LD_P_OffsetX", resourceCulture);
            }
        }
        
        internal static string LD_P_OffsetY {
            get {
                return ResourceManager.GetString("LD_P_OffsetY", resourceCulture);
            }
        }
        
        internal static string LD_P_PageSize {
            get {
                return ResourceManager.GetString("LD_P_PageSize", resourceCulture);
            }
        }
        
        internal static string LD_P_PersistCustomValues {
            get {
                return ResourceManager.GetString("LD_P_PersistCustomValues", resourceCulture);
            }
        }
        
        internal static string LD_P_SelectedItem {
            get {
                return ResourceManager.GetString("LD_P_SelectedItem", resourceCulture);
            }
        }
        
        internal static string LD_P_SelectedItemIndex {
            get {
                return ResourceManager.GetString("LD_P_SelectedItemIndex", resourceCulture);
            }
        }
        
        internal static string LD_P_ShowDropDownButton {
            get {
                return ResourceManager.GetString("LD_P_ShowDropDownButton", resourceCulture);
            }
        }
        
        internal static string LD_P_TextField {
            get {
                return ResourceManager.GetString("LD_P_TextField", resourceCulture);
            }
        }
        
        internal static string LD_P_ValueDisplayType {
            get {
                return ResourceManager.GetString("LD_P_ValueDisplayType", resourceCulture);
            }
        }
        
        internal static string LD_P_ValueField {
            get {
                return ResourceManager.GetString("LD_P_ValueField", resourceCulture);
            }
        }
        
        internal static string LD_P_ValueListMaxHeight {
            get {
                return ResourceManager.GetString("LD_P_ValueListMaxHeight", resourceCulture);
            }
        }
    }
}
