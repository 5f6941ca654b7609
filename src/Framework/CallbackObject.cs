using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// One AJAX callback to a control, built from the JSON object that the client posts:
    /// <c>{"id": the control's UniqueID, "context": {...}, "children": [callbacks of child
    /// controls]}</c>. The control reads the context, adds its answer to <see cref="ReturnList"/>,
    /// and <see cref="GetResponse"/> writes the whole answer as JSON.
    /// </summary>
    public class CallbackObject
    {
        #region Member Variables

        private const string IdKey = "id";
        private const string ContextKey = "context";
        private const string ChildrenKey = "children";

        private string _id;
        private IControlCallback _control;
        private Dictionary<string, object> _context;
        private ArrayList _returnList = new ArrayList();
        private List<CallbackObject> _childCallbackObjects = new List<CallbackObject>();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates the callback from the posted callback information.
        /// </summary>
        /// <param name="callbackInfo">The deserialized callback object posted by the client.</param>
        /// <param name="page">The page that holds the control.</param>
        public CallbackObject( Dictionary<string, object> callbackInfo, Page page )
        {
            object o;
            if ( callbackInfo.TryGetValue( IdKey, out o ) )
            {
                _id = o as string;
            }

            if ( !string.IsNullOrEmpty( _id ) && page != null )
            {
                _control = page.FindControl( _id ) as IControlCallback;
            }

            if ( callbackInfo.TryGetValue( ContextKey, out o ) )
            {
                _context = o as Dictionary<string, object>;
            }
            if ( _context == null )
            {
                _context = new Dictionary<string, object>();
            }

            if ( callbackInfo.TryGetValue( ChildrenKey, out o ) && o is object[] )
            {
                foreach ( object child in ( object[] ) o )
                {
                    Dictionary<string, object> childInfo = child as Dictionary<string, object>;
                    if ( childInfo != null )
                    {
                        _childCallbackObjects.Add( new CallbackObject( childInfo, page ) );
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the control that the callback is for.
        /// </summary>
        public IControlCallback Control
        {
            get
            {
                return _control;
            }
        }

        /// <summary>
        /// Gets the values that the client sent with the callback; the control may add its own.
        /// </summary>
        public Dictionary<string, object> Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Gets the values that are sent back to the client, in order.
        /// </summary>
        public ArrayList ReturnList
        {
            get
            {
                return _returnList;
            }
        }

        /// <summary>
        /// Gets the callbacks of child controls that ride on this one.
        /// </summary>
        public List<CallbackObject> ChildCallbackObjects
        {
            get
            {
                return _childCallbackObjects;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the answer to the callback as a JSON object: the control's id and return list,
        /// those of the child callbacks, the page's view state and event validation (empty unless
        /// the control sends them) and the start-up scripts of script controls in the answer.
        /// </summary>
        public string GetResponse( string viewState, string eventValidation, object[] scripts )
        {
            Dictionary<string, object> response = this.ToDictionary();
            response[ "viewState" ] = viewState;
            response[ "eventValidation" ] = eventValidation;
            response[ "scripts" ] = scripts;

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Serialize( response );
        }

        private Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> response = new Dictionary<string, object>();
            response[ IdKey ] = _id;
            response[ "returnList" ] = _returnList;

            List<object> children = new List<object>( _childCallbackObjects.Count );
            foreach ( CallbackObject child in _childCallbackObjects )
            {
                children.Add( child.ToDictionary() );
            }
            response[ ChildrenKey ] = children;
            return response;
        }

        #endregion
    }
}
