using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Web;

using Infragistics.Shared;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
namespace Infragistics.Web.UI.GridControls {
    /// <summary>
    /// Represents a container for client settings for defining resizability of a specific record field and minimum/maximum width for a field.
    /// </summary>
    public class ColumnResizeSetting : ColumnSetting {
        /// <summary>
        /// A value of -1 is the "no limit" default for the minimum width; both width defaults must
        /// stay equal to the DefaultValue attributes so designer serialization skips unchanged
        /// values.
        /// </summary>
        private const int _minimumWidthDefault = -1;
        private const int _maximumWidthDefault = -1;
        /// <summary>
        /// These keys name the ViewState slots used by SaveViewState and LoadViewState below. They
        /// are separate from the positional indexes 0 to 2 used by GetValue and SetValue.
        /// </summary>
        private string ENABLE_RESIZE_PROP = "rs0";
        private string MIN_WIDTH_PROP = "rs1";
        private string MAX_WIDTH_PROP = "rs2";
        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSetting"/> class.
        /// </summary>
        /// <param name="grid">The <see cref="Infragistics.Web.UI.GridControls.WebDataGrid"/> with which to associate config settings with.</param>
        public ColumnResizeSetting(WebDataGrid grid)
            : base(grid) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Infragistics.Web.UI.GridControls.ColumnResizeSetting"/> class.
        /// </summary>
        public ColumnResizeSetting()
            : base() {
        }

        /// <summary>
        /// Gets or sets the value that determines whether resizing is enabled on the column.
        /// </summary>
        [LocalizedDescription("LD_P_EnableResize")]
        [DefaultValue(true)]
        public bool EnableResize {
            get {
                // Index 0 of the positional property store is resize permission. Indexes 0, 1 and
                // 2 must stay below PropCount (3).
                return GetValue(0, true);
            }
            set {
                SetValue(0, value);
            }
        }
        /// <summary>
        /// Gets or sets the minimum width value allowed on the column after the resize operation.
        /// </summary>
        [DefaultValue(_minimumWidthDefault)]
        [LocalizedDescription("LD_P_MinimumWidth")]
        public int MinimumWidth {
            get {
                // When no minimum has been set, this returns -1, the "no limit" default.
                return GetValue(1, _minimumWidthDefault);
            }
            set {
                SetValue(1, value);
            }
        }
        /// <summary>
        /// Gets or sets the maximum width value allowed on the column after the resize operation.
        /// </summary>
        [DefaultValue(_maximumWidthDefault)]
        [LocalizedDescription("LD_P_MaximumWidth")]
        public int MaximumWidth {
            get {
                return GetValue(2, _maximumWidthDefault);
            }
            set {
                SetValue(2, value);
            }
        }
        /// <summary>
        /// Returns a string that is a concatenation of the parent band keys and the current column
        /// </summary>
        /// <value>The full address.</value>
        protected internal override string FullAddress {
            get {
                return this.ColumnKey;
            }
        }
        /// <summary>
        /// Gets the prop count.
        /// </summary>
        /// <value>The prop count.</value>
        protected override int PropCount {
            // This must match the number of positional indexes used by the properties above (0, 1,
            // 2). Adding a property means raising this count.
            get { return 3; }
        }
        /// <summary>
        /// Called during the save viewstate phase to save the ViewState.
        /// </summary>
        /// <returns></returns>
        protected override object SaveViewState() {
            // The values are copied into ViewState before the base call so that the base save
            // includes them. If the base call ran first, these three values would be missing from
            // the saved state.
            this.ViewState[ENABLE_RESIZE_PROP] = this.EnableResize;
            this.ViewState[MIN_WIDTH_PROP] = this.MinimumWidth;
            this.ViewState[MAX_WIDTH_PROP] = this.MaximumWidth;
            return base.SaveViewState();
        }
        /// <summary>
        /// Called during the Load ViewState phase to populate a class from a previously-saved state.
        /// </summary>
        /// <param name="savedState">State of the saved.</param>
        protected override void LoadViewState(object savedState) {
            // The base load runs first so that ViewState is filled before the three keys are read.
            // Keys that are absent leave the property at its current value.
            base.LoadViewState(savedState);
            if (this.ViewState[ENABLE_RESIZE_PROP] != null) {
                this.EnableResize = (bool)this.ViewState[ENABLE_RESIZE_PROP];
            }
            if (this.ViewState[MIN_WIDTH_PROP] != null) {
                this.MinimumWidth = (int)this.ViewState[MIN_WIDTH_PROP];
            }
            if (this.ViewState[MAX_WIDTH_PROP] != null) {
                this.MaximumWidth = (int)this.ViewState[MAX_WIDTH_PROP];
            }
        }

    }
}
