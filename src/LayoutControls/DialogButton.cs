/*
 * An ImageButton that, after the base class's client-only properties, also writes its rendered alt
 * text under the key "a".
 */
using System.Web.UI;
using System.Web.UI.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	public class DialogButton : ImageButton
	{
		public DialogButton(RunBot runBot, string name, string defaultAltText) : base(runBot, name, defaultAltText) { }

        protected override void SaveClientOnlyProperties()
        {
            base.SaveClientOnlyProperties();
            WriteClientOnlyProperty("a", GetRenderAltText());
        }
	}
}
