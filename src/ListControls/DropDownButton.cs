using System;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Drop button images and class; values are stored under two-character keys, which must not
    /// collide with keys used by the base image button.
    /// </summary>
    public class DropDownButton : Infragistics.Web.UI.Framework.DisabledImageButton
    {
        private const string CssClassID = "A1";
        private const string FocusImageUrlID = "B1";

        internal DropDownButton( bool trackViewState )
            : base( trackViewState )
        {
        }

        /// <summary>
        /// Gets or sets the CSS class name used to style the dropbutton.
        /// </summary>
        [ System.ComponentModel.NotifyParentProperty( true ) ]
        [ System.ComponentModel.DefaultValue( "" ) ]
        public virtual string CssClass
        {
            get
            {
                return GetValue( CssClassID, String.Empty );
            }
            set
            {
                SetValue( CssClassID, value );
            }
        }

        /// <summary>
        /// Gets or sets the path to an image to display for the dropbutton in its default state.
        /// </summary>
        [ System.ComponentModel.NotifyParentProperty( true ) ]
        [ System.ComponentModel.DefaultValue( "" ) ]
        public override string ImageUrl
        {
            get
            {
                return base.ImageUrl;
            }
            set
            {
                base.ImageUrl = value;
            }
        }


        /// <summary>
        /// Gets or sets the path to an image to display for the dropbutton in a hover state.
        /// </summary>

        [ System.ComponentModel.DefaultValue( "" ) ]
        [ System.ComponentModel.NotifyParentProperty( true ) ]
        public override string HoverImageUrl
        {
            get
            {
                return base.HoverImageUrl;
            }
            set
            {
                base.HoverImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the url to an image displayed when the button is in its focus state.
        /// </summary>
        [ System.ComponentModel.DefaultValue( "" ) ]
        [ System.ComponentModel.NotifyParentProperty( true ) ]
        public virtual string FocusImageUrl
        {
            get
            {
                return GetValue( FocusImageUrlID, String.Empty );
            }
            set
            {
                SetValue( FocusImageUrlID, value );
            }
        }

        /// <summary>
        /// Gets or sets the path to an image to display for the dropbutton in a pressed state.
        /// </summary>

        [ System.ComponentModel.DefaultValue( "" ) ]
        [ System.ComponentModel.NotifyParentProperty( true ) ]
        public override string PressedImageUrl
        {
            get
            {
                return base.PressedImageUrl;
            }
            set
            {
                base.PressedImageUrl = value;
            }
        }

        /// <summary>
        /// Hidden from designers and IntelliSense but still passes through to the base property.
        /// </summary>
        [ System.ComponentModel.Browsable( false ) ]
        [ System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never ) ]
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


    }

}
