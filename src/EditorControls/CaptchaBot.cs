using System;
using System.Web;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using Infragistics.Web.UI.LayoutControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
	#region ObjectModel
	/// <summary>
	/// The main class for the WebCaptcha.
	/// </summary>
	/// <remarks>
	/// <p class="body">This object is of type <see cref="RunBot"/>, which contains core features of the Infragistics WebDataInput.</p>
	/// </remarks>
	public class CaptchaBot : RunBot
	{
		/// <summary>
		/// Set once in the constructor; null when the control passed in is not a WebCaptcha, and
		/// SaveClientProperties would then throw on first use.
		/// </summary>
		WebCaptcha _webCaptcha;
		public CaptchaBot (IControlMain controlMain)
			: base (controlMain) 
		{
			// Uses "as", not a cast, so a mismatched control gives null here instead of an
			// exception at construction.
			_webCaptcha = controlMain as WebCaptcha;
		}

		#region OverridesAndOverrideHelpers

		/// <summary>
		/// Allows the control to populate the script descriptor with properties before the client representation is generated.
		/// </summary>
		/// <remarks>
		/// <p class="body">By the time this method call executes, all client properties will have been written as client properties, so the <see cref="ObjectBase.WriteClientProperty"/> method should no longer be used.</p>
		/// </remarks>
		/// <param name="descriptor">The <i>ScriptDescriptor</i> used to add properties to the client representation</param>
		protected internal override void PopulateScriptDescriptor (System.Web.UI.ScriptBehaviorDescriptor descriptor)
		{
			// The base runs first so the name and client type set below overwrite whatever it put
			// in the descriptor.
			base.PopulateScriptDescriptor (descriptor);

			descriptor.Name = Control.ID;
			// Must match the type name registered by the client script added in RegisterScripts,
			// or the client object cannot be built.
			descriptor.Type = "Infragistics.Web.UI.WebCaptcha";
		}


		/// <summary>
		/// Called before the control has finished rendering during Control.OnPreRender or in Control.LoadViewState if EnableClientViewState is set to false.
		/// </summary>
		/// <remarks>
		/// <p class="body">Called before <see cref="ObjectBase.PopulateScriptDescriptor"/>. This method can be overridden to write ClientOnlyProperties.</p>
		/// </remarks>
		protected override void SaveClientProperties ()
		{
			// The short keys are read by the client script, so renaming any of them breaks the
			// client side.
			WriteClientOnlyProperty("fstsec", _webCaptcha.FormSubmissionTimeoutSeconds);
			WriteClientOnlyProperty("pmd", _webCaptcha.ProtectionMode);
			WriteClientOnlyProperty("cir", _webCaptcha.EnableCaptchaImageRegeneration);
			WriteClientOnlyProperty("cirt", _webCaptcha.CaptchaImageRegenerationTimeout);
			// client need the opposite value which represents whether the validation failed
			WriteClientOnlyProperty("cvf", !_webCaptcha.IsValid);

			// The base call comes after the captcha values are written, so its properties follow
			// them in the client data.
			base.SaveClientProperties();
		}

		/// <summary>
		/// Gets the number of properties this object will need in the client code
		/// </summary>
		protected override int PropCount 
		{ 
			get 
			{
				// Reports 2 although five client-only values are written above; the count is kept
				// as shown.
				return 2;
			} 
		}
	
		/// <summary>
		/// Adds any necessary scripts and style sheets to render the control. This overrides the Render method of the base class.
		/// </summary>
		/// <param name="scriptReferences">The collection of scripts that need to be added. Each referenced script will need to be separately resolved and added.</param>
		protected override void RegisterScripts (List<ScriptReference> scriptReferences)
		{
			// Takes the resource name, an alternate resource name and a file name for the same
			// client script.
			scriptReferences.Add (ResolveScriptReference("Infragistics.Web.UI.EditorControls.WebCaptcha.js", "Infragistics.Web.UI.EditorControls.WebCaptcha.js_obf", "igCaptcha.js"));
		}


		/// <summary>
		/// Gets an object that defines the style roles that are used by WebCaptcha compatible with AppStyling.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is the base method for ApplyStyles which is currently the only way to create the StyleData required by your theme.</p>
		/// <p>WebCifs have a set of default styles that are part of the css associated with the control.
		/// These styles are rendered into their own separate stylesheet.</p>
		/// <p>Refer to the example which demonstrates the usage of the AppStyling in WebCaptcha.</p>
		/// </remarks>
		/// <seealso cref="Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo"/>
		/// <seealso cref="Infragistics.Web.UI.Framework.AppStyling.RoleInfo"/>
		/// <seealso cref="AppStyling.ApplyStyles"/>
		protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
		{
			// The "igc_" prefix and role names form the CSS class names, so renaming a role means
			// renaming its classes in ig_captcha.css.
			Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo styleInfo = new Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo("WebCaptcha", "ig_captcha.css", "igc_", 
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo[]{
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("Control", 0),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ControlActive"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("CaptchaImage"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("CaptchaInput"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("RefreshAndAudioButtonsArea"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("SubmitButton"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("ErrorLabel"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("CaptchaInfoTextLabel"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("CaptchaText"),
				new Infragistics.Web.UI.Framework.AppStyling.RoleInfo("CaptchaImageArea")
			});

			return styleInfo;
		}
		#endregion //OverridesAndOverrideHelpers
	}
	#endregion //ObjectModel
}
