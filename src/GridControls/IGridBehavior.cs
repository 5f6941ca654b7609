/*
 * Contract for grid behaviors covering load and unload, client actions and item commands, script
 * registration, styling roles, and callback creation and rendering, plus flags for multiple
 * instances and data binding needs.
 */
using System.Collections.Generic;
using Infragistics.Web.UI.Framework.AppStyling;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Text;

namespace Infragistics.Web.UI.GridControls
{
    public interface IGridBehavior
    {
        void OnLoad();
        void OnUnload();
        void OnAction(string actionType, object id, object value, object tag);
        bool OnItemCommand(object source, HandleCommandEventArgs args);
        void RegisterScripts( List<ScriptReference> scriptReferences );
        bool MultiInstancesAllowed();
        int GetRoleCount();
        /// <summary>
        /// Roles are read by index, and GetRoleCount reports how many roles there are.
        /// </summary>
        RoleInfo GetRoleInfo(int index);
        void OnCallbackCreated(CallbackObject callbackObject);
        /// <summary>
        /// Receives the callback object together with the response JSON StringBuilder.
        /// </summary>
        void OnCallbackRender(CallbackObject callbackObject, StringBuilder responseJSONString);
        bool RequiresDataBinding {get;}
        void OnPartialClear();
    }

   
}
