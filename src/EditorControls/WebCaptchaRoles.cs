/*
 * Enumerates captcha styling roles: control, image, input, button area, labels, text and image
 * area.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public enum WebCaptchaRoles
	{
		Control, 
		ControlActive, 
		CaptchaImage, 
		CaptchaInput, 
		RefreshAndAudioButtonsArea, 
		SubmitButton, 
		ErrorLabel, 
		CaptchaInfoLabel, 
		CaptchaText, 
		CaptchaImageArea
	}
}
