using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.ListControls;
using Infragistics.Web.UI.Framework;
namespace Infragistics.Web.UI.ListControls {
    /// <summary>
    /// Defines a list item.
    /// </summary>
    [ToolboxItem(false)]
    [PersistenceModeAttribute(PersistenceMode.InnerProperty)]
    [PersistChildren(false)]
    public class ListItem : CollectionUIObject, ICloneable, IStateManager
    {
        #region Private Static Members

        
        /// <summary>
        /// Property slots are addressed either by integer index or by a short string key; these
        /// keys must stay distinct from the integer slots used below.
        /// </summary>
        internal const string TEMPLATEID = "N2";
        internal const string ACCESSKEY = "N7";
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the text for this item.
        /// </summary>
        /// <value></value>
        [LocalizedDescription("LD_P_ToolTip")]
        [LocalizedCategory("LC_Accessibility")]        
        [NotifyParentProperty(true)]
        [DefaultValue(""), Bindable(true)]
        public string ToolTip { get { return GetValue(4, string.Empty); } set { SetValue(4, value); } }
        /// <summary>
        /// Gets or sets whether or not the item is enabled.
        /// </summary>
        /// <value></value>
        [DefaultValue(true)]
        [Bindable(true)]    
        [LocalizedDescription("LD_P_Enabled")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Behavior")]
        public bool Enabled {
            // The flag is stored as a DefaultableBoolean so an unset flag reads as the default
            // true instead of false.
            get { return GetValue(ClientUIFlags.Enabled, true, ClientUIFlagType.DefaultableBoolean); }
            set {
                // Both branches write an explicit value, so once the setter runs the flag is never
                // left at its default state again.
                if (value)
                    SetValue(ClientUIFlags.Enabled, DefaultableBoolean.True);
                else
                    SetValue(ClientUIFlags.Enabled, DefaultableBoolean.False);
            }
        }

        /// <summary>
        /// Gets or sets whether or not the item is visible.
        /// </summary>
        /// <value></value>
        [DefaultValue(true)]
        [Bindable(true)]
        [LocalizedDescription("LD_P_Visible")]
        [NotifyParentProperty(true)]
        [LocalizedCategory("LC_Behavior")]
        public bool Visible {
            get { return GetValue(ClientUIFlags.Visible, true, ClientUIFlagType.DefaultableBoolean); }
            set {
                if (value)
                    SetValue(ClientUIFlags.Visible, DefaultableBoolean.True);
                else
                    SetValue(ClientUIFlags.Visible, DefaultableBoolean.False);
            }
        }

        /// <summary>
        /// Returns the key of this list item.
        /// </summary>
        [LocalizedDescription("LD_P_Key")]
        [DefaultValue("")]
        [NotifyParentProperty(true)]
        public string Key {
            // Slot 1 is shared by every subclass; a derived item must not reuse this index for
            // another property.
            get { return GetValue(1, string.Empty); }
            set { SetValue(1, value); }
        }
        /// <summary>
        /// The file or url to link to.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue("")]
        [Editor("Infragistics.Web.UI.Design.CollectionObjectUrlEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_P_NavigateUrl")]
        public string NavigateUrl { get { return GetValue(2, string.Empty); } set { SetValue(2, value); } }
        /// <summary>
        /// Specifies which window the page will display in.
        /// </summary>
        /// <remarks>
        ///		<para>
        ///		The Target property lets you specify the window or frame in which to display the parent web page.
        ///		To specify a target, <see cref="Infragistics.Web.UI.ListControls.ListItem.NavigateUrl"/> property needs to be set.
        ///		</para>
        ///</remarks>
        [NotifyParentProperty(true)]
        [LocalizedDescription("LD_P_Target")]
        [DefaultValue("")]
        public string Target { get { return GetValue(3, string.Empty); } set { SetValue(3, value); } }
        #endregion //Public Properties

        #region Public methods

        /// <summary>
        /// Gets the owning list control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ListControl ListControl
        {
            get
            {
                // Returns null when the item is not owned by a ListControl, so callers such as
                // Clone and EnsureTemplate need an owner first.
                return ControlMain as ListControl;
            }
            // The owner always comes from ControlMain, so assigning this property has no effect.
            set { }
        }
        #endregion //Public methods

        #region ICloneable MEmbers

        object ICloneable.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Creates a shallow copy of the ListItem object.
        /// </summary>
        /// <returns></returns>
        public ListItem Clone()
        {
            // The new item is created by the owning control, so cloning an item with no
            // ListControl fails here.
            ListItem item = ListControl.CreateItem() as ListItem;

            // Only the tooltip, enabled state, link and target are copied; key, visibility and
            // template id keep the values of the new item.
            item.ToolTip = this.ToolTip;            
            item.Enabled = this.Enabled;
            item.NavigateUrl = this.NavigateUrl;
            item.Target = this.Target;
            return item;
        }
        #endregion

        #region Template related members
        /// <summary>
        /// Gets or sets the id of the template to use for this item.
        /// </summary>
        /// <value></value>
        [DefaultValue("")]
        public string TemplateId { get { return GetValue(TEMPLATEID, string.Empty); } set { SetValue(TEMPLATEID, value); } }
        /// <summary>
        /// Instantiates the template for this item.
        /// </summary>
        public void EnsureTemplate() {
            // Requires an owning ListControl; the control builds the template for this item.
            ListControl.InstantiateTemplate(this);
        }
        #endregion //Template related members

        /// <summary>
        /// Gets the count of how many properties are stored in this instance.
        /// </summary>
        protected override int PropCount { get { return 5; } }

        /// <summary>
        /// Initializes all the necessary flags for the object.
        /// </summary>
        protected override void EnsureFlags()
        {
            // Base flags go first so the item-specific defaults below are added on top of them.
            base.EnsureFlags();

            // Items start out hoverable, selectable, draggable and droppable unless the flag is
            // set otherwise.
            EnsureFlag(ClientUIFlags.Hoverable, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Selectable, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.True);
            EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.True);
        }
    }
}
