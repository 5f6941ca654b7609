namespace Infragistics.Web.UI.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WebCaptchaStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WebCaptchaStrings() {
        }
        
        /// <summary>
        ///   Gets the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Infragistics.Web.UI.Resources.WebCaptchaStrings", typeof(WebCaptchaStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CaptchaAudioFilename {
            get {
                return ResourceManager.GetString("CaptchaAudioFilename", resourceCulture);
            }
        }
        
        internal static string ImageWidthError {
            get {
                return ResourceManager.GetString("ImageWidthError", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_BackgroundColor {
            get {
                return ResourceManager.GetString("LD_C_LP_BackgroundColor", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaAltText {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaAltText", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaImageSettingsFontName {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaImageSettingsFontName", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaImageSettingsFontSize {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaImageSettingsFontSize", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaImageSettingsFontStyle {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaImageSettingsFontStyle", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaText {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaText", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CaptchaTooltip {
            get {
                return ResourceManager.GetString("LD_C_LP_CaptchaTooltip", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_CharacterSet {
            get {
                return ResourceManager.GetString("LD_C_LP_CharacterSet", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_EnableRandomFonts {
            get {
                return ResourceManager.GetString("LD_C_LP_EnableRandomFonts", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_EnableUniqueChars {
            get {
                return ResourceManager.GetString("LD_C_LP_EnableUniqueChars", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_ErrorMessage {
            get {
                return ResourceManager.GetString("LD_C_LP_ErrorMessage", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_Height {
            get {
                return ResourceManager.GetString("LD_C_LP_Height", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_IsValid {
            get {
                return ResourceManager.GetString("LD_C_LP_IsValid", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_LinesNoise {
            get {
                return ResourceManager.GetString("LD_C_LP_LinesNoise", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_Noise {
            get {
                return ResourceManager.GetString("LD_C_LP_Noise", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_RotationNoise {
            get {
                return ResourceManager.GetString("LD_C_LP_RotationNoise", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_TextColor {
            get {
                return ResourceManager.GetString("LD_C_LP_TextColor", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_TextLength {
            get {
                return ResourceManager.GetString("LD_C_LP_TextLength", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_Warp {
            get {
                return ResourceManager.GetString("LD_C_LP_Warp", resourceCulture);
            }
        }
        
        internal static string LD_C_LP_Width {
            get {
                return ResourceManager.GetString("LD_C_LP_Width", resourceCulture);
            }
        }
        
        internal static string LD_C_P_AudioButton {
            get {
                return ResourceManager.GetString("LD_C_P_AudioButton", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaDictionaryMode {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaDictionaryMode", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaDictionaryPath {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaDictionaryPath", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaEditorID {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaEditorID", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaErrorLabelID {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaErrorLabelID", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaImageRegenerationTimeout {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaImageRegenerationTimeout", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaImageSettings {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaImageSettings", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaImagesPath {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaImagesPath", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaInfoTextLabel {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaInfoTextLabel", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaSoundsPath {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaSoundsPath", resourceCulture);
            }
        }
        
        internal static string LD_C_P_CaptchaValidationGroup {
            get {
                return ResourceManager.GetString("LD_C_P_CaptchaValidationGroup", resourceCulture);
            }
        }
        
        internal static string LD_C_P_EnableCaptchaImageRegeneration {
            get {
                return ResourceManager.GetString("LD_C_P_EnableCaptchaImageRegeneration", resourceCulture);
            }
        }
        
        internal static string LD_C_P_FormSubmissionTimeoutSeconds {
            get {
                return ResourceManager.GetString("LD_C_P_FormSubmissionTimeoutSeconds", resourceCulture);
            }
        }
        
        internal static string LD_C_P_InputValue {
            get {
                return ResourceManager.GetString("LD_C_P_InputValue", resourceCulture);
            }
        }
        
        internal static string LD_C_P_InputValueEditor {
            get {
                return ResourceManager.GetString("LD_C_P_InputValueEditor", resourceCulture);
            }
        }
        
        internal static string LD_C_P_ProtectionMode {
            get {
                return ResourceManager.GetString("LD_C_P_ProtectionMode", resourceCulture);
            }
        }
        
        internal static string LD_C_P_RefreshButton {
            get {
                return ResourceManager.GetString("LD_C_P_RefreshButton", resourceCulture);
            }
        }
        
        internal static string LD_C_P_Value {
            get {
                return ResourceManager.GetString("LD_C_P_Value", resourceCulture);
            }
        }
        
        internal static string LD_C_S_SubmitButtonText {
            get {
                return ResourceManager.GetString("LD_C_S_SubmitButtonText", resourceCulture);
            }
        }
        
        internal static string LD_LE_CannotFindControl {
            get {
                return ResourceManager.GetString("LD_LE_CannotFindControl", resourceCulture);
            }
        }
        
        internal static string LD_LE_ControlNotITextControl {
            get {
                return ResourceManager.GetString("LD_LE_ControlNotITextControl", resourceCulture);
            }
        }
        
        internal static string LD_P_CaptchaImageLabel {
            get {
                return ResourceManager.GetString("LD_P_CaptchaImageLabel", resourceCulture);
            }
        }
        
        internal static string LD_P_CaptchaInfoTextLabel {
            get {
                return ResourceManager.GetString("LD_P_CaptchaInfoTextLabel", resourceCulture);
            }
        }
        
        internal static string LD_P_CaptchaInputLabel {
            get {
                return ResourceManager.GetString("LD_P_CaptchaInputLabel", resourceCulture);
            }
        }
        
        internal static string LD_P_CaptchaSubmitButton {
            get {
                return ResourceManager.GetString("LD_P_CaptchaSubmitButton", resourceCulture);
            }
        }
        
        internal static string LD_P_EnableCaseSensitivity {
            get {
                return ResourceManager.GetString("LD_P_EnableCaseSensitivity", resourceCulture);
            }
        }
        
        internal static string LD_P_PreviousValue {
            get {
                return ResourceManager.GetString("LD_P_PreviousValue", resourceCulture);
            }
        }
        
        internal static string LS_C_AudioButton_Alt {
            get {
                return ResourceManager.GetString("LS_C_AudioButton_Alt", resourceCulture);
            }
        }
        
        internal static string LS_C_DefaultNullText {
            get {
                return ResourceManager.GetString("LS_C_DefaultNullText", resourceCulture);
            }
        }
        
        internal static string LS_C_RefreshButton_Alt {
            get {
                return ResourceManager.GetString("LS_C_RefreshButton_Alt", resourceCulture);
            }
        }
        
        internal static string ProtectionCaptchaError {
            get {
                return ResourceManager.GetString("ProtectionCaptchaError", resourceCulture);
            }
        }
        
        internal static string ProtectionTextBoxError {
            get {
                return ResourceManager.GetString("ProtectionTextBoxError", resourceCulture);
            }
        }
        
        internal static string ProtectionTimeoutError {
            get {
                return ResourceManager.GetString("ProtectionTimeoutError", resourceCulture);
            }
        }
    }
}
