using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.Design;
using Infragistics.Web.UI.EditorControls;
using Infragistics.Web.UI.Framework;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// GUI non extended TextBox editor that serves as grid cell editor
	/// </summary>
	[ToolboxItem(false)]
	public class TextBoxEditor : TextBox
	{
		#region Skinned Properties

		/// <summary>
		/// Gets or sets the background color of the control.
		/// </summary>
		[Editor( "Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )]
		[NotifyParentProperty(true)]
        public override System.Drawing.Color BackColor
        {
            // The override only passes through to the base; it exists so the designer attributes
            // above can apply to this property.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }


		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// </summary>
		[NotifyParentProperty(true)]
		[Editor( "Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

		/// <summary>
        /// Gets or sets the border color of the control.
		/// </summary>
        [NotifyParentProperty(true)]
		[Editor("Infragistics.Web.UI.Design.ColorUITypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public override System.Drawing.Color BorderColor 
		{
			get
			{
				return base.BorderColor;
			}
			set
			{
				base.BorderColor = value;
			}
		}


		/// <summary>
        /// Gets or sets the border width of the control.
		/// </summary>
        [NotifyParentProperty(true)]
		public override Unit BorderWidth 
		{
			// The override only passes through; it exists so that NotifyParentProperty applies to
			// the width.
			get
			{
				return base.BorderWidth;
			}
			set
			{
				base.BorderWidth = value;
			}
		}


		/// <summary>
        /// Gets or sets the border style of the control.
		/// </summary>
        [NotifyParentProperty(true)]
		public override BorderStyle BorderStyle 
		{
			// The override only passes through; it exists so that NotifyParentProperty applies to
			// the style.
			get
			{
				return base.BorderStyle;
			}
			set
			{
				base.BorderStyle = value;
			}
		}

		#endregion
	}
}
