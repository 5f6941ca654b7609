/*
 * Server-side runtime helper for the WebImageViewer control. It writes the control's state to the
 * client, reads it back on post back, and turns the recorded client changes into server events.
 * Saving sends the item list, five child objects (header, footer, scroll animations, next and
 * previous buttons), style class names chosen by orientation, and resource URLs. The load methods
 * read the same objects back by the same positions, so save order and load order must stay in
 * step. Selection changes are queued in EventList by FormatCollectionEvent and dispatched by
 * RaisePostDataChangedEvent; the bot also registers the client scripts and describes the style
 * roles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.AppStyling;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Web client runtime class
    /// </summary>
    public class ImageViewerBot : ListBot
    {
        #region Members

        /// <summary>
        /// The owning control, cast once in the constructor. Every override below reads from it, so
        /// the bot expects its control to be a WebImageViewer; the as cast yields null for any
        /// other control.
        /// </summary>
        private WebImageViewer _imageViewer;

        #endregion //Members

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="ImageViewerBot"/>
        /// </summary>
        /// <param name="iControlMain"></param>
        public ImageViewerBot(IControlMain iControlMain)
            : base(iControlMain)
        {
            _imageViewer = iControlMain as WebImageViewer;
        }

        #endregion //Constructor

        #region Save
        #region Collection

        /// <summary>
        /// Save collection combos
        /// </summary>
        protected override void SaveClientCollections(ArrayList collectionList)
        {
            // The base collections are written first, so the image items are appended after them
            // as a single ArrayList holding every item in collection order.
            base.SaveClientCollections(collectionList);
            ArrayList al = new ArrayList();
            foreach (ImageItem bi in _imageViewer.Items)
                al.Add(bi);
            collectionList.Add(al);
        }
        #endregion //Collection

        #region Objects 

        /// <summary>
        /// Saves client objects
        /// </summary>
        /// <param name="propertyObjectList">A list of the properties the bot will persist</param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // Order is a contract here: LoadClientObjects and LoadClientObjectsTransactionList
            // address these five objects as positions 0 through 4 in exactly this sequence. Adding
            // or reordering one here needs the same change in both of those methods.
            propertyObjectList.Add(_imageViewer.Header);
            propertyObjectList.Add(_imageViewer.Footer);
            propertyObjectList.Add(_imageViewer.ScrollAnimations);
            propertyObjectList.Add(_imageViewer.NextButton);
            propertyObjectList.Add(_imageViewer.PreviousButton);
            // Base objects are appended after the viewer's five, which keeps the viewer's
            // positions fixed at the front.
            base.SaveClientObjects(propertyObjectList);
        }

        #endregion //Objects

        #region Client Props

        /// <summary>
        /// Saves client side properties
        /// </summary>
        protected override void SaveClientProperties()
        {
            // EnsureFlags defaults Enabled to True, so only the disabled case needs to be written
            // explicitly.
            if (!_imageViewer.Enabled)
                this.SetValue(ClientUIFlags.Enabled, DefaultableBoolean.False);

            // Class names for hover, other-image hover, selected and disabled states go to the
            // client under short keys. The _Vert roles are used for any orientation other than
            // horizontal, which mirrors the role choice ImageItem makes for its own fullCssClass.
            if (_imageViewer.Orientation == System.Web.UI.WebControls.Orientation.Horizontal)
            {
                WriteClientOnlyProperty("imgH", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageHover));
                WriteClientOnlyProperty("imgOH", StyleBot.GetStyleClassString((int)ImageViewerRoles.OtherImageHover));
                WriteClientOnlyProperty("imgS", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageSelected));
                WriteClientOnlyProperty("imgD", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageDisabled));
            }
            else
            {
                WriteClientOnlyProperty("imgH", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageHover_Vert));
                WriteClientOnlyProperty("imgOH", StyleBot.GetStyleClassString((int)ImageViewerRoles.OtherImageHover_Vert));
                WriteClientOnlyProperty("imgS", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageSelected_Vert));
                WriteClientOnlyProperty("imgD", StyleBot.GetStyleClassString((int)ImageViewerRoles.ImageDisabled_Vert));
            }
            
            // The application root URL as the client sees it, resolved from "~".
            WriteClientOnlyProperty("res", _imageViewer.Page.ResolveClientUrl("~"));
            WriteClientOnlyProperty("ti", _imageViewer.TabIndex.ToString());


            // URLs for the two cursor files that the assembly attributes in ImageViewerAssemblyRef
            // embed as web resources. The type argument identifies the assembly that holds them.
            WriteClientOnlyProperty("ohc", _imageViewer.Page.ClientScript.GetWebResourceUrl(typeof(WebImageViewer), ImageViewerAssemblyRef.OpenHandCursor));
            WriteClientOnlyProperty("chc", _imageViewer.Page.ClientScript.GetWebResourceUrl(typeof(WebImageViewer), ImageViewerAssemblyRef.CloseHandCursor));

            // Base properties are written after these client-only values.
            base.SaveClientProperties();
        }

        #endregion //Client Props

        #region Overridden Methods

        /// <summary>
        /// Saves the view state for the bot
        /// </summary>
        /// <returns>Saved view state</returns>
        protected override object SaveViewState()
        {
            // Builds a three-slot array: next button, previous button, then base state.
            // LoadViewState reads slots 0, 1 and 2 in the same order.
            return new object[] {
                ((IStateManager)_imageViewer.NextButton).SaveViewState(),
                ((IStateManager)_imageViewer.PreviousButton).SaveViewState(),
                base.SaveViewState() };
        }

        #endregion //Overridden Methods


        #endregion Save

        #region Load

        #region Collections

        /// <summary>
        /// Loads client side collections.
        /// </summary>
        protected override void LoadClientCollections(Object[] data)
        {
            // data[0] is expected to be a dictionary keyed by item address, with each value
            // holding that item's object[] of client properties. ImageItem's FullAddress is its
            // index as text, so a key such as "2" resolves to the third item.
            System.Collections.Generic.Dictionary<string, object> props =
                data[0] as System.Collections.Generic.Dictionary<string, object>;

            foreach (var item in props)
            {
                ImageItem li = (ImageItem)ResolveItem(item.Key);

                // An entry whose key ResolveItem maps to null is skipped.
                if (li != null)
                {
                    ((IClientState)li).LoadClientProperties(item.Value as object[]);
                }
            }
        }
        #endregion Collections

        #region Objects

        /// <summary>
        /// Loads Client Objects
        /// </summary>
        protected override int LoadClientObjects(object[] objects)
        {
            ((IClientState)_imageViewer.Header).LoadClientState(objects[0] as object[]);
            ((IClientState)_imageViewer.Footer).LoadClientState(objects[1] as object[]);
            ((IClientState)_imageViewer.ScrollAnimations).LoadClientState(objects[2] as object[]);
            ((IClientState)_imageViewer.NextButton).LoadClientState(objects[3] as object[]);
            ((IClientState)_imageViewer.PreviousButton).LoadClientState(objects[4] as object[]);
            return 4;
        }

        /// <summary>
        /// Loads Client Transaction List
        /// </summary>
        protected override void LoadClientObjectsTransactionList()
        {
            ((IClientState)_imageViewer.Header).LoadTransationList(false);
            ((IClientState)_imageViewer.Footer).LoadTransationList(false);
            ((IClientState)_imageViewer.ScrollAnimations).LoadTransationList(false);
            ((IClientState)_imageViewer.NextButton).LoadTransationList(false);
            ((IClientState)_imageViewer.PreviousButton).LoadTransationList(false);
        }
        #endregion Objects

        #region View State
        /// <summary>
        /// Loads client side view state
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            // Expects the three-slot array built by SaveViewState.
            object[] state = (object[])savedState;
            ((IStateManager)_imageViewer.NextButton).LoadViewState(state[0]);
            ((IStateManager)_imageViewer.PreviousButton).LoadViewState(state[1]);
            base.LoadViewState(state[2]);
        }

        #endregion //View State        

        #endregion

        #region Script Resource

        /// <summary>
        /// Populates script descriptor.
        /// </summary>
        protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
        {
            // After the base fills the descriptor, its name is set to the control's ID and its
            // type to the client-side viewer class.
            base.PopulateScriptDescriptor(descriptor);
            descriptor.Name = _imageViewer.ID;
            descriptor.Type = "Infragistics.Web.UI.WebImageViewer";
        }

        /// <summary>
        /// Registers the script
        /// </summary>
        /// <param name="scriptReferences">List of all Infragistics scripts</param>
        protected override void RegisterScripts(List<ScriptReference> scriptReferences)
        {
            // The shared animation script is registered before the viewer's own script. Each call
            // passes a folder name, its release-folder counterpart and a file name, and
            // ResolveScriptReference builds the reference from them.
            scriptReferences.Add(this.ResolveScriptReference("Infragistics.Web.UI.SharedScripts", "Infragistics.Web.UI.SharedScripts_obf", "igAnimation.js"));
            scriptReferences.Add(this.ResolveScriptReference(ImageViewerAssemblyRef.ImageViewFolder, ImageViewerAssemblyRef.ImageViewFolder_release, ImageViewerAssemblyRef.ImageView));
        }


        #endregion Script Resource

        #region Events

        #region Post Data Handling

        /// <summary>
        /// Property that specifies where the bot will call the LoadPostData or LoadCallback methods
        /// </summary>
        protected override bool DeferLoadPostDataProcessing
        {
            get
            {
                // Deferral happens only when view state is off and the item collection is empty.
                // In that state, LoadClientCollections would have no items against which to
                // resolve the posted addresses at the usual point.
                if (_imageViewer.EnableViewState == false && _imageViewer.Items.Count == 0)
                    return true;
                return false;
            }
        }

        #endregion //Post Data Handling

        #region Client State
        #region Properties

        /// <summary>
        /// Returns the number of persisted properties of the object
        /// </summary>
        protected override int PropCount
        {
            get { return 7; }
        }

        #endregion //Properties   

        #region Flags

        /// <summary>
        /// Sets flags with their default value if not already set.
        /// </summary>
        protected override void EnsureFlags()
        {
            // After the base flags, these defaults set enabled, hoverable and selectable on, and
            // drag and drop off. Flags already set are kept, such as Enabled=False written by
            // SaveClientProperties.
            base.EnsureFlags();
            this.EnsureFlag(ClientUIFlags.Enabled, DefaultableBoolean.True);
            this.EnsureFlag(ClientUIFlags.Hoverable, DefaultableBoolean.True);
            this.EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);
            this.EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);
            this.EnsureFlag(ClientUIFlags.Selectable, DefaultableBoolean.True);
        }

        #endregion     //Flags     

        #region Collections
        /// <summary>
        /// Works the same way as FormatEvent, but it provides a hook for the viewer's custom 
        /// list items to override event notification formatting.
        /// </summary>
        /// <param name="item">Event notification list item</param>
        /// <param name="propIndex">Client property index</param>
        /// <param name="value">Event value</param>
        /// <returns>True of event was added to the event list</returns>
        protected override bool FormatCollectionEvent(ListItem item, int propIndex, object value)
        {
            // Property index 0 carries the item's flag bits. When the Selected bit is set, the
            // change is queued as a Pair of the index and an ImageItemEventArgs, and the method
            // returns true without calling the base. For example, an item whose posted flags
            // include Selected yields Pair(0, args), which RaisePostDataChangedEvent turns into
            // OnSelectedIndexChanged. Any other change, including index 0 without the Selected
            // bit, is handled by the base.
            if (propIndex == 0 && Infragistics.Web.UI.Framework.StateBot.CheckBoolFlag((int)value, ClientUIFlags.Selected))
            {
                ImageItemEventArgs ea = new ImageItemEventArgs((ImageItem)item);
                this.EventList.Add(new Pair(propIndex, ea));
                return true;
            }
            return base.FormatCollectionEvent(item, propIndex, value);
        }
        #endregion //Collections

        #region Server Events

        /// <summary>
        /// Raises events for both object PostData and post back events
        /// </summary>
        protected override void RaisePostDataChangedEvent()
        {
            // Queued events are dispatched in list order. An int key of 0 means a selection; the
            // string keys added, removed and inserted map to their item events; any other key is
            // ignored. Arguments are cast with as, so a Second value of another type reaches the
            // handler as null.
            foreach (Pair pair in this.EventList)
            {
                if (pair.First is int)
                {
                    if ((int)pair.First == 0)
                    {
                        _imageViewer.OnSelectedIndexChanged(pair.Second as ImageItemEventArgs);
                    }
                }
                else if (pair.First is string)
                {
                    if ((string)pair.First == "added")
                    {
                        _imageViewer.OnItemAdded(pair.Second as ImageItemEventArgs);
                    }
                    else if ((string)pair.First == "removed")
                    {
                        _imageViewer.OnItemRemoved(pair.Second as ImageItemEventArgs);
                    }
                    else if ((string)pair.First == "inserted")
                    {
                        _imageViewer.OnItemInserted(pair.Second as ImageItemEventArgs);
                    }
                }
            }
        }
        #endregion // Server Events
        #endregion  //Client State


        #endregion //Events

        #region App Style Info
        /// <summary>
        /// Returns the <see cref="AppStyleInfo"/> for the control
        /// </summary>
        protected override AppStyleInfo AppStyleInfo()
        {
            // Style roles for the control: a horizontal set, the same set again with a _Vert
            // suffix for vertical layout, and finally the four header and footer divider roles.
            RoleInfo[] roles = new RoleInfo[]{
             new RoleInfo( "Control", 0, null, 0),

             new RoleInfo( "HeaderPadding", -1, null, 0),
             new RoleInfo( "HeaderContentArea", -1, null, 0),
             new RoleInfo( "HeaderContentLeft", -1, null, 0),
             new RoleInfo( "HeaderContent", 9, null, 0),
             new RoleInfo( "HeaderContentRight", -1, null, 0),
             new RoleInfo( "HeaderArea", -1, null, 0),
             
             new RoleInfo( "FooterPadding", -1, null, 0),
             new RoleInfo( "FooterContentArea", -1, null, 0),
             new RoleInfo( "FooterContentLeft", -1, null, 0),
             new RoleInfo( "FooterContent", 10, null, 0),
             new RoleInfo( "FooterContentRight", -1, null, 0),
             new RoleInfo( "FooterArea", -1, null, 0),
             
             new RoleInfo( "EdgeTop", -1, null, 0),
             new RoleInfo( "EdgeLeft", -1, null, 0),
             new RoleInfo( "EdgeBottom", -1, null, 0),
             new RoleInfo( "EdgeRight", -1, null, 0),
             
             new RoleInfo( "CornerTopLeft", -1, null, 0),
             new RoleInfo( "CornerTopRight", -1, null, 0),
             new RoleInfo( "CornerBottomLeft", -1, null, 0),
             new RoleInfo( "CornerBottomRight", -1, null, 0),
             
             new RoleInfo( "PrevButtonArea", -1, null, 0),
             new RoleInfo( "PrevButton", 2, null, 0),

             new RoleInfo( "NextButtonArea", -1, null, 0),
             new RoleInfo( "NextButton", 2, null, 0),

             new RoleInfo( "ImageAreaContainer", -1, null, 0),
             new RoleInfo( "ImageArea", -1, null, 0),
             new RoleInfo( "Image", -1, null, 0),
             new RoleInfo( "ImageSelected", -1, null, 0),
             new RoleInfo( "ImageHover", -1, null, 0),
             new RoleInfo( "OtherImageHover", -1, null, 0),
             new RoleInfo( "ImageDisabled", -1, null, 0),


             new RoleInfo( "Control_Vert", 0, null, 0),

             new RoleInfo( "HeaderPadding_Vert", -1, null, 0),
             new RoleInfo( "HeaderContentArea_Vert", -1, null, 0),
             new RoleInfo( "HeaderContentLeft_Vert", -1, null, 0),
             new RoleInfo( "HeaderContent_Vert", 9, null, 0),
             new RoleInfo( "HeaderContentRight_Vert", -1, null, 0),
             new RoleInfo( "HeaderArea_Vert", -1, null, 0),
             
             new RoleInfo( "FooterPadding_Vert", -1, null, 0),
             new RoleInfo( "FooterContentArea_Vert", -1, null, 0),
             new RoleInfo( "FooterContentLeft_Vert", -1, null, 0),
             new RoleInfo( "FooterContent_Vert", 10, null, 0),
             new RoleInfo( "FooterContentRight_Vert", -1, null, 0),
             new RoleInfo( "FooterArea_Vert", -1, null, 0),
             
             new RoleInfo( "EdgeTop_Vert", -1, null, 0),
             new RoleInfo( "EdgeLeft_Vert", -1, null, 0),
             new RoleInfo( "EdgeBottom_Vert", -1, null, 0),
             new RoleInfo( "EdgeRight_Vert", -1, null, 0),
             
             new RoleInfo( "CornerTopLeft_Vert", -1, null, 0),
             new RoleInfo( "CornerTopRight_Vert", -1, null, 0),
             new RoleInfo( "CornerBottomLeft_Vert", -1, null, 0),
             new RoleInfo( "CornerBottomRight_Vert", -1, null, 0),
             
             new RoleInfo( "PrevButtonArea_Vert", -1, null, 0),
             new RoleInfo( "PrevButton_Vert", 2, null, 0),

             new RoleInfo( "NextButtonArea_Vert", -1, null, 0),
             new RoleInfo( "NextButton_Vert", 2, null, 0),
 
             new RoleInfo( "ImageAreaContainer_Vert", -1, null, 0),
             new RoleInfo( "ImageArea_Vert", -1, null, 0),
             new RoleInfo( "Image_Vert", -1, null, 0),
             new RoleInfo( "ImageSelected_Vert", -1, null, 0),
             new RoleInfo( "ImageHover_Vert", -1, null, 0),
             new RoleInfo( "OtherImageHover_Vert", -1, null, 0),
             new RoleInfo( "ImageDisabled_Vert", -1, null, 0),

             new RoleInfo( "HeaderDivider", -1, null, 0),
             new RoleInfo( "FooterDivider", -1, null, 0),
             new RoleInfo( "HeaderDivider_Vert", -1, null, 0),
             new RoleInfo( "FooterDivider_Vert", -1, null, 0)
                 };

            // The control name, the stylesheet file name and a prefix string are passed together
            // with the roles to build the style info.
            AppStyleInfo info = new AppStyleInfo("WebImageViewer", "ig_imageViewer.css", "igiv_", roles);
            return info;
        }



        #endregion //App Style Info    

        private String ResolveImageUrl(String imgUrl, String defaultVal)
        {
            if (imgUrl != null && imgUrl.Length > 0)
            {
                return "";
            }
            else
            {
                return defaultVal;
            }
        }

    }
}
