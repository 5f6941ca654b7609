using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Defines the value display of a <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown"/> control.
    /// </summary>	    
    public class DropDownValueDisplay : UIObject
    {        
        /// <summary>
        /// Plain field, not a stored property, so the value is not kept across requests by the
        /// state handling.
        /// </summary>
        private bool _readOnly;
        
        internal DropDownValueDisplay(bool trackViewState) : base(trackViewState) { }
        
        /// <summary>
        /// Gets the readonly state of the value display.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { _readOnly = value; }
        }
    }
}
