#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Web.UI;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

using Infragistics.Web.UI;

using System.Collections.Specialized;
using System.Web.Script.Serialization;

#endregion Using directives

namespace Infragistics.Web.UI.DisplayControls
{
    /// <summary>
    /// Server-side companion of WebProgressBar: registers its scripts, names its client type and
    /// sends size and label tokens to the browser.
    /// </summary>
    public class ProgressBarBot : RunBot
    {
        private WebProgressBar _progressBar;

        /// <summary>
        /// One entry per label token, in the order 0 to 5; each maps a localized "{name}" token to
        /// its positional "{n}" placeholder, so index and placeholder number must stay equal.
        /// </summary>
        private ListDictionary[] _tokens = new ListDictionary[6];

        /// <summary>
        /// Creates the bot and prepares the label tokens sent to the client.
        /// </summary>
        /// <param name="iControlMain"></param>
        public ProgressBarBot(IControlMain  iControlMain) :
            base(iControlMain)
        {
            // Stays null when the main control is not a WebProgressBar, and SaveClientProperties
            // would then throw on _progressBar.
            _progressBar = iControlMain as WebProgressBar;
            
            _tokens[0] = new ListDictionary();
            // Example: if the localized name were "Value", the key would be "{Value}" and the
            // client would swap it for argument {0}.
            _tokens[0].Add("key", "{" + SR.GetString("LD_ProgressValue") + "}");
            _tokens[0].Add("value", "{0}");

            _tokens[1] = new ListDictionary();
            _tokens[1].Add("key", "{" + SR.GetString("LD_PercentProgress") + "}");
            _tokens[1].Add("value", "{1}");

            _tokens[2] = new ListDictionary();
            _tokens[2].Add("key", "{" + SR.GetString("LD_RemainingProgress") + "}");
            _tokens[2].Add("value", "{2}");

            _tokens[3] = new ListDictionary();
            _tokens[3].Add("key", "{" + SR.GetString("LD_PercentageRemaining") + "}");
            _tokens[3].Add("value", "{3}");

            _tokens[4] = new ListDictionary();
            _tokens[4].Add("key", "{" + SR.GetString("LD_Min") + "}");
            _tokens[4].Add("value", "{4}");

            _tokens[5] = new ListDictionary();
            _tokens[5].Add("key", "{" + SR.GetString("LD_Max") + "}");
            _tokens[5].Add("value", "{5}");
        }

        /// <summary>
        /// Shared by every bot in the process and created lazily without a lock, so two first calls
        /// at once may each build one; either serves.
        /// </summary>
        private static JavaScriptSerializer _jsSerializer;
        internal static JavaScriptSerializer JavaScriptSerializer
        {
            get
            {
                if (_jsSerializer == null)
                {
                    _jsSerializer = new JavaScriptSerializer();
                }
                return _jsSerializer;
            }
        }

        /// <summary>
        /// This method generates the descriptor used by the client-side script manager when regitering the plug-in.
        /// </summary>
        /// <param name="descriptor"></param>
        protected internal override void PopulateScriptDescriptor(System.Web.UI.ScriptBehaviorDescriptor descriptor)
        {
            base.PopulateScriptDescriptor(descriptor);
            
            // The client behavior is registered under the server ID, not the ClientID.
            descriptor.Name = this.Control.ID;
            descriptor.Type = "Infragistics.Web.UI.WebProgressBar";
        }

        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // igAnimation.js script must be loaded before igProgressBar.js.
            // igAnimation.js is the common prerequisit of igProgressBar.js and igScrollbar.js.
            // So always load it before igProgressBar.js or igScrollbar.js.

            scriptReferences.Add(ResolveScriptReference(
                "Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            
            // Must stay after igAnimation.js, since script references load in list order.
            scriptReferences.Add(ResolveScriptReference(
                "Infragistics.Web.UI.DisplayControls.WebProgressBar.js", "Infragistics.Web.UI.DisplayControls.WebProgressBar.js_obf", "igProgressBar.js"));
        }
        
        /// <summary>
        /// Saves the values of any properties that are set only when running client-side.
        /// This method is called after events are completed and before attributes are 
        /// check ForChanged.
        /// </summary>
        protected override void SaveClientProperties()
        {
            // base implementation checks for attributes changed on the client
            WriteClientOnlyProperty("pbh", this._progressBar.Height.ToString());
            // Height and width go as their Unit text, such as "30px"; an unset Unit gives an empty
            // string.
            WriteClientOnlyProperty("pbw", this._progressBar.Width.ToString());
            // Serialized as a JSON array of six {key, value} objects.
            WriteClientOnlyProperty("pbt", JavaScriptSerializer.Serialize(this._tokens));
            
            // Client-only values are written before the base call, which then checks attributes
            // changed on the client.
            base.SaveClientProperties();
        }

        protected override int PropCount
        {
            // Fixed count of client-side properties this control tracks; it must match what the
            // client script expects.
            get { return 16; }
        }

        protected override AppStyleInfo AppStyleInfo()
        {
            // Role order sets each role's index, and ProgressBarRenderer casts ProgressBarRoles
            // values to these indexes, so order must match that enum.
            RoleInfo[] roles = {  new RoleInfo("Control", 0, null, 0),
                                  new RoleInfo("Container", -1, null, 0),
                                  new RoleInfo("InnerDiv", -1, null, 0),
                                  new RoleInfo("BaseLabel", -1, null, 0),
                                  new RoleInfo("ForegroundLabel", -1, null, 0),
                                  new RoleInfo("BackgroundLabel", -1, null, 0),
                                  new RoleInfo("Fill_Horiz", -1, null, 0),
                                  new RoleInfo("Fill_Vert", -1, null, 0),
                                  new RoleInfo("Background_Horiz", -1, null, 0),
                                  new RoleInfo("Background_Vert", -1, null, 0)
    };
    // "igpb_" prefixes every role's CSS class name from ig_progressbar.css.
    return new AppStyleInfo("WebProgressBar", "ig_progressbar.css", "igpb_", roles);
        }
    }
}
