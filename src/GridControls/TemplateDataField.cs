/*
 * A grid field that carries item, alternating item, header and footer templates and hands them to
 * another template field when its properties are copied. Its formatted value is always empty, and
 * it flags itself to the client as a template column.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;
namespace Infragistics.Web.UI.GridControls 
{
    public class TemplateDataField : GridField
    {
        #region Fields

        /// <summary>
        /// The templates are held in plain fields rather than through GetValue and SetValue like
        /// the keyed properties.
        /// </summary>
        private ITemplate _itemTemplate;

        private ITemplate _alternatingItemTemplate;

        private ITemplate _headerTemplate;

        private ITemplate _footerTemplate;

        #endregion // Fields

        #region Constructors

        public TemplateDataField() : base()
        {
        }

        public TemplateDataField(bool trackViewState)
            : base(trackViewState)
        {
        } 
        #endregion // Constructors

        #region Properties

        #region ItemTemplate
        /// <summary>
        /// Gets/Sets the template for the DataRow Cell for the General row.         
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate ItemTemplate
        {
            get
            {
                return this._itemTemplate;
            }
            set
            {
                this._itemTemplate = value;
            }
        }
        #endregion ItemTemplate
    
        #region AlternatingItemTemplate
        /// <summary>
        /// Gets/Sets the template for the DataRow Cell for the Alternating row.         
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)] 
        public ITemplate AlternatingItemTemplate
        {
            get
            {
                return this._alternatingItemTemplate;
            }
            set
            {
                this._alternatingItemTemplate = value;
            }
        }
        #endregion AlternatingItemTemplate
       
        #region HeaderTemplate
        /// <summary>
        /// Gets/Sets the template for the HeaderRow Cell.         
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public ITemplate HeaderTemplate
        {
            get
            {
                return this._headerTemplate;
            }
            set
            {
                this._headerTemplate = value;
            }
        }
        #endregion HeaderTemplate

        #region FooterTemplate
        /// <summary>
        /// Gets/Sets the template for the FooterRow Cell.         
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate FooterTemplate
        {
            get
            {
                return this._footerTemplate;
            }
            set
            {
                this._footerTemplate = value;
            }
        }
        #endregion FooterTemplate


        #endregion // Properties

        #region Methods

        #region CopyPropertiesTo

        /// <summary>
        /// Copies the properties of the instance to the specified field.
        /// </summary>
        /// <param name="field">ControlDataField</param>
        public override void CopyPropertiesTo(ControlDataField field)
        {
            // The public overload copies without view-state tracking, unlike the GroupField and
            // UnboundField public overloads, which pass true.
            this.CopyPropertiesTo(field, false);
        }

        internal override void CopyPropertiesTo(ControlDataField field, bool track)
        {
            // track is ignored, and base properties are always copied with false.
            base.CopyPropertiesTo(field, false);

            // Templates go only to another TemplateDataField; for any other target the cast gives
            // null and CopyTemplatesTo returns at once.
            this.CopyTemplatesTo(field as TemplateDataField);

            BoundDataField boundField = field as BoundDataField;

            // A bound target takes this field's Key as its DataFieldName.
            if (boundField != null)
            {
                boundField.DataFieldName = this.Key;
            }
        }

        /// <summary>
        /// Copies the templates to the specified field.
        /// </summary>
        /// <param name="field">TemplateDataField to which to coppy</param>
        public void CopyTemplatesTo(TemplateDataField field)
        {
            if (field == null)
            {
                return;
            }

            // Only non-null templates are copied, so a template already on the target is not
            // cleared by a missing one here; the same template objects are shared by reference.
            if (this.AlternatingItemTemplate != null)
                   field.AlternatingItemTemplate = this.AlternatingItemTemplate;
            if (this.ItemTemplate != null)
                   field.ItemTemplate = this.ItemTemplate;
            if (this.HeaderTemplate != null)
                   field.HeaderTemplate = this.HeaderTemplate;
            if (this.FooterTemplate != null)
                   field.FooterTemplate = this.FooterTemplate;  
        } 
        #endregion CopyPropertiesTo

        #region FormattedString
        protected internal override string FormattedString(object value)
        {
            // Always empty for any value, null included.
            return "";
        }
        #endregion FormattedString

        #endregion // Methods

        protected override void SaveClientProperties()
        {
            base.SaveClientProperties();
            // tmpl is written after the base properties with the value 1, flagging the field as
            // templated on the client.
            WriteClientOnlyProperty("tmpl", "1");
        }
    }
}
