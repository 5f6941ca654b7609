using Infragistics.Web.UI.Framework;
using System.Web.UI;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines classes with ability to handle callbacks.
    /// </summary>
    /// <seealso cref="CallbackObject"/>
    public interface IControlCallback
    {
        /// <summary>
        /// Called on callback creation.
        /// </summary>
        /// <param name="callbackObject">CallbackObject passed to be updated</param>
        void CallbackCreated(CallbackObject callbackObject);       
        /// <summary>
        /// Called when the callback is in progress.
        /// </summary>
        /// <param name="callbackObject">CallbackObject passed to be updated</param>
        void CallbackRender(CallbackObject callbackObject);        
        /// <summary>
        /// Raise the callback event.
        /// </summary>
        /// <param name="argument">The callback result as a string</param>
        void RaiseCallbackEvent(string argument);
        /// <summary>
        /// Enables client side control to update server-side object state using AJAX.
        /// </summary>
        bool EnableAjaxViewState { get; set; }
    }
}
