using System.Text;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Contains settings that affect grid's behavior on the client when AutoPostBack is enabled.
    /// </summary>
    public class DataGridAutoPostBackFlags :  ObjectBase
    {
        #region Ctor

        public DataGridAutoPostBackFlags(bool trackViewState)
            : base(trackViewState)
        {
        }
        #endregion // Ctor

        #region HeaderCheckBoxChecked

        private const string HeaderCheckBoxCheckedID = "af0";

        /// <summary>
        /// Determines whether to persist the state of ColumnLayout's HeaderCheckBox.Checked property when AutoPostBack
        /// is enabled. Default is false.
        /// </summary>
        [LocalizedDescription("LD_UnboundCheckbox_HeaderChecked")]
        [DefaultValue(false)]
        [NotifyParentProperty(true)]
        public bool HeaderCheckBoxChecked
        {
            get
            {
                // Defaults to false when unset.
                return this.GetValue(HeaderCheckBoxCheckedID, false);
            }
            set
            {
                this.SetValue(HeaderCheckBoxCheckedID, value);
            }
        }

        #endregion // HeaderCheckBoxChecked

        #region IsEmpty

        /// <summary>
        /// Determines if the class has empty default values.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                // Empty means only that HeaderCheckBoxChecked is false, the one setting this class
                // holds.
                return !this.HeaderCheckBoxChecked;
            }
        }
        #endregion // IsEmpty

        #region ToString

        /// <summary>
        /// Returns a string representation of the class.
        /// </summary>
        /// <returns>A string representation of the class.</returns>
        public override string ToString()
        {
            // Empty flags show as blank text, otherwise as a localized "has data" marker.
            if (this.IsEmpty)
            {
                return string.Empty;
            }

            string resStr = SR.GetString("LD_HasData");
            // Falls back to a literal when the resource string is missing or empty.
            if (null == resStr || 0 == resStr.Length)
            {
                resStr = "(Has Data)";
            }
            return resStr;
        }
        #endregion // ToString



    }
}
