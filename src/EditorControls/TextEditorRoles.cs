/*
 * Enumerates text editor styling roles: control states, button size and states, inner area states,
 * button image, and null text.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public enum TextEditorRoles
	{
		ControlWithButtons,
			ControlWithoutButtons,
			EditInContainer,
			ControlMultiline,
			ControlFocus,
			ControlHover,
			ButtonSize,
			ButtonNormal,
			ButtonHover,
			ButtonPressed,
			ButtonDisabled,
			ButtonFocus,
			Inner,
			InnerFocus,
			InnerHover,
			ButtonImg,
			NullText
	}
}
