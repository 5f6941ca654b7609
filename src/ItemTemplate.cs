/*
 * Holds an ITemplate parsed from an inner markup property, along with a TemplateID string kept in
 * view state. ID, Visible and EnableViewState pass straight through to the base and are overridden
 * only to hide them from the designer and editor.
 */
using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI;

namespace Infragistics.Web.UI 
{
    /// <summary>
    /// ParseChildren(true) and PersistChildren(false) make inner markup map to properties such as
    /// Template rather than becoming child controls.
    /// </summary>
    [ToolboxItem(false)]
    [PersistChildren(false)]
    [DefaultProperty("Template")]
    [ParseChildren(true)]
    public class ItemTemplate : Control
    {
	

        /// <summary>
        /// The template is held only in this field, not in view state, so it lasts only for the
        /// current request.
        /// </summary>
        private ITemplate _template;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override bool EnableViewState
        {
            get
            {
                return base.EnableViewState;
            }
            set
            {
                base.EnableViewState = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// TemplateContainer types Container in binding expressions as TemplateContainer, giving
        /// templates access to Item and DataItem.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), TemplateContainer(typeof(TemplateContainer)), 
            PersistenceMode(PersistenceMode.InnerProperty), NotifyParentProperty(true), Browsable(false)]
        public virtual ITemplate Template
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }

        [LocalizedDescription("LD_IT_TemplateID")]
        [DefaultValue(null)]
        public string TemplateID
        {
            set
            {
                this.ViewState["TID"] = value;
            }
            get
            {
                // Returns null when the key is unset, and also when the stored value is not a
                // string, because of the as cast.
                object val = this.ViewState["TID"];
                if (val != null)
                    return val as string;
                else return null;
            }
        }
    }
}
