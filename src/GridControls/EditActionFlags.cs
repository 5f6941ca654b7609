/*
 * Edit mode triggers are indexed from MouseClick at 0 to Count 4; click actions are None, Single
 * and Double.
 */
using System;

namespace Infragistics.Web.UI.GridControls
{
	public  enum EditModeActionsProps
	{
		MouseClick = 0,
		EnableF2,
		EnableOnActive,
		EnableOnKeyPress,
		Count
	}

	public enum EditMouseClickAction { None=0, Single=1, Double=2 };
}
