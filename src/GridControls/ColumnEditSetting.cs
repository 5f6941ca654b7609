using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls {
    /// <summary>
    /// Represents a container for client settings for defining the editor for a specific record field.
    /// </summary>
    public class ColumnEditSetting : ColumnSetting {
        private const string EDITORID = "CE0";//EditorID
        private const string ValidatorIDID = "VID";//ValidatorID
        private const string READ_ONLY_ID = "CE2";//ReadOnly
        private Control _editor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnEditSetting"/> class.
        /// </summary>
        /// <param name="grid">The grid.</param>
        public ColumnEditSetting(WebDataGrid grid)
            : base(grid) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnEditSetting"/> class.
        /// </summary>
        public ColumnEditSetting() : base() { }
        /// <summary>
        /// Gets or sets the editor ID.
        /// </summary>
        /// <value>The editor ID.</value>
        [DefaultValue("")]
        [LocalizedDescription("LD_P_EditorID")]
        [Editor("Infragistics.Web.UI.Design.SupportEmbeddableEditorsIDEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        public string EditorID {
            get {
                return this.GetValue(EDITORID, string.Empty);
            }
            set {
               this.SetValue(EDITORID, value);
            }
        }
        /// <summary>
        /// Gets or sets the validation control ID.
        /// </summary>
        /// <value>The validation control ID.</value>
        [DefaultValue("")]
        [Editor("Infragistics.Web.UI.Design.ColumnEditorValidatorID,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_ColumnEditor_P_ValidatorID")]
        public string ValidatorID {
            get {
                return this.GetValue(ValidatorIDID, string.Empty);
            }
            set {
                this.SetValue(ValidatorIDID, value);
            }
        }



        /// <summary>
        /// Gets the editor.
        /// </summary>
        /// <value>The editor.</value>
        [Browsable(false)]
        [LocalizedDescription("LD_P_Editor")]
        public Control Editor {
            get {
                string editorID = this.EditorID;
                if (_editor == null && this.Grid != null && editorID != null && editorID.Length > 0) {
                    // The editor is looked up on the page once and cached, but it is returned only
                    // if it implements ISupportEmbeddableEditors. Otherwise the grid's editor
                    // providers are searched by ID.
                    _editor = this.Grid.Page.FindControl(editorID);
                }
                if (_editor != null && _editor is ISupportEmbeddableEditors) {
                    return _editor;
                }
                if (this.Grid != null && editorID != null && editorID.Length > 0) {
                    foreach (EditorProviderBase gridEditor in this.Grid.EditorProviders) {
                        // The first provider whose ID matches wins; a provider with a null ID
                        // throws here.
                        if (gridEditor.ID.Equals(editorID)) {
                            return gridEditor.GetEditor();
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets/Sets whether the field in a specific record is read-only
        /// </summary>
        [LocalizedDescription("LD_P_ReadOnly")]
        [DefaultValue(false)]
        public virtual bool ReadOnly {
            get {
                return GetValue(READ_ONLY_ID, false);
            }
            set {
                this.SetValue(READ_ONLY_ID, value);
            }
        }

        /// <summary>
        /// Saves the client properties.
        /// </summary>
        protected override void SaveClientProperties() {
            base.SaveClientProperties();
            string validatorID = this.ValidatorID;
            // An empty validator ID is treated the same as no validator, so "vid" is not written.
            if (validatorID != null && validatorID.Length == 0) {
                validatorID = null;
            }

            // If we will need to look in the Page.Validators collection to resolve the id, remember the Page so we don't
            // have to get it over and over again.  Also, remember the (possibly null) id of the grid the column contains.
            System.Web.UI.Page validatorIDContainerPage = null;
            string validatorIDContainerGridID = null;
            if (!string.IsNullOrEmpty(this.EditorID)) {
                this.WriteClientOnlyProperty("eid", this.EditorID);
            }

            // Remember the page and the id of the grid so that a Validator in the
            // Page.Validators collection can be found that has the right name AND is validating a control with the correct ID
            // for the grid.
            if (validatorID != null) {
                Control grid = this.OwnerCollection == null ? null : this.OwnerCollection.Grid;

                if (grid is ContainerGrid) {
                    // Child grids resolve validators against the main grid, because a
                    // validator's ControlToValidate names the top-level grid.
                    grid = ((ContainerGrid)grid).MainGrid;
                }

                if (grid != null) {
                    if (validatorIDContainerPage == null) {
                        validatorIDContainerPage = grid.Page;
                    }

                    validatorIDContainerGridID = grid.ID;
                }
            }

            // If needed, look for a BaseValidator whose ID matches the specified validation control's ID and that is validating
            // a control whose ID matches that of the grid.  This is because the specified control ID may be non-unique.
            if (validatorID != null)
            {
                ValidatorCollection validatorCollection = validatorIDContainerPage == null ? null : validatorIDContainerPage.Validators;

                if (validatorCollection != null)
                {
                    // The validators are searched from last to first, so when several match, the
                    // last one registered wins. When none matches, the raw ID is sent.
                    for (int i = validatorCollection.Count; i-- > 0; )
                    {
                        BaseValidator validator = validatorCollection[i] as BaseValidator;

                        if (validator != null && validatorID.Equals(validator.ID))
                        {
                            // When the grid ID is unknown, any validator with the matching ID is
                            // accepted. Otherwise ControlToValidate must equal the grid's ID, and
                            // a null ControlToValidate throws.
                            if (validatorIDContainerGridID == null || validator.ControlToValidate.Equals(validatorIDContainerGridID))
                            {
                                validatorID = validator.ClientID;
                                break;
                            }
                        }
                    }
                }

                this.WriteClientOnlyProperty("vid", validatorID);
            }

            this.WriteClientOnlyProperty("ro", ReadOnly);
        }

        /// <summary>
        /// Gets the prop count.
        /// </summary>
        /// <value>The prop count.</value>
        protected override int PropCount {
            // This count is 1 even though the class stores three values under string keys.
            get { return 1; }
        }
    }
}
