using System;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;

using System.Web.UI.Design;
using System.Web.UI;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;



namespace Infragistics.Web.UI.EditorControls
{
	#region ClientEvents Object
	/// <summary>
	/// <p class="body">Used to specify javascript events to be called on the client in response to functionality within the WebCaptcha</p>
	/// </summary>
	public class CaptchaClientEvents : ClientEventsBase
	{
		#region Constructor
		/// <exclude />
		public CaptchaClientEvents() : base(null, false)
		{
		}

		/// <exclude />
		public CaptchaClientEvents(WebCaptcha owner, bool trackViewState)
			: base(owner, trackViewState)
		{
		}

		#endregion //Constructor
	}
	#endregion //ClientEvents Object
}
