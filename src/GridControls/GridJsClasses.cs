using System;
using System.Web;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.GridControls;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Class that controls all client events for behaviors
    /// </summary>
    public abstract class BehaviorClientEventsBase : ClientEventsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">
        /// Object that is the owner of this ClientEvents collection. 
        /// </param>
        /// <param name="trackViewState">
        /// If true, ViewState will be enabled for this items stored in collection. 
        /// </param>    
        protected BehaviorClientEventsBase( WebControl owner, bool trackViewState )
            : base( owner, trackViewState )
        {
        }

        #region Event properties
        /// <summary>
        /// This property is not used.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public override string AJAXResponse
        {

            get
            {
                // Behavior client events always report an empty AJAX response and error handler.
                return string.Empty;
            }
        }

        /// <summary>
        /// This property is not used.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        [Browsable( false )]
        public override string AJAXResponseError
        {
            get
            {
                return string.Empty;
            }
        }


        #endregion Event properties



    }

    /// <summary>
    /// Specifies that an object has collection properties that are assigned with child objects.
    /// </summary>
    public class ChildObjectsPropertyAttribute : Attribute
    {
        private string _propertyName;

        /// <summary>
        /// Initializes a new instance of the ChildObjectsPropertyAttribute class.
        /// </summary>
        /// <param name="propertyName">The name of the collection property that is typed to the children object type.</param>
        public ChildObjectsPropertyAttribute( string propertyName )
        {
            // Only the property name is stored. The attribute does not check whether such a
            // property exists.
            this._propertyName = propertyName;
        }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public string PropertyName
        {
            get
            {
                return this._propertyName;
            }
        }
    }

    /// <summary>
    /// eventargs for the key changed event.
    /// </summary>
    public class KeyChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="field">the field that has the changed key</param>
        /// <param name="oldKey">the value of the original key</param>
        public KeyChangedEventArgs(ControlDataField field, string oldKey)
        {
            _field = field;
            _oldKey = oldKey;

        }
        /// <summary>
        /// The old key defaults to empty, but the constructor always overwrites it with the
        /// argument, including null.
        /// </summary>
        private string _oldKey = String.Empty;

        /// <summary>
        /// gets or sets the old key of the field.
        /// </summary>
        public string OldKey
        {
            get { return _oldKey; }
            set { _oldKey = value; }
        }

        private ControlDataField _field;
        /// <summary>
        /// gets or sets the current field
        /// </summary>
        public ControlDataField Field
        {
            get { return _field; }
            set { _field = value; }
        }

    }
}
