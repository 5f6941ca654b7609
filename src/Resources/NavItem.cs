/*
 * Supplies localized text for navigation items and their data bindings as static properties, each
 * reading one key from the embedded resource set named after this class. The manager is created on
 * first use of any property and reused afterwards, and the single static culture set through
 * Culture applies to every lookup here. Lookups are independent of the month calendar string
 * classes, which keep their own manager and culture.
 */
namespace Infragistics.Web.UI.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class NavItem
    {
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// Null by default, meaning each GetString call uses the calling thread's current UI
        /// culture; a non-null value pins every property below to that culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal NavItem() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the embedded resource's manifest name in this
                    // type's assembly; a mismatch is only reported as
                    // MissingManifestResourceException when the first string is requested.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.NavItem", typeof(NavItem).Assembly);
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
                // The new value applies from the next property read on, for all threads, because
                // the field is static.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each key literal equals its property name; a key absent from every culture on the
        /// fallback path makes the property return null.
        /// </summary>
        internal static string LD_NI_P_Enabled {
            get {
                return ResourceManager.GetString("LD_NI_P_Enabled", resourceCulture);
            }
        }

        internal static string LD_NI_P_ImageToolTip {
            get {
                return ResourceManager.GetString("LD_NI_P_ImageToolTip", resourceCulture);
            }
        }

        internal static string LD_NI_P_ImageUrl {
            get {
                return ResourceManager.GetString("LD_NI_P_ImageUrl", resourceCulture);
            }
        }

        internal static string LD_NI_P_Key {
            get {
                return ResourceManager.GetString("LD_NI_P_Key", resourceCulture);
            }
        }
        
        internal static string LD_NI_P_NavigateUrl {
            get {
                return ResourceManager.GetString("LD_NI_P_NavigateUrl", resourceCulture);
            }
        }
        
        internal static string LD_NI_P_Target {
            get {
                return ResourceManager.GetString("LD_NI_P_Target", resourceCulture);
            }
        }
        
        internal static string LD_NI_P_Text {
            get {
                return ResourceManager.GetString("LD_NI_P_Text", resourceCulture);
            }
        }

        internal static string LD_NI_P_ToolTip {
            get {
                return ResourceManager.GetString("LD_NI_P_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// The LD_NIB_ keys are a separate set of entries from the LD_NI_ keys above, though both
        /// are read through the same manager.
        /// </summary>
        internal static string LD_NIB_P_DefaultText {
            get {
                return ResourceManager.GetString("LD_NIB_P_DefaultText", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_NavigateUrlFields {
            get {
                return ResourceManager.GetString("LD_NIB_P_NavigateUrlFields", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_NavigateUrlFormatString {
            get {
                return ResourceManager.GetString("LD_NIB_P_NavigateUrlFormatString", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_TargetField {
            get {
                return ResourceManager.GetString("LD_NIB_P_TargetField", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_TextField {
            get {
                return ResourceManager.GetString("LD_NIB_P_TextField", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_TextFormatString {
            get {
                return ResourceManager.GetString("LD_NIB_P_TextFormatString", resourceCulture);
            }
        }
        
        internal static string LD_NIB_P_ToolTipField {
            get {
                return ResourceManager.GetString("LD_NIB_P_ToolTipField", resourceCulture);
            }
        }

        internal static string LD_NIB_P_ValueField {
            get {
                return ResourceManager.GetString("LD_NIB_P_ValueField", resourceCulture);
            }
        }

        /// <summary>
        /// The key literal must match the resource entry character for character, including its
        /// spelling, or GetString returns null.
        /// </summary>
        internal static string LE_NC_TemplateNotFoundExcaption {
            get {
                return ResourceManager.GetString("LE_NC_TemplateNotFoundExcaption", resourceCulture);
            }
        }

        /// <summary>
        /// The WebBinding_ keys have no LD_ prefix but resolve through the same manager and culture
        /// as every other property in this class.
        /// </summary>
        internal static string WebBinding_DataMember {
            get {
                return ResourceManager.GetString("WebBinding_DataMember", resourceCulture);
            }
        }

        internal static string WebBinding_Depth {
            get {
                return ResourceManager.GetString("WebBinding_Depth", resourceCulture);
            }
        }

        /// <summary>
        /// Last lookup in the class; a new string needs both a resource entry and a getter whose
        /// literal equals that entry's name.
        /// </summary>
        internal static string WebBinding_KeyField {
            get {
                return ResourceManager.GetString("WebBinding_KeyField", resourceCulture);
            }
        }
    }
}
