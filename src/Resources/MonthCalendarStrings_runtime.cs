/*
 * Holds a second, separate set of month calendar strings loaded from its own embedded resource
 * base name, with its own lazily built ResourceManager and its own static culture, so setting
 * Culture on MonthCalendarStrings does not affect these lookups.
 */
namespace Infragistics.Web.UI.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class MonthCalendarStrings_runtime {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal MonthCalendarStrings_runtime() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name differs from the other class's by its suffix, so these entries
                    // must live in a separate .resources file with that exact manifest name.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.MonthCalendarStrings_runtime", typeof(MonthCalendarStrings_runtime).Assembly);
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
        
        /// <summary>
        /// Both getters pass resourceCulture, which stays null until Culture is set, so by default
        /// they follow the current UI culture.
        /// </summary>
        internal static string LS_CalendarAutoPostBackFlags_ValidationGroupException {
            get {
                return ResourceManager.GetString("LS_CalendarAutoPostBackFlags_ValidationGroupException", resourceCulture);
            }
        }

        internal static string LS_CalendarCssClasses_CssValueException {
            get {
                return ResourceManager.GetString("LS_CalendarCssClasses_CssValueException", resourceCulture);
            }
        }
    }
}
