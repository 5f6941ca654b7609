/*
 * Exposes the month calendar's localizable text as static string properties, each of which reads
 * one named entry from a resource set embedded in this assembly. Every getter goes through the
 * lazily built ResourceManager and passes the shared resourceCulture, so the first property read
 * creates the manager and all later reads reuse it. Culture is process-wide: setting it changes
 * the language of every later read from this class, while leaving it null lets each lookup follow
 * the calling thread's current UI culture. No getter keeps its own copy of a string, so each read
 * asks the manager again.
 */
namespace Infragistics.Web.UI.Resources
{
    /// <summary>
    /// DebuggerNonUserCode makes the debugger treat these members as non-user code and step over
    /// them; neither attribute changes what the members return at run time.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class MonthCalendarStrings {
        
        /// <summary>
        /// Stays null until the first read of ResourceManager, then holds the one manager that
        /// every string property in this class queries.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Shared by all getters below; its default is null, and a null culture makes
        /// ResourceManager.GetString use CultureInfo.CurrentUICulture of the calling thread, so the
        /// language can follow each thread without touching this field.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Has nothing to set up because all state lives in the static fields; creating an instance
        /// changes no lookup result.
        /// </summary>
        internal MonthCalendarStrings() {
        }
        
        /// <summary>
        /// Advanced browsability keeps the member out of default IntelliSense lists without
        /// changing how it can be called.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // A plain reference test against null decides whether the manager still has to be
                // built; this class never resets the field once it is assigned, so later calls go
                // straight to the return.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the manifest name of the embedded .resources file
                    // in the assembly that holds this type; the constructor itself loads nothing,
                    // so a wrong name only surfaces as MissingManifestResourceException on the
                    // first GetString call.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.MonthCalendarStrings", typeof(MonthCalendarStrings).Assembly);
                    // The local is built fully before it is stored, so the field holds either null
                    // or a finished manager.
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Overrides the culture for every string property of this class at once; it does not reach
        /// MonthCalendarStrings_runtime, which keeps its own static culture field.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Assigning null restores the default of following the current UI culture; any
                // other value is passed unchanged to every later GetString call, e.g. setting
                // fr-CA makes the next lookup try fr-CA, then fr, then the neutral resources.
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each getter uses a key literal identical to its property name; renaming the property
        /// alone leaves the lookup untouched, but editing the literal without renaming the matching
        /// resource entry makes GetString find nothing and return null.
        /// </summary>
        internal static string LD_CalendarAutoPostBackFlags_SelectionChanged {
            get {
                return ResourceManager.GetString("LD_CalendarAutoPostBackFlags_SelectionChanged", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every getter here, this takes no arguments and depends only on its key and
        /// resourceCulture, so two reads under the same culture return the same text.
        /// </summary>
        internal static string LD_CalendarAutoPostBackFlags_VisibleMonthChanged {
            get {
                return ResourceManager.GetString("LD_CalendarAutoPostBackFlags_VisibleMonthChanged", resourceCulture);
            }
        }

        /// <summary>
        /// Keys sharing the LD_CalendarClientEvents_ prefix are grouped only by naming; the manager
        /// looks each one up independently, so a missing entry affects just its own property.
        /// </summary>
        internal static string LD_CalendarClientEvents_Blur {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_Blur", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_Focus {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_Focus", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_KeyDown {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_KeyDown", resourceCulture);
            }
        }
        
        /// <summary>
        /// Worked lookup: with Culture left null and the thread's UI culture set to de-AT,
        /// GetString checks the de-AT satellite, then de, then the neutral resources in this
        /// assembly, and returns the first match for this key.
        /// </summary>
        internal static string LD_CalendarClientEvents_ListAnimationStopped {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_ListAnimationStopped", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_ListClosed {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_ListClosed", resourceCulture);
            }
        }

        internal static string LD_CalendarClientEvents_ListClosing {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_ListClosing", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_ListOpened {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_ListOpened", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_ListOpening {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_ListOpening", resourceCulture);
            }
        }
        
        /// <summary>
        /// If no resource set can be found even for the neutral culture, GetString throws
        /// MissingManifestResourceException rather than returning null; a key that is merely absent
        /// from an existing set yields null.
        /// </summary>
        internal static string LD_CalendarClientEvents_MouseDown {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_MouseDown", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_MouseOut {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_MouseOut", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_MouseOver {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_MouseOver", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_RenderDay {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_RenderDay", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned string is whatever the resource entry holds; no trimming, formatting or
        /// validation happens between GetString and the caller.
        /// </summary>
        internal static string LD_CalendarClientEvents_SelectionChanged {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_SelectionChanged", resourceCulture);
            }
        }

        internal static string LD_CalendarClientEvents_SelectionChanging {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_SelectionChanging", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_VisibleMonthChanged {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_VisibleMonthChanged", resourceCulture);
            }
        }
        
        internal static string LD_CalendarClientEvents_VisibleMonthChanging {
            get {
                return ResourceManager.GetString("LD_CalendarClientEvents_VisibleMonthChanging", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CssClasses keys start here; they are fetched with the same manager and culture as
        /// the event keys above, and no group has its own lookup settings.
        /// </summary>
        internal static string LD_CalendarCssClasses_DayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_DayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_DayOfTheWeekCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_DayOfTheWeekCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_DisabledDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_DisabledDayCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// A translation added for a new culture only appears once that culture is the one the
        /// lookup starts from, either through Culture or the thread's UI culture.
        /// </summary>
        internal static string LD_CalendarCssClasses_DropDownListCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_DropDownListCssClass", resourceCulture);
            }
        }

        internal static string LD_CalendarCssClasses_FocusDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_FocusDayCssClass", resourceCulture);
            }
        }

        internal static string LD_CalendarCssClasses_FooterCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_FooterCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_HeaderCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HeaderCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// Because strings are not cached in this class, changing Culture between two reads of this
        /// property can return text in two different languages.
        /// </summary>
        internal static string LD_CalendarCssClasses_HoverDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HoverDayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_HoverFooterCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HoverFooterCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_HoverListItemCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HoverListItemCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_HoverMonthYearCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HoverMonthYearCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_HoverNextPrevButtonCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_HoverNextPrevButtonCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// Setting Culture to the invariant culture makes this lookup go straight to the neutral
        /// resources, skipping every satellite.
        /// </summary>
        internal static string LD_CalendarCssClasses_ListItemCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_ListItemCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_MonthYearCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_MonthYearCssClass", resourceCulture);
            }
        }

        internal static string LD_CalendarCssClasses_NextPrevButtonCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_NextPrevButtonCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// The text is requested from the manager on each call; the manager keeps loaded resource
        /// sets internally, so repeated reads do not reload the satellite resources.
        /// </summary>
        internal static string LD_CalendarCssClasses_OtherMonthDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_OtherMonthDayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_PressedFooterCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_PressedFooterCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_PressedMonthYearCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_PressedMonthYearCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_PressedNextPrevButtonCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_PressedNextPrevButtonCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_SelectedDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_SelectedDayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_SelectedListItemCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_SelectedListItemCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// Neighbouring keys differ only in the segment after the last underscore, so a typo in
        /// that segment silently matches no entry and the property returns null.
        /// </summary>
        internal static string LD_CalendarCssClasses_TodayDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_TodayDayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_WeekendDayCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_WeekendDayCssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCssClasses_WeekNumberCssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCssClasses_WeekNumberCssClass", resourceCulture);
            }
        }
        
        /// <summary>
        /// The CustomDay keys begin here; like the others they resolve through the shared manager
        /// and culture, with no per-group manager.
        /// </summary>
        internal static string LD_CalendarCustomDay_CssClass {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_CssClass", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCustomDay_Day {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_Day", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCustomDay_DayOfWeek {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_DayOfWeek", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCustomDay_Disabled {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        /// Month, Day and Year are separate keys under CustomDay; nothing here combines them, and
        /// each getter returns its own entry.
        /// </summary>
        internal static string LD_CalendarCustomDay_Month {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_Month", resourceCulture);
            }
        }
        
        internal static string LD_CalendarCustomDay_Text {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_Text", resourceCulture);
            }
        }

        internal static string LD_CalendarCustomDay_Year {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDay_Year", resourceCulture);
            }
        }

        /// <summary>
        /// The plural CustomDays key is a separate entry from the singular CustomDay keys above;
        /// the two groups share nothing beyond the common manager.
        /// </summary>
        internal static string LD_CalendarCustomDays_Item {
            get {
                return ResourceManager.GetString("LD_CalendarCustomDays_Item", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _P_ segment is part of the key literal, so it must stay in both the property's
        /// string and the resource entry for the lookup to match.
        /// </summary>
        internal static string LD_CalendarHotKeys_P_NextRange {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_NextRange", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_OpenListOfMonths {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_OpenListOfMonths", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_OpenListOfYearGroups {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_OpenListOfYearGroups", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_OpenListOfYears {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_OpenListOfYears", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_OpenNextList {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_OpenNextList", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_OpenPreviousList {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_OpenPreviousList", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_PreviousRange {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_PreviousRange", resourceCulture);
            }
        }
        
        internal static string LD_CalendarHotKeys_P_SelectToday {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_SelectToday", resourceCulture);
            }
        }
        
        /// <summary>
        /// SelectToday and ShowToday are distinct keys; swapping their literals would swap the
        /// texts without raising any error.
        /// </summary>
        internal static string LD_CalendarHotKeys_P_ShowToday {
            get {
                return ResourceManager.GetString("LD_CalendarHotKeys_P_ShowToday", resourceCulture);
            }
        }

        /// <summary>
        /// DayOfWeek1 and DayOfWeek2 are two distinct keys that differ only by the final digit;
        /// each is fetched on its own.
        /// </summary>
        internal static string LD_CalendarWeekendDays_DayOfWeek1 {
            get {
                return ResourceManager.GetString("LD_CalendarWeekendDays_DayOfWeek1", resourceCulture);
            }
        }
        
        internal static string LD_CalendarWeekendDays_DayOfWeek2 {
            get {
                return ResourceManager.GetString("LD_CalendarWeekendDays_DayOfWeek2", resourceCulture);
            }
        }
        
        /// <summary>
        /// From here the keys carry the LD_WebMonthCalendar_ prefix, with _E_ and _P_ segments that
        /// are part of each literal and must match the resource entries exactly.
        /// </summary>
        internal static string LD_WebMonthCalendar_E_SelectedDateChanged {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_E_SelectedDateChanged", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_E_VisibleMonthChanged {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_E_VisibleMonthChanged", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_AllowNull {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_AllowNull", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_AutoPostBackFlags {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_AutoPostBackFlags", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_CellSpacing {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_CellSpacing", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_ChangeMonthToDateClicked {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ChangeMonthToDateClicked", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_CssClasses {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_CssClasses", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a resource string like any other; reading it does not change the static Culture
        /// property used for lookups.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_Culture {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_Culture", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_CustomDays {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_CustomDays", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_DayNameFormat {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_DayNameFormat", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_DropDownMonthColumns {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_DropDownMonthColumns", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_DropDownYearColumns {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_DropDownYearColumns", resourceCulture);
            }
        }
        
        /// <summary>
        /// The drop-down keys for months and years are independent entries; Rows and Columns appear
        /// only in key names, and no numbers are read from them here.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_DropDownYearRows {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_DropDownYearRows", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_EnableMonthDropDown {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_EnableMonthDropDown", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_EnableWeekNumbers {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_EnableWeekNumbers", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_EnableWeekSelection {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_EnableWeekSelection", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_EnableYearDropDown {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_EnableYearDropDown", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_EnableYearGroupDropDown {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_EnableYearGroupDropDown", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_FirstDayOfWeek {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_FirstDayOfWeek", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_Focusable {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_Focusable", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_FooterContent {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_FooterContent", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _Default suffix makes this a separate key from LD_WebMonthCalendar_P_FooterContent
        /// above, so the two texts are stored and looked up independently.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_FooterContent_Default {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_FooterContent_Default", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_HideOtherMonthDays {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_HideOtherMonthDays", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_HotKeys {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_HotKeys", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_ListAnimation {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ListAnimation", resourceCulture);
            }
        }
        
        /// <summary>
        /// MaxDate and MinDate are fetched as text only; nothing in this class parses them into
        /// dates.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_MaxDate {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_MaxDate", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_MinDate {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_MinDate", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_NextMonthButton {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_NextMonthButton", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_NextPrevFormat {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_NextPrevFormat", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_PreviousMonthButton {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_PreviousMonthButton", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_ReadOnly {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ReadOnly", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_SelectedDate {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_SelectedDate", resourceCulture);
            }
        }
       
        internal static string LD_WebMonthCalendar_P_SelectionType {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_SelectionType", resourceCulture);
            }
        }
        
        /// <summary>
        /// ShowFooter and ShowHeader resolve like the rest: key literal plus resourceCulture, with
        /// the shared manager created on demand if no earlier read built it.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_ShowFooter {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ShowFooter", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_ShowHeader {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ShowHeader", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_ShowNextPrevMonth {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_ShowNextPrevMonth", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_TitleFormat {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_TitleFormat", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_VisibleDayNames {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_VisibleDayNames", resourceCulture);
            }
        }
        
        /// <summary>
        /// When the starting culture's satellite lacks this key, the lookup falls back to the
        /// neutral entry, so the property returns text whenever the neutral resources define it.
        /// </summary>
        internal static string LD_WebMonthCalendar_P_VisibleMonth {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_VisibleMonth", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_WeekendDays {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_WeekendDays", resourceCulture);
            }
        }
        
        internal static string LD_WebMonthCalendar_P_WeekNumberLabel {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_WeekNumberLabel", resourceCulture);
            }
        }

        internal static string LD_WebMonthCalendar_P_WeekRule {
            get {
                return ResourceManager.GetString("LD_WebMonthCalendar_P_WeekRule", resourceCulture);
            }
        }

        /// <summary>
        /// The LS_ keys that follow are held in the same resource set as the LD_ keys; only the key
        /// literal differs, so the lookup path is identical.
        /// </summary>
        internal static string LS_CalendarCustomDay_AllDays {
            get {
                return ResourceManager.GetString("LS_CalendarCustomDay_AllDays", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding a string to this class means adding both a resource entry and a getter whose
        /// literal matches that entry's name exactly.
        /// </summary>
        internal static string LS_WebMonthCalendar_NextMonth_AltText {
            get {
                return ResourceManager.GetString("LS_WebMonthCalendar_NextMonth_AltText", resourceCulture);
            }
        }
        
        /// <summary>
        /// As with every getter here, a null result means the key was not found in any culture on
        /// the fallback path for resourceCulture.
        /// </summary>
        internal static string LS_WebMonthCalendar_PrevMonth_AltText {
            get {
                return ResourceManager.GetString("LS_WebMonthCalendar_PrevMonth_AltText", resourceCulture);
            }
        }
    }
}
