#region Using directives

using System;
using System.Collections;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI;
using System.Text;

#endregion Using directives

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Maps client event properties to indexes in a name list; subclasses append their names after
    /// the base three, so IDs are positions in that list.
    /// </summary>
    public abstract class ClientEventsBase : ObjectBase
    {
        private const int InitializeID = 0;
        private const int AJAXResponseID = 1;
        private const int AJAXResponseErrorID = 2;

        protected const int NumberOfProperties = 3;

        private WebControl _owner;

        private static string[] _names = {
                                             "Initialize", "AJAXResponse", "AJAXResponseError"
                                         };


        /// <summary>
        /// A handler value must be a bare function name; these characters would break the rendered
        /// "name:handler:postback" format.
        /// </summary>
        private static char[] _illegalChars = { ' ', ',', ';', ':', '\'', '"', '(', '[' };

        private ArrayList _nameList = new ArrayList();

        protected ClientEventsBase(WebControl owner, bool trackViewState)
            : base(trackViewState)
        {
            this._owner = owner;
            // Base names take indexes 0 to 2; subclass constructors call AddNames afterwards, so
            // their IDs begin at 3.
            AddNames(_names);
        }

        protected WebControl Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        #region Event Properties

        #region Initialize

        /// <summary>
        /// Gets/sets a js function call to call when the control initializes at run time.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ControlMain", "eventArgs", "Infragistics.Web.UI.EventArgs")]
        [SwitchToDesignView(true)]
        [LocalizedDescription("LD_ClientEventsBase_P_Initialize")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public virtual string Initialize
        {
            get
            {
                return GetProperty(InitializeID);
            }
            set
            {
                SetProperty(InitializeID, value);
            }

        }
        #endregion Initialize

        #region AJAXResponse

        /// <summary>
        /// Gets/sets a js function call to call after an AJAX response.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
            
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ControlMain", "eventArgs", "Infragistics.Web.UI.AJAXResponseEventArgs")]
        [SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientEventsBase_P_AJAXResponse")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public virtual string AJAXResponse
        {
            get
            {
                return GetProperty(AJAXResponseID);
            }
            set
            {
                SetProperty(AJAXResponseID, value);
            }

        }


        #endregion AJAXResponse

        #region AJAXResponseError

        /// <summary>
        /// Gets/sets a js function call to call after an AJAX response errors.
        /// </summary>
        /// <remarks>
        /// <!-- CLASS INFO -->
        /// <p class="note"><b>Note: </b>You can access this property through markup only.</p>
        /// <p><b>Class: </b><see cref="ClientEvents"/></p>
        /// <p><b>Namespace: </b><see cref="Infragistics.Web.UI"/></p>
        /// <p><b>Available In: </b>Infragistics Web Samples</p>
        /// <!-- MEMBER INFO -->
        /// <p><b>Accessed Through: </b><see cref="WebControlBase.ClientEvents"/></p>
        /// </remarks>
        
        [ClientSideEventArguments("sender", "Infragistics.Web.UI.ControlMain", "eventArgs", "Infragistics.Web.UI.AJAXResponseErrorEventArgs")]
        [SwitchToDesignView(true)]
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [LocalizedDescription("LD_ClientEventsBase_P_AJAXResponseError")]
        [Editor("Infragistics.Web.UI.Design.ClientSideEventEditor, Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        public virtual string AJAXResponseError
        {
            get
            {
                return GetProperty(AJAXResponseErrorID);
            }
            set
            {
                SetProperty(AJAXResponseErrorID, value);
            }

        }

        #endregion AJAXResponseError

        #endregion Event Properties

        /// <summary>
        /// Maps setting the names list to do lookups in the parent's AddControlPropertyNames method.
        /// </summary>
        /// <param name="propNames"></param>
        protected void AddNames(string[] propNames)
        {
            // Appends in array order without dropping duplicates; a repeated name would take two
            // indexes.
            for (int i = 0; i < propNames.Length; i++)
                _nameList.Add(propNames[i]);
        }

        /// <summary>
        /// For subclasses to override to provide their own ArrayLists.
        /// </summary>
        /// <returns></returns>
        protected virtual ArrayList GetClientEventNameList()
        {
            return _nameList;
        }

        /// <summary>
        ///  For subclasses to override to perform a postback for certain properties.
        /// </summary>
        /// <param name="indexOfClientEventName"></param>
        protected virtual AutoPostBackFlag PostBackAction(int indexOfClientEventName)
        {
            return AutoPostBackFlag.Off;
        }

        #region GetProperty / SetProperty

        protected string GetProperty(int id)
        {
            ArrayList tempArrayList = GetClientEventNameList();
            // Id is a position in the name list; out of range throws instead of reading another
            // event's value.
            if (id >= tempArrayList.Count || id < 0)
                throw new ArgumentException(string.Format(SR.GetString("LE_CE_GetProperty"), id));
            // An unset event reads as an empty string, never null.
            return GetValue((string)tempArrayList[id], string.Empty);
        }

        protected void SetProperty(int id, string value)
        {
            ArrayList tempArrayList = GetClientEventNameList();
            if (id >= tempArrayList.Count || id < 0)
                throw new ArgumentException(string.Format(SR.GetString("LE_CE_SetProperty"), id));
            // Value is trimmed before the check and stored trimmed; a null value throws
            // NullReferenceException on Trim.
            if ((value = value.Trim()).IndexOfAny(_illegalChars) >= 0)
                throw new ArgumentException(SR.GetString("LE_CE_InvalidChars"), value);
            SetValue((string)tempArrayList[id], value);
        }

        #endregion // GetProperty / SetProperty

        public override bool IsEmpty
        {
            get
            {
                if (base.IsEmpty)
                    return true;

                ArrayList tempArrayList = GetClientEventNameList();
                int i = tempArrayList.Count;
                // Any handler set makes the object non-empty; handler values are the only thing
                // checked after the base test.
                while (i-- > 0)
                    if (GetProperty(i).Length > 0)
                        return false;
                return true;
            }
        }
        public override string ToString()
        {
            if (IsEmpty)
                return string.Empty;
            string hasData = SR.GetString("LD_HasData");
            // Falls back to the fixed English text when no localized resource is found.
            if (hasData != null)
                return hasData;

            return "(Has Data)";
        }

        /// <summary>
        /// Walks the names from last to first, so output order is the reverse of registration
        /// order.
        /// </summary>
        internal virtual void Render(StringBuilder buffer)
        {
            ArrayList tempArrayList = GetClientEventNameList();
            // Despite its name, true means a comma is needed before the next entry; it is false
            // only before the first written entry.
            bool NoComma = false;
            int i = tempArrayList.Count;
            while (i-- > 0)
            {
                string prop = GetProperty(i);
                AutoPostBackFlag pb = PostBackAction(i);
                // An entry is written when a handler is set or when a postback is requested with
                // no handler, giving "name::1".
                if (prop.Length > 0 || (pb != AutoPostBackFlag.Off))
                {
                    if (NoComma)
                        buffer.Append(',');
                    NoComma = true;
                    // Example: a Click handler "onClk" with postback flag 1 gives "Click:onClk:1"
                    // inside quotes.
                    buffer.Append('"');  // format is 'name:property:PostBack'
                    buffer.Append((string)tempArrayList[i]);
                    buffer.Append(':');
                    buffer.Append(prop);
                    if (pb != AutoPostBackFlag.Off)
                    {
                        buffer.Append(':');
                        buffer.Append((int)pb);
                    }
                    buffer.Append('"');
                }
            }
        }
        
    }
}
