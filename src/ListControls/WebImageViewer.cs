using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Design;


namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// The Infragistics ASP.NET WebImageViewer is a web control that wraps a javascript implemented web widget and provides support for client and server side data binding.
    /// </summary>
    [ToolboxData("<{0}:WebImageViewer runat=\"server\" Width=\"500px\" Height=\"150px\" ></{0}:WebImageViewer>")]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxBitmap(typeof(WebImageViewer), "WebImageViewer.png")]
    [Designer("Infragistics.Web.UI.Design.ImageViewerDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [Infragistics.Web.UI.Framework.UltraLicense("WebImageViewer")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    public class WebImageViewer : ListControl
    {

    #region Constants
        
        /// <summary>
        /// Default button image file names for horizontal layout. The Orientation setter applies
        /// them to the next and previous buttons.
        /// </summary>
        internal const string NextButtonImageUrl_Horizontal = "igiv_H_NextButton.png";
        internal const string PreviousButtonImageUrl_Horizontal = "igiv_H_PrevButton.png";
        internal const string NextButtonHoverImageUrl_Horizontal = "igiv_H_NextButtonHover.png";
        internal const string PreviousButtonHoverImageUrl_Horizontal = "igiv_H_PrevButtonHover.png";
        internal const string NextButtonPressedImageUrl_Horizontal = "igiv_H_NextButtonPressed.png";
        internal const string PreviousButtonPressedImageUrl_Horizontal = "igiv_H_PrevButtonPressed.png";
        internal const string NextButtonDisabledImageUrl_Horizontal = "igiv_H_NextButtonDisabled.png";
        internal const string PreviousButtonDisabledImageUrl_Horizontal = "igiv_H_PrevButtonDisabled.png";

        /// <summary>
        /// Vertical counterparts of the horizontal image names above. They are applied when
        /// Orientation is set to anything other than Horizontal.
        /// </summary>
        internal const string NextButtonImageUrl_Vertical = "igiv_V_NextButton.png";
        internal const string PreviousButtonImageUrl_Vertical = "igiv_V_PrevButton.png";
        internal const string NextButtonHoverImageUrl_Vertical = "igiv_V_NextButtonHover.png";
        internal const string PreviousButtonHoverImageUrl_Vertical = "igiv_V_PrevButtonHover.png";
        internal const string NextButtonPressedImageUrl_Vertical = "igiv_V_NextButtonPressed.png";
        internal const string PreviousButtonPressedImageUrl_Vertical = "igiv_V_PrevButtonPressed.png";
        internal const string NextButtonDisabledImageUrl_Vertical = "igiv_V_NextButtonDisabled.png";
        internal const string PreviousButtonDisabledImageUrl_Vertical = "igiv_V_PrevButtonDisabled.png";

        #endregion //Constants

    #region Members

        /// <summary>
        /// Keys into the control's Events list. Each add/remove accessor and its On... raiser must
        /// use the same key.
        /// </summary>
        private const string SelectedIndexChangedID = "SelectedIndexChanged";
        private const string ItemAddedID = "ItemAdded";
        private const string ItemRemovedID = "ItemRemoved";
        private const string ItemInsertedID = "ItemInserted";

        private CaptionArea _header;
        private CaptionArea _footer;
        private DisabledImageButton _nextButton;
        private DisabledImageButton _prevButton;
        private ScrollAnimations _scrollAnimations;

        #endregion //Members

    #region Constructor

        /// <summary>
        /// Initializes a new <see cref="WebImageViewer"/>
        /// </summary>
        public WebImageViewer()
            : base() { }

        #endregion //Constructor
            
    #region DesignTime Properties

        /// <summary>
        /// Specifies the orientation of the control. Valid values are Orientation.Horizontal and Orientation.Vertical.
        /// </summary>
        [LocalizedDescription("LD_P_ImageOrientation")]
        [LocalizedCategory("LC_Layout")]
        [DefaultValue(System.Web.UI.WebControls.Orientation.Horizontal)]
        public Orientation Orientation
        {
            get
            {
                // Slot 1 of the RunBot state holds the orientation. Horizontal is returned when
                // nothing has been stored.
                return (Orientation)RunBot.GetValue(1, System.Web.UI.WebControls.Orientation.Horizontal);
            }
            set
            {
                // The value is stored before the button images are swapped. The swap goes through
                // NextButton and PreviousButton, whose getters read Orientation back.
                RunBot.SetValue(1, value);
                // Any value other than Horizontal gets the vertical image set.
                if (value == System.Web.UI.WebControls.Orientation.Horizontal)
                {
                    NextButton.SetupDefaultImages(NextButtonImageUrl_Horizontal, NextButtonHoverImageUrl_Horizontal, NextButtonPressedImageUrl_Horizontal, NextButtonDisabledImageUrl_Horizontal);
                    PreviousButton.SetupDefaultImages(PreviousButtonImageUrl_Horizontal, PreviousButtonHoverImageUrl_Horizontal, PreviousButtonPressedImageUrl_Horizontal, PreviousButtonDisabledImageUrl_Horizontal);
                }
                else
                {
                    NextButton.SetupDefaultImages(NextButtonImageUrl_Vertical, NextButtonHoverImageUrl_Vertical, NextButtonPressedImageUrl_Vertical, NextButtonDisabledImageUrl_Vertical);
                    PreviousButton.SetupDefaultImages(PreviousButtonImageUrl_Vertical, PreviousButtonHoverImageUrl_Vertical, PreviousButtonPressedImageUrl_Vertical, PreviousButtonDisabledImageUrl_Vertical);
                }
            }
        }


        /// <summary>
        /// Gets/Sets whether the control will allow drag scrolling. 
        /// </summary>
        [LocalizedDescription("LD_P_EnableDragScrolling")]
        [DefaultValue(true)]
        [LocalizedCategory("LC_Behavior")]
        public bool EnableDragScrolling
		{
            get
            {
                // Slot 4 of the RunBot state. It defaults to true when unset.
                return RunBot.GetValue(4, true);
            }
            set
            {
                RunBot.SetValue(4, value);
            }
        }

        /// <summary>
        /// Specifies whether to wrap around from the last image to the first when scrolling to the next or previous image
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_WrapAround")]
        [DefaultValue(true)]
        public bool WrapAround
        {
            get
            {
                // Slot 5 of the RunBot state. It defaults to true when unset.
                return RunBot.GetValue(5, true);
            }
            set
            {
                RunBot.SetValue(5, value);
            }
        }

        /// <summary>
        /// Gets/Sets whether the control should fade in on initial load.
        /// </summary>
        [DefaultValue(true)]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_EnableInitialFadeAnimation")]
        public bool EnableInitialFadeAnimation
        {
            get
            {
                // Slot 6 of the RunBot state. It defaults to true when unset.
                return RunBot.GetValue(6, true);
            }
            set
            {
                RunBot.SetValue(6, value);
            }
        }


        /// <summary>
        /// Returns the index of the selected item in the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                // Returns the index of the first selected item found. SetSelectedItem keeps at
                // most one item selected when selecting, so this is normally the only one.
                foreach (ImageItem item in Items)
                {
                    if (item.Selected)
                    {
                        return item.Index;
                    }
                }

                // No item is selected, or the collection is empty.
                return -1;
            }
            set
            {
                // The new value replaces any previous selection. A negative value clears all
                // items, and a value at or past Count is ignored.
                this.SetSelectedItem(value, true);
            }
        }

        /// <summary>
        /// Returns a reference to the selected item in the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageItem SelectedItem
        {
            get
            {
                // Returns the first selected item, or null when none is selected.
                foreach (ImageItem item in Items)
                {
                    if (item.Selected)
                    {
                        return item;
                    }
                }
                return null;
            }

            set
            {
                // Assigning null clears the selection on every item.
                if (null == value)
                {
                    SetSelectedItem(-1, false);
                }
                else
                {
                    // The item is located by its Index, so it must belong to this control's Items
                    // for the right one to be selected.
                    SetSelectedItem(value.Index, true);
                }
            }
        }

        /// <summary>
        /// Gets the reference to the header <see cref="CaptionArea"/>.
        /// </summary>
        /// <value>
        /// Property to get the child object to control the appearance of the box when showing text header.
        /// </value>
        [LocalizedDescription("LD_P_Header")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionArea Header
        {
            get
            {
                // Created lazily, so a header object always exists even when no markup defines
                // one.
                if (_header == null)
                {
                    _header = new CaptionArea();
                }
                return _header;
            }
        }

        /// <summary>
        /// Gets the reference to the footer <see cref="CaptionArea"/>.
        /// </summary>
        /// <value>
        /// Property to get the child object to control the appearance of the box when showing text footer.
        /// </value>
        [LocalizedDescription("LD_P_Footer")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CaptionArea Footer
        {
            get
            {
                // Created lazily, like the header.
                if (_footer == null)
                {
                    _footer = new CaptionArea();
                }
                return _footer;
            }
        }

        [LocalizedCategory("LC_Data")]
        [LocalizedDescription("LD_P_ImageItemBinding")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageItemBinding ImageItemBinding
        {
            get
            {
                // ItemBinding is created by CreateDataBinding as an ImageItemBinding. The 'as'
                // cast returns null if another binding type is in place.
                return this.ItemBinding as ImageItemBinding;
            }
        }

        /// <summary>
        /// Gets a reference to the Next <see cref="DisabledImageButton"/> object.
        /// </summary>
        [LocalizedDescription("LD_P_NextButton")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DisabledImageButton NextButton
        {
            get
            {
                // The field is assigned before Orientation is re-applied. The setter reads
                // NextButton again, and must get this instance rather than create another.
                if (_nextButton == null)
                {
                    _nextButton = new DisabledImageButton(this.RunBot, "next", SR.GetString("LS_IV_NextButton_Alt"));
                    // Self-assignment runs the Orientation setter, which gives the new button the
                    // default images for the current orientation.
                    Orientation = Orientation;
                }
                return _nextButton;
            }
        }


        /// <summary>
        /// Gets a reference to the Previous <see cref="DisabledImageButton"/> object. 
        /// </summary>
        [LocalizedDescription("LD_P_PreviousButton")]
        [LocalizedCategory("LC_Data")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DisabledImageButton PreviousButton
        {
            get
            {
                // The field is assigned first for the same reason as in NextButton. Re-applying
                // Orientation here also touches NextButton, creating it if needed.
                if (_prevButton == null)
                {
                    _prevButton = new DisabledImageButton(this.RunBot, "prev", SR.GetString("LS_IV_PrevButton_Alt"));
                    Orientation = Orientation;
                }
                return _prevButton;
            }
        }

        /// <summary>
        /// Gets a reference to the ImageItemCollection which represents the list of items in the control.
        /// </summary>
        [LocalizedDescription("LD_P_Items")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor("Infragistics.Web.UI.Design.ItemCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ImageItemCollection Items
        {
            get 
            {
                // The base collection comes from CreateItemsCollection, which always returns an
                // ImageItemCollection.
                return base.Items as ImageItemCollection;
            }
        }

        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedDescription("LD_P_ScrollAnimations")]
        public ScrollAnimations ScrollAnimations
        {
            get 
            { 
                // Created lazily on first access.
                if (_scrollAnimations == null) 
                {
                    _scrollAnimations = new ScrollAnimations();   
                }
                
                return _scrollAnimations;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ITemplate ItemTemplate
        {
            get
            {
                return base.ItemTemplate;
            }
            set
            {
                base.ItemTemplate = value;            
            }
        }

        #endregion //DesignTime Properties

    #region Base class overrides

        /// <summary>
        /// The base class calls these factories, so items and collections are always the
        /// image-specific types that the casts in this class expect.
        /// </summary>
        protected internal override ObjectCollection CreateItemsCollection(CollectionUIObject item)
        {
            return new ImageItemCollection();
        }

        protected internal override CollectionUIObject CreateItem()
        {
            return new ImageItem();
        }

        /// <summary>
        /// Exposes the protected CreateItem factory to other types in this assembly.
        /// </summary>
        internal CollectionUIObject CallCreateItem()
        {
            return this.CreateItem();
        }

        protected override DataBindingManager CreateDataBindingManager(System.Web.UI.WebControls.WebControl control)
        {
            return new ImageViewerDataBindingManager( control );
        }

        protected override Infragistics.Web.UI.Framework.Data.DataBinding CreateDataBinding()
        {
            return new ImageItemBinding();
        }

        protected override RendererBase CreateRenderer()
        {
            return new ImageViewerRenderer();
        }


        protected override RunBot CreateRunBot()
        {
            return new ImageViewerBot(this);
        }

        internal void CallOnItemBound(ImageItemEventArgs args)
        {
            OnItemBound(args);
        }

        #endregion Base class overrides

    #region Client Events
        /// <summary>
        /// Gets reference to the <see cref="ImageViewerClientEvents"/> object that exposes client side events.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_P_ClientEvents")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageViewerClientEvents ClientEvents
        {
            get 
            {
                return (ImageViewerClientEvents)this.GetClientEventsObject();
            }
        }

        protected override ClientEventsBase CreateClientEvents()
        {
            // The client events object starts tracking view state only if the control already is.
            return new ImageViewerClientEvents(this, this.IsTrackingViewState);
        }

        #endregion //Client Events

    #region Operations

        /// <summary>
        /// Forces the instantiation the templates for ImageViewer. 
        /// </summary>
        /// <remarks>
        /// <p>
        /// Call this method before accessing the controls inside any of the <see cref="Header"/> or <see cref="Footer"/>
        /// </p>
        /// </remarks>
        public override void EnsureTemplates()
        {
            // optimization, to prevent extra functions calls, check for templates first before calling this function
            if (this.Header.Template != null && !this.Header.HasTemplate)
            {
                // The HasTemplate check stops a template from being instantiated again once its
                // controls exist, which would duplicate them.
                this.RunBot.InstantiateTemplate(this.Header, this.Header.Template);
            }
            if (this.Footer.Template != null && !this.Footer.HasTemplate)
            {
                this.RunBot.InstantiateTemplate(this.Footer, this.Footer.Template);
            }
        }
        #endregion //Operations

    #region Protected internal virtuals

        #region Internal and Protected properties

        /// <summary>
        /// Indicates whether the <see cref="ListControl"/> supports optimizing the collections state
        /// </summary>
        protected internal override bool IsOptimizeCollectionsStateSupported
        {
            get
            {
                // Opts this control into the base class's optimized collection state handling.
                return true;
            }
        }
        
        #endregion // Internal and Protected properties

        #region Internal and Protected functions

        /// <summary>
        /// Sets the selected state of an item at a given index.
        /// </summary>
        /// <param name="index">The index of the item whose state to change. Specify -1 to set all items to an unselected state.</param>
        /// <param name="val">A boolean value indicating whether or not the item is selected</param>
        protected internal void SetSelectedItem(int index, bool val)
        {
            // An index past the end does nothing and leaves the current selection as it is.
            if (index >= this.Items.Count)
            {
                return;
            }

            // Any negative index clears every item, whatever val is.
            if (index <= -1)
            {
                foreach (ImageItem item in this.Items)
                {
                    item.UpdateSelectedState(false);
                }
            }
            else
            {
                ImageItem selectedItem = this.Items[index];
                // Selecting clears every other item first, so at most one item ends up selected.
                if (val)
                {
                    foreach (ImageItem item in this.Items)
                    {
                        item.UpdateSelectedState(false);
                    }

                    selectedItem.UpdateSelectedState(true);
                }
                else
                {
                    // Deselecting touches only this item. Other selections stay as they are.
                    selectedItem.UpdateSelectedState(false);
                }
            }
        }

        #endregion        

    #endregion //Protected internal virtuals

    #region Server Events

        /// <summary>
        /// Event fired when the <see cref="SelectedIndex"/> on the client has been changed.
        /// </summary>                              
        [LocalizedDescription("LD_E_SelectedIndexChanged")]
        public event ImageItemEventHandler SelectedIndexChanged
        {
            add
            {
                // Reading ClientEvents forces the client events object into existence once a
                // server handler is attached. The local is otherwise unused.
                this.Events.AddHandler(SelectedIndexChangedID, value);
                // Instantiate the ClientEvents
                // Eventhough this.ClientEvent isn't used at all in the method it makes sure it's instantiated
                ImageViewerClientEvents temp = this.ClientEvents;
            }
            remove
            {
                this.Events.RemoveHandler(SelectedIndexChangedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="SelectedIndexChanged"/> event
        /// </summary>
        /// <param name="e">An <see cref="ImageItemEventArgs"/> containing the event data</param>
        protected internal virtual void OnSelectedIndexChanged(ImageItemEventArgs e)
        {
            // The handler list is looked up under the same key the add accessor used. The event is
            // raised only if at least one handler is attached.
            ImageItemEventHandler handler = this.Events[WebImageViewer.SelectedIndexChangedID] as ImageItemEventHandler;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Determines if the <see cref="SelectedIndexChanged"/> event has a handler
        /// </summary>
        protected internal bool HasSelectedIndexChanged
        {
            get
            {
                // True only while at least one handler is attached.
                return (this.Events[SelectedIndexChangedID] != null);
            }
        }

        /// <summary>
        /// Event fired when an item has been added to the <see cref="Items"/> collection.
        /// </summary>
        /// <remarks>
        /// This event is only fired when items are added on the client.
        /// </remarks>
        [LocalizedDescription("LD_E_ItemAdded")]
        public event ImageItemEventHandler ItemAdded
        {
            add
            {
                this.Events.AddHandler(WebImageViewer.ItemAddedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(WebImageViewer.ItemAddedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemAdded"/> event
        /// </summary>
        /// <param name="e">An <see cref="ImageItemEventArgs"/> containing the event data</param>
        protected internal virtual void OnItemAdded(ImageItemEventArgs e)
        {
            ImageItemEventHandler handler = this.Events[WebImageViewer.ItemAddedID] as ImageItemEventHandler;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Event fired when an item has been removed from the <see cref="Items"/> collection.
        /// </summary>
        /// <remarks>
        /// This event is only fired when items are removed on the client.
        /// </remarks>
        [LocalizedDescription("LD_E_ItemRemoved")]
        public event ImageItemEventHandler ItemRemoved
        {
            add
            {
                this.Events.AddHandler(WebImageViewer.ItemRemovedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(WebImageViewer.ItemRemovedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemRemoved"/> event
        /// </summary>
        /// <param name="e">An <see cref="ImageItemEventArgs"/> containing the event data</param>
        protected internal virtual void OnItemRemoved(ImageItemEventArgs e)
        {
            ImageItemEventHandler handler = this.Events[WebImageViewer.ItemRemovedID] as ImageItemEventHandler;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Event fired when an item has been inserted into the <see cref="Items"/> collection.
        /// </summary>
        /// <remarks>
        /// This event is only fired when items are inserted on the client.
        /// </remarks>
        [LocalizedDescription("LD_E_ItemInserted")]
        public event ImageItemEventHandler ItemInserted
        {
            add
            {
                this.Events.AddHandler(WebImageViewer.ItemInsertedID, value);
            }
            remove
            {
                this.Events.RemoveHandler(WebImageViewer.ItemInsertedID, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemInserted"/> event
        /// </summary>
        /// <param name="e">An <see cref="ImageItemEventArgs"/> containing the event data</param>
        protected internal virtual void OnItemInserted(ImageItemEventArgs e)
        {
            ImageItemEventHandler handler = this.Events[WebImageViewer.ItemInsertedID] as ImageItemEventHandler;

            if (handler != null)
                handler(this, e);
        }


        /// <summary>
        /// Raised when an Item is bound to the Widget and is about to be rendered.
        /// </summary>
        [LocalizedDescription("LD_E_ItemBound")]
        public event ImageItemEventHandler ItemBound
        {
            add
            {
                this.Events.AddHandler(WebImageViewer.ITEMBOUND, value);
            }
            remove
            {
                this.Events.RemoveHandler(WebImageViewer.ITEMBOUND, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="ItemBound"/> event
        /// </summary>
        /// <param name="e">An <see cref="ImageItemEventArgs"/> containing the event data</param>
        protected internal override void OnItemBound(EventArgs e)
        {
            // If e is not ImageItemEventArgs, the 'as' cast passes null to the handlers.
            ImageItemEventHandler handler = this.Events[WebImageViewer.ITEMBOUND] as ImageItemEventHandler;

            if (handler != null)
                handler(this, e as ImageItemEventArgs);
        }



        #endregion //Server Events

    #region Callbacks

        /// <summary>
        /// Applies an item change requested by a client callback. The server events are not raised
        /// here: each is queued in RunBot.EventList as a ("added" | "removed" | "inserted", args)
        /// pair. Added or inserted items are kept so CallbackRender can return their addresses.
        /// </summary>
        protected override void CallbackCreated(CallbackObject callbackObject)
        {
            string type = (string)callbackObject.Context["type"];

            var newItems = new List<ImageItem>();

            if (type == "add")
            {
                var item = new ImageItem();
                string props = (string)callbackObject.Context["props"];
                // props is JSON for one item. A null result or an empty object adds nothing.
                Dictionary<string, object> values = new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(props) as Dictionary<string, object>;
                if (values != null && values.Count > 0)
                {
                    item.LoadCallbackProps(values);

                    this.Items.Add(item);
                    newItems.Add(item);

                    ImageItemEventArgs args = new ImageItemEventArgs(item);
                    // Queued rather than raised, so ItemAdded runs later with the item already in
                    // the collection.
                    this.RunBot.EventList.Add(new System.Web.UI.Pair("added", args));
                }
            }
            else if (type == "addRange")
            {
                string props = (string)callbackObject.Context["props"];
                // props is a JSON array of item objects. Entries that are not objects, or are
                // empty, are skipped while the rest are still added.
                object[] list = new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(props) as object[];
                if (list != null)
                {
                    for (int i = 0; i < list.Length; i++)
                    {
                        var item = new ImageItem();
                        Dictionary<string, object> values = list[i] as Dictionary<string, object>;
                        if (values != null && values.Count > 0)
                        {
                            item.LoadCallbackProps(values);

                            this.Items.Add(item);
                            newItems.Add(item);

                            ImageItemEventArgs args = new ImageItemEventArgs(item);
                            this.RunBot.EventList.Add(new System.Web.UI.Pair("added", args));
                        }
                    }
                }
            }
            else if (type == "remove")
            {
                // The item is captured before RemoveAt, so the queued event still carries the
                // removed item.
                int index = (int)callbackObject.Context["index"];
                ImageItem item = this.Items[index];
                this.Items.RemoveAt(index);
                 
                // save the event data to do later.
                ImageItemEventArgs args = new ImageItemEventArgs(item);
                this.RunBot.EventList.Add(new System.Web.UI.Pair("removed", args));
            }
            else if (type == "removeRange")
            {
                string props = (string)callbackObject.Context["props"];
                // props is a JSON array of indexes into the collection as it was before this call.
                object[] list = new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(props) as object[];
                if (list != null)
                {
                    var removeList = new List<ImageItem>();
                    for (int i = 0; i < list.Length; i++)
                    {
                        // All indexes are resolved before anything is removed, so earlier removals
                        // cannot shift later ones. For example, [1,3] on five items removes the
                        // original second and fourth items.
                        int index = (int)list[i];
                        ImageItem item = this.Items[index];

                        removeList.Add(item);

                        // save the event data to do later.
                        ImageItemEventArgs args = new ImageItemEventArgs(item);
                        this.RunBot.EventList.Add(new System.Web.UI.Pair("removed", args));
                    }

                    // remove the items in a different loop to save time.
                    foreach (var item in removeList)
                    {
                        // Removal is by reference, so it does not depend on the positions that
                        // change as items go.
                        this.Items.Remove( item );
                    }
                }
            }
            else if (type == "insert")
            {
                var item = new ImageItem();
                int index = (int)callbackObject.Context["index"];
                string props = (string)callbackObject.Context["props"];
                // Same parsing as "add". The item is then placed at the given index instead of
                // appended.
                Dictionary<string, object> values = new System.Web.Script.Serialization.JavaScriptSerializer().DeserializeObject(props) as Dictionary<string, object>;
                if (values != null && values.Count > 0)
                {
                    item.LoadCallbackProps(values);

                    this.Items.Insert(index, item);
                    newItems.Add(item);

                    ImageItemEventArgs args = new ImageItemEventArgs(item);
                    this.RunBot.EventList.Add(new System.Web.UI.Pair("inserted", args));
                }
            }
            else if (type == "orientation")
            {
                // The client sends the enum's integer value. The setter also resets the default
                // button images.
                var value = (int)callbackObject.Context["value"];
                this.Orientation = (Orientation)value;
            }

            // The key is added only when something was actually added, so CallbackRender can test
            // for its presence.
            if (newItems.Count > 0)
                callbackObject.Context.Add("newItems", newItems);
        }

        /// <summary>
        /// Builds the callback reply. ReturnList holds, in this order: the client state, the
        /// rendered HTML, then the new items' full addresses when there are any. The client side
        /// relies on this order.
        /// </summary>
        protected override void CallbackRender(CallbackObject callbackObject)
        {
            string type = (string)callbackObject.Context["type"];
            List<ImageItem> newItems = null;
            // The key is present only after an add, addRange or insert that created items.
            if (callbackObject.Context.ContainsKey("newItems"))
            {
                newItems = callbackObject.Context["newItems"] as List<ImageItem>;
            }

            // client state
            StringBuilder sb = new StringBuilder();
            ((IClientState)this.RunBot).WriteClientState(sb);
            // Client state comes first so it reflects changes made in CallbackCreated.
            callbackObject.ReturnList.Add(sb.ToString());

            // html
            var textWriter = new System.IO.StringWriter();
            var writer = new HtmlTextWriter(textWriter);
            // Only the inner contents are rendered, without the outer tag.
            this.RenderContents(writer);
            callbackObject.ReturnList.Add( textWriter.ToString() );

            // new items
            if (newItems != null)
            {
                var list = new string[newItems.Count];
                for (int i = 0; i < newItems.Count; i++) 
                {
                    // Full addresses let the client match each returned entry to a newly created
                    // item.
                    list[i] = newItems[i].FullAddress;
                }

                callbackObject.ReturnList.Add(list);
            }
        }

        #endregion        
    } 
}
