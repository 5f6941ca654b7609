using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Infragistics.Web.UI;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.EditorControls
{
	#region WebRating Class

	/// <summary>
	/// This control allows users to enter a rating value based on user interaction with a series of images, such as stars, that represent the rating scale.  
	/// </summary>
	[PersistChildren(false)]
	[ToolboxBitmap(typeof(WebRating), "WebRating.png")]
	[ParseChildren( true )]
    [UltraLicense("WebRating")]
    [ToolboxData("<{0}:WebRating runat=\"server\" ></{0}:WebRating>")]
    [Designer("Infragistics.Web.UI.Design.WebRatingDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
	public class  WebRating : ControlMain
	{
		#region DP IDs
		/// <summary>
		/// Each property reads and writes its value through RunBot under one of these keys, so two
		/// properties sharing a key would share one stored value.
		/// </summary>
		private const string OrientationID = "R0";
		private const string ItemCountID = "R1";
		private const string ImageHeightID = "R2";
		private const string ImageWidthID = "R3";		
		private const string FillDirectionID = "R4";
		private const string MinValueID = "R5";		
		private const string EnableAnimationsID = "R6";
		private const string EnableFocusOnClickID = "R7";
		private const string EnableHtml5ID = "R8";
		private const string PrecisionZeroVoteID = "R10";
		#endregion DP IDs

		#region Event IDs

		/// <summary>
		/// Events compares keys by reference. The same interned string constant is used in add,
		/// remove and OnRated, so all three find the same entry.
		/// </summary>
		private const string RatedEventID = "R9";
		
		#endregion //Event IDs

		#region Defaults

		/// <summary>
		/// These constants are also used in the DefaultValue attributes below, which decide whether
		/// the designer writes a property out. A default changed only in one place would make the
		/// two disagree.
		/// </summary>
		internal const int DefaultImageHeight = 20;	
		internal const int DefaultImageWidth = 20;	
		internal const double DefaultValue = 0;
		internal const int DefaultItemCount = 5;
		internal const string DefaultEmptyImage = "igr_Empty.png";
		internal const string DefaultSelectedImage = "igr_Selected.png";
		internal const string DefaultHoveredImage = "igr_Hovered.png";
		
		#endregion //Defaults

		#region Members

		private RatingAutoPostBackFlags _autoPostBackFlags;
		private RatingBaseImage		_baseImage;
		private WebRatingImageCollection    _images;
				
		#endregion //Members
		
		#region Constructor
		/// <summary>
		/// Creator for WebRating
		/// </summary>
		public WebRating()
		{
		
			// The getter already falls back to Horizontal. This line stores the value explicitly
			// through RunBot.
			this.Orientation = System.Web.UI.WebControls.Orientation.Horizontal;
		}
		#endregion //Constructor

		#region Orientation

		/// <summary>
		/// Indicates whether the control will be drawn horizontally or vertically.
		/// </summary>
		/// <value>Use the <b>Horizontal</b> property to align and render the <b>WebRating</b> horizontally (this is the default). The setting <b>Vertical</b> aligns and renders the rating control vertically. This property also affects rendering direction; for example, setting this property to horizontal allows only left-or-right rendering direction.</value>
		/// <remarks>This property determines how the user interface will be presented. <b>Horizontal</b> arranges the top of the control in one horizontal line. <b>Vertical</b> arranges the top of the control in one vertical line. </remarks>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_WR_P_Orientation")]
		[DefaultValue(Orientation.Horizontal)]
		public System.Web.UI.WebControls.Orientation Orientation
		{
			get
			{
				return (System.Web.UI.WebControls.Orientation)RunBot.GetValue(OrientationID, System.Web.UI.WebControls.Orientation.Horizontal);
			}
			set
			{
                RunBot.SetValue(OrientationID, value);
			}
		}
		#endregion //Orientation

		#region ItemCount
		/// <summary>
		/// The number of items (images, e.g. stars) to display when user enters a rating.
		/// </summary>
		[LocalizedDescription("LD_WR_P_ItemCount")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(WebRating.DefaultItemCount)]
		public int ItemCount
		{
			get
			{
				return RunBot.GetValue(ItemCountID, DefaultItemCount);
			}
			set
			{
				RunBot.SetValue(ItemCountID, value);
			}
		}
		#endregion //ItemCount
		
		#region Value
		/// <summary>
		///  The numeric rating value that a user enters and is displayed when the <B>WebRating</b> control is rendered.
		/// </summary>
		[LocalizedDescription("LD_WR_P_Value")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(WebRating.DefaultValue)]
		public double Value
		{
			get
			{
				return RunBot.GetValue(RatingBot.ValueID, DefaultValue);
			}
			set
			{
				RunBot.SetValue(RatingBot.ValueID, value); 
			}
		}

		#endregion //Value

		#region Average
		
		/// <summary>
		/// The numeric average value that is displayed when the <B>WebRating</b> control is rendered.
		/// </summary>
		[LocalizedDescription("LD_WR_P_Average")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(0d)]
		public double Average
		{
			get			{ return RunBot.GetValue(RatingBot.AverageID, 0d); }
			set			{ RunBot.SetValue(RatingBot.AverageID, value); }
		}

		#endregion //Average
				
		#region VoteCount
		/// <summary>
		///  number of votes behind display average value of the rating control. WebRating Control needs this information to display the average value when user hovers over control
		/// </summary>
		[LocalizedDescription("LD_WR_P_VoteCount")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(0)]
		public int VoteCount
		{
			get
			{
				return RunBot.GetValue(RatingBot.VoteCountID, 0);
			}
			set
			{
				RunBot.SetValue(RatingBot.VoteCountID, value);
			}
		}

		#endregion //VoteCount

		#region ValueForLength

		/// <summary>
		/// Calculates the normalized length value for the given value
		/// </summary>
		protected internal double ValueForLength
		{
			get
			{
                // Without custom images the length is the offset from MinimumValue, e.g.
                // MinimumValue 1 and Value 3.5 give 2.5. The loop below does not run in that case,
                // because the collection is empty.
                double value = 0f;
                if ( !this.IsCustom ) 
                {
                    value = this.Value - this.MinimumValue;
                } // if
                // With custom images, item i covers the range from the previous item's Value (or
                // MinimumValue for the first) to its own Value. The length is i plus the fraction
                // of that range. Example: MinimumValue 0, image values 10, 20, 50, Value 35 gives
                // 2 + 15/30 = 2.5. If no range contains Value, the result stays 0.
                for ( int i = 0; i < this.CustomImages.Count; i++ )
                {
                    double min = i == 0 ? this.MinimumValue : this.CustomImages[i - 1].Value;
                    double max = this.CustomImages[i].Value;
                    if (this.Value >= min && this.Value <= max )
                    {
                        double tmp = (this.Value - min )/(max - min);
                        value = i + tmp;
                        break; 
                    } // if
                } // for
                // Clamp into [0, ItemCountResolved]. Example: with MinimumValue 1 and ItemCount 5,
                // Value 0 gives -1, raised to 0, and Value 9 gives 8, lowered to 5.
                if ( value < 0 )
                {
                    value = 0f;
                } // if
                if ( value > this.ItemCountResolved ) 
                {
                    value = this.ItemCountResolved;
                } // if
                return value;  
			}
		}
		#endregion //ValueForLength

		#region Precision

		/// <summary>
		/// Indicates whether users can enter a precise rating value, that is, whether the user can select a fraction of one icon image.
		/// </summary>
		[LocalizedDescription("LD_WR_P_Precision")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(RatingPrecision.Whole)]
		public RatingPrecision Precision
		{
			get
			{
				return (RatingPrecision)RunBot.GetValue(RatingBot.PrecisionID, RatingPrecision.Whole);
			}
			set
			{
				RunBot.SetValue(RatingBot.PrecisionID, value);
			}
		}
	

	#endregion //Precision

		#region EnableContinuousSelection
		/// <summary>
		/// Indicates whether continuous selection is enabled.
		/// </summary>
		[LocalizedDescription("LD_WR_P_EnableContinuousSelection")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool EnableContinuousSelection
		{
			get
			{
				return RunBot.GetValue( RatingBot.EnableContinuousSelectionID, true);
			}
			set
			{
                RunBot.SetValue(RatingBot.EnableContinuousSelectionID, value);
			}
		}
		#endregion //EnableContinuousSelection

		#region ShowSelectionOnHover
		/// <summary>
		/// Indicates whether the selection is shown while the mouse hovers over the control.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WR_P_SelectionOnHover")]
		[DefaultValue(true)]
		public bool EnableShowSelectionOnHover
		{
			get
			{
				return RunBot.GetValue(RatingBot.EnableSelectionOnHoverID, true);				
			}
			set
			{
				RunBot.SetValue(RatingBot.EnableSelectionOnHoverID, value);				
			}
		}

		#endregion //ShowSelectionOnHover

		#region EnableFocusOnClick
		/// <summary>
		/// Indicates whether the control receives the focus when it is clicked.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WR_P_EnableFocusOnClick")]
		[DefaultValue(false)]
		public bool EnableFocusOnClick
		{
			get
			{
				return RunBot.GetValue(EnableFocusOnClickID, false);	
			}
			set
			{
				RunBot.SetValue(EnableFocusOnClickID, value);
			}
		}

		#endregion //EnableFocusOnClick

		#region ReadOnly
		/// <summary>
		/// When this is set to true, the user cannot make changes to the rating.
		/// </summary>		
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WR_P_ReadOnly")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return RunBot.GetValue(RatingBot.ReadOnlyID, false);
			}
			set
			{
				RunBot.SetValue(RatingBot.ReadOnlyID, value);
			}
		}

		#endregion //ReadOnly

		#region EnableAnimations
		/// <summary>
		/// Indicates that the images in ratings are animated (hidden and shown with smooth opacity change after user`s action) or not (images are changed immediately)
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WR_P_EnableAnimation")]
		[DefaultValue(false)]
		public bool EnableAnimations
		{
			get
			{
				return RunBot.GetValue(EnableAnimationsID, false);
			}
			set
			{
				RunBot.SetValue(EnableAnimationsID, value);
			}
		}

		#endregion //EnableAnimations

		#region MinimumValue
		/// <summary>
		/// Defines a rating control is created that will have minimal value that user can set to the rating. 
		/// </summary>
		[LocalizedDescription("LD_WR_P_MinimumValue")]
		[LocalizedCategory("LC_Data")]
		[DefaultValue(WebRating.DefaultValue)]
		public double MinimumValue
		{
			get
			{
				return RunBot.GetValue(MinValueID, DefaultValue);		
			}
			set
			{
				RunBot.SetValue(MinValueID, value);
			}
		}
		#endregion //MinimumValue

		#region MaximumValue

		/// <summary>
		/// Maximum value of the rating. This value is calculated from number of items and minimal value.
		/// </summary>		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double MaximumValue
		{
			get
			{
                // IsCustom guarantees at least one image, so Count - 1 is a valid index. The last
                // image's Value is the top of the scale.
                if ( this.IsCustom )
                {
                    double max = this.CustomImages[this.CustomImages.Count - 1].Value;
                    // NaN marks an image whose Value was not set. RecalculateValues replaces every
                    // NaN with the item's CalculatedValue before the maximum is read again.
                    if (Double.IsNaN(max))
                    {
                        // Have to recalculate it
                        this.CustomImages.RecalculateValues();
                        max = this.CustomImages[this.CustomImages.Count - 1].Value;
                    }
                    return max;
                }
                // Each item adds one unit, e.g. MinimumValue 1 and ItemCount 5 give 6.
                return this.MinimumValue + this.ItemCount;
			}
		}
		#endregion //MaximumValue

		#region ImageHeight
		/// <summary>
		/// The height of each item. The height is defined as a numeric value that indicates the height in pixels.
		/// </summary>
		[DefaultValue(WebRating.DefaultImageHeight)]		
		[LocalizedDescription("LD_WR_P_ImageHeight")]		
		[LocalizedCategory("LC_Layout")]
		public int ImageHeight
		{
			get
			{
				return RunBot.GetValue(ImageHeightID, DefaultImageHeight);				
			}
			set
			{
				RunBot.SetValue(ImageHeightID, value );
			}
		}
		#endregion //ImageHeight

		#region ImageWidth
        /// <summary>
        /// The width of each item, such as a star.  The width is defined as a numeric value that indicates the width in pixels.
        /// </summary>
		[DefaultValue(WebRating.DefaultImageWidth)]
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_WR_P_ImageWidth")]
		public int ImageWidth
		{
			get
			{
				return RunBot.GetValue(ImageWidthID, DefaultImageWidth);				
			}
			set
			{
				RunBot.SetValue(ImageWidthID,value );			
			}
		}

		#endregion //ImageWidth

		#region FillDirection
		/// <summary>
		/// Indicates the direction the display direction that the control will use when drawing the rating image series for a rating value.
		/// </summary>
		/// <remarks>The total number of stars, for example, would be determined by the maximum value that can be entered. If the WebRating control has its Orientation property set to horizontal, only the FromLeftOrTop and FromRightOrBottom values matter, since the others will only be used when Orientation is set to vertical. Conversely, the WebRating control in Vertical mode considers only the FromTopOrLeft and FromBottomOrRight values.</remarks>
		[LocalizedCategory("LC_Layout")]
		[LocalizedDescription("LD_WR_P_FillDirection")]
		[DefaultValue(RatingFillDirection.FromLeftOrTop)]
		public RatingFillDirection FillDirection
		{
			get
			{
				return (RatingFillDirection)RunBot.GetValue(FillDirectionID, RatingFillDirection.FromLeftOrTop);
			}
			set
			{				
				RunBot.SetValue(FillDirectionID, value);
			}
		}
		#endregion //FillDirection		

		#region RatingImage

		/// <summary>
		/// Background image to display behind the rating image sequence
		/// </summary>
		[PersistenceMode( PersistenceMode.InnerProperty )]
		[TypeConverter( typeof(ExpandableObjectConverter) )]		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WR_P_BaseImage")]
		public RatingBaseImage RatingImage
		{
			get
			{
				if (this._baseImage == null )
				{
					this._baseImage = new RatingBaseImage();
					// Under IStateManager, changes made before TrackViewState are not saved. An
					// object created after the control began tracking must therefore start
					// tracking itself.
					if (this.IsTrackingViewState)
					{
						((IStateManager)this._baseImage).TrackViewState();
					}
				}
				return this._baseImage;
			}
		}
		#endregion //RatingImage

		#region CustomImages

		/// <summary>
		/// Indicates whether the CustomImages property should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeCustomImages( )
		{
			// Reads the field rather than the property, so checking for serialization never
			// creates an empty collection.
			return this._images != null && _images.Count > 0;
		}

		/// <summary>
		/// Allows you to declaratively define custom images for the rating items.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_WR_P_Items")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor("Infragistics.Web.UI.Design.CustomRatingImagesItemCollectionEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public WebRatingImageCollection CustomImages
		{
			get
			{
				if (this._images == null)
				{
					// The collection gets this control as owner. InternalInsert and Clear in
					// ObjectCollection work on the owner's Controls.
					this._images = new WebRatingImageCollection( this );
					if (this.IsTrackingViewState)
					{
						((IStateManager)this._images).TrackViewState();
					}
					
				}
				
				return this._images;
			}
		}
		#endregion //CustomImages

		#region ItemCountResolved

		/// <summary>
		/// Returns the number of items, taking custom images into account
		/// </summary>
		protected internal int ItemCountResolved
		{
			get
			{
                if (this.IsCustom)
                {
                    // Custom images override ItemCount: one item is drawn per image.
                    return this.CustomImages.Count;
                }
                return ItemCount;
			}
		}
		#endregion //ItemCountResolved

		#region IsCustom

		/// <summary>
		///  returns true if this is custom rating
		/// </summary>
		protected internal bool IsCustom
		{
			get
			{
                // Reading CustomImages creates an empty collection when none exists yet. An empty
                // collection means the ItemCount-based layout is used.
                return this.CustomImages != null && this.CustomImages.Count != 0;
			}
		}

		#endregion //IsCustom

		#region Height

		/// <summary>
		/// Overrides base. Hidden from the property browser.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Height
		{
			get
			{
				return base.Height;
			}
			set
			{
				base.Height = value;
			}
		}
		#endregion //Height
		
		#region Width

		/// <summary>
		/// Overrides base. Hidden from the property browser.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit Width
		{
			get
			{
				return base.Width;
			}
			set
			{
				base.Width = value;
			}
		}

		#endregion //Width

		#region AutoPostBackFlags

		/// <summary>
		/// Indicates whether the AutoPostBackFlags property should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoPostBackFlags()
		{
			// Uses the field so that serialization checks never create the flags object.
			return this._autoPostBackFlags != null && !this._autoPostBackFlags.IsEmpty;
		}
		/// <summary>
		/// Returns the flags used to determine the PostBack behavior
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_WR_P_AutoPostBackFlags")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RatingAutoPostBackFlags AutoPostBackFlags
		{
			get
			{
				if (this._autoPostBackFlags == null)
				{
					// The current tracking state is handed to the new object so that changes made
					// from now on are saved.
					this._autoPostBackFlags = new RatingAutoPostBackFlags(IsTrackingViewState);
				}
				return this._autoPostBackFlags;
			}
			set
			{
				// Assigning null makes the next get create a fresh instance.
				this._autoPostBackFlags = value;
			}
		}

		#endregion //AutoPostBackFlags

		#region EnableHtml5Rendering
		/// <summary>
		/// Indicates whether the control will be rendered using HTML5.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Requires IE9 or later. If set to true and using IE8 or earlier, the EnableHtml5Rendering property will be ignored.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_WR_P_Html5")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool EnableHtml5Rendering
		{
			get
			{
				return RunBot.GetValue(EnableHtml5ID, false);				
			}
			set
			{
				RunBot.SetValue(EnableHtml5ID, value);				
			}
		}

        internal bool EnableHtml5RenderingResolved
        {
            get
            {
                // IE below version 9 always gets non-HTML5 rendering, whatever
                // EnableHtml5Rendering says.
                if (RunBot.UserAgent.IsIE && RunBot.UserAgent.Version < 9 )
                {
                    return false;
                }
                return EnableHtml5Rendering;
            }
        }
        #endregion //EnableHtml5Rendering

        #region PrecisionZeroVote

        /// <summary>
        /// this is what the control displays as value if user did not vote, but control need to display bigger value and vote count is zero
        /// </summary>
        [LocalizedDescription("LD_WR_P_PrecisionZeroVote")]
        [LocalizedCategory("LC_Behavior")]
        [DefaultValue(0.25)]
        public double PrecisionZeroVote
        {
            get
            {
                return RunBot.GetValue(PrecisionZeroVoteID, 0.25);
            }
            set
            {
                RunBot.SetValue(PrecisionZeroVoteID, value);
            }
        }

        #endregion //PrecisionZeroVote

        #region Events

        #region Rated Event

        /// <summary>
        /// Occurs when the user has rated the control
        /// </summary>
        [LocalizedDescription("LD_WR_E_Rated")]
        public event RatingRatedEventHandler Rated
        {
            add
            {
                Events.AddHandler(RatedEventID, value);
            }
            remove
            {
                Events.RemoveHandler(RatedEventID, value);
            }
        }


        /// <summary>
        /// Raises the Rated event.
        /// </summary>
        protected internal virtual void OnRated(RatingRatedEventArgs e)
        {
            RatingRatedEventHandler handler = (RatingRatedEventHandler)Events[RatedEventID];
            // The handler is null when nothing subscribed to Rated.
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion //Rated Event

        #region ClientEvents

        /// <summary>
        /// Returns the client-side events of the control.
        /// </summary>
        [LocalizedDescription("LD_ClientEvents")]
        [LocalizedCategory("LC_Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RatingClientEvents ClientEvents
        {
            get
            {
                // CreateClientEvents below returns a RatingClientEvents, and this cast expects
                // that type.
                return (RatingClientEvents)this.GetClientEventsObject();
            }
        }

        protected override ClientEventsBase CreateClientEvents()
        {
            // Passing the tracking flag lets client events created late still record their
            // changes.
            return new RatingClientEvents(this, this.IsTrackingViewState);
        }

        #endregion //ClientEvents
        
        #endregion //Events

        #region CreateRunBot

        protected override RunBot CreateRunBot()
		{
			// RatingBot supplies the Average, VoteCount, Precision, ReadOnly and selection keys
			// used by the properties above.
			return new RatingBot( this );
		}
		#endregion //CreateRunBot

		#region CreateRenderer

		protected override RendererBase CreateRenderer()
		{
			return new RatingRenderer();
		}
		#endregion //CreateRenderer

		#region CallbackRender

		protected override void CallbackRender(Infragistics.Web.UI.Framework.CallbackObject callbackObject)
		{
			// Send values back to client to reset values that can change
			// during an update of the control
			callbackObject.ReturnList.Add(Value);
			// The entries carry no names, only a fixed order. Adding, removing or reordering one
			// shifts every later position for whatever reads the list.
			callbackObject.ReturnList.Add(this.RatingImage.ImageCssClass);
			callbackObject.ReturnList.Add(this.RatingImage.SelectedImageCssClass);
			callbackObject.ReturnList.Add(this.RatingImage.HoveredImageCssClass);
			callbackObject.ReturnList.Add(this.Average);
			callbackObject.ReturnList.Add(this.VoteCount);
			callbackObject.ReturnList.Add(this.ReadOnly);
            
		}
		#endregion //CallbackRender

		#region TrackViewState

		/// <summary>
		/// Overrides to start tracking view state changes of the control and its child objects.
		/// </summary>
		protected override void TrackViewState()
		{
			base.TrackViewState();

			// Child objects not created yet are skipped here. Their getters start tracking when
			// they are created.
			if (this._baseImage != null)
				((IStateManager)(this._baseImage)).TrackViewState();
			if (this._images != null)
				((IStateManager)(this._images)).TrackViewState();
			if (this._autoPostBackFlags != null)
				((IStateManager)(this._autoPostBackFlags)).TrackViewState();
		}
		#endregion //TrackViewState

		#region SaveViewState
		/// <summary>
		/// Overrides to save changes to the control made after the page has been posted back to server and before this control is rendered on the client.
		/// </summary>
		/// <returns></returns>
		protected override object SaveViewState()
		{
			// The four slots are positional and must stay in the same order as in LoadViewState:
			// base state, images, base image, flags. The fields are checked so that saving does
			// not create objects only to store null.
			return new ArrayList()
			{
				base.SaveViewState(),
				_images != null ? ((IStateManager)(this.CustomImages)).SaveViewState() : null,
				_baseImage != null ? ((IStateManager)(this.RatingImage)).SaveViewState() : null,
				_autoPostBackFlags != null ? ((IStateManager)(this.AutoPostBackFlags)).SaveViewState() : null
			};
		}
		#endregion //SaveViewState

		#region LoadViewState
		/// <summary>
		/// Overrides to load the view state saved by SaveViewState.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadViewState(object savedState)
		{
			// The state is the four-slot ArrayList built by SaveViewState. A null slot means that
			// object had nothing saved.
			ArrayList state = (ArrayList)savedState;

			base.LoadViewState(state[0]);
			// Going through the property creates the collection before its state is loaded into
			// it.
			if (state[1] != null)
				((IStateManager)(this.CustomImages)).LoadViewState(state[1]);
			if (state[2] != null)
				((IStateManager)(this.RatingImage)).LoadViewState(state[2]);
			if (state[3] != null)
				((IStateManager)(this.AutoPostBackFlags)).LoadViewState(state[3]);

		}
		#endregion //LoadViewState

		#region ItemState

		/// <summary>
		/// States of a rating item, numbered as the image collection's CssClasses reads them.
		/// </summary>
		internal static class ItemState
		{
			internal const int Empty = 0;
			internal const int Selected = 1;
			internal const int Hovered = 2;
		}

		#endregion //ItemState

		#region RatingStyleMarker

		/// <summary>
		/// The parts of the rating markup that RatingRenderer writes, each mapped to the style role
		/// that gives its class name.
		/// </summary>
		internal static class RatingStyleMarker
		{
			internal const WebRatingRoles Rating = WebRatingRoles.Control;
			internal const WebRatingRoles Disabled = WebRatingRoles.ControlDisabled;
			internal const WebRatingRoles HorImage = WebRatingRoles.ImageSpan;
			internal const WebRatingRoles VertImage = WebRatingRoles.ImageSpanVert;
			internal const WebRatingRoles EmptyState = WebRatingRoles.EmptyContainer;
			internal const WebRatingRoles SelectedState = WebRatingRoles.SelectedContainer;
			internal const WebRatingRoles HoveredState = WebRatingRoles.HoveredContainer;
			internal const WebRatingRoles RatingImage = WebRatingRoles.EmptyImg;
			internal const WebRatingRoles RatingImageSelected = WebRatingRoles.SelectedImg;
			internal const WebRatingRoles RatingImageHovered = WebRatingRoles.HoveredImg;
			internal const WebRatingRoles RatingImageDisabled = WebRatingRoles.DisabledEmptyImg;
			internal const WebRatingRoles RatingImageDiabledSelected = WebRatingRoles.DisabledSelectedImg;
		}

		#endregion //RatingStyleMarker
	}
	#endregion //WebRating Class

    #region RatingRatedEventArgs Class

    ///<summary>
    ///Provides data for the Rated event of the WebRating control. 
    ///</summary>
    ///<remarks>
    /// <para class="body">
    /// Use the data in this class to determine how to respond to a user's interaction with a value in the rating item series.  Because the WebRating control can be used to provide visual feedback, this event may not specifically indiciate that the rating changed, but indicates that the user interacted with the rating item series.
    /// </para>
    ///</remarks>
    public class RatingRatedEventArgs : System.EventArgs
    {
        private double _previousValue;
        private double _newValue;

        /// <summary>
        /// Creates a new instance of the RatingRatedEventArgs class.
        /// </summary>
        public RatingRatedEventArgs( double PreviousValue, double NewValue)
        {
            this._previousValue = PreviousValue;
            this._newValue = NewValue;
        }
        
        /// <summary>
        /// The previous value of the WebRating control.
        /// </summary>
        public double PreviousValue { get { return _previousValue; } }

        /// <summary>
        /// The value that the WebRating was changed to.
        /// </summary>
        public double NewValue { get { return _newValue; } }
    }
    
    #endregion //RatingRatedEventArgs Class
}
