namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// The parts of the captcha markup that CaptchaRenderer writes, each mapped to the style role
	/// that gives its class name.
	/// </summary>
	internal static class StyleBotStyles
	{
		internal const WebCaptchaRoles CaptchaOuterMostDiv = WebCaptchaRoles.Control;
		internal const WebCaptchaRoles CaptchaImageWrapDiv = WebCaptchaRoles.CaptchaImageArea;
		internal const WebCaptchaRoles CaptchaImage = WebCaptchaRoles.CaptchaImage;
		internal const WebCaptchaRoles TextChallenge = WebCaptchaRoles.CaptchaText;
		internal const WebCaptchaRoles CaptchaInfoLabel = WebCaptchaRoles.CaptchaInfoLabel;
		internal const WebCaptchaRoles CaptchaInputEditor = WebCaptchaRoles.CaptchaInput;
		internal const WebCaptchaRoles CaptchaButtonsWrapDiv = WebCaptchaRoles.RefreshAndAudioButtonsArea;
		internal const WebCaptchaRoles CaptchaSubmitButton = WebCaptchaRoles.SubmitButton;
		internal const WebCaptchaRoles CaptchaError = WebCaptchaRoles.ErrorLabel;
	}
}
