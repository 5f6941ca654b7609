using System.Text;
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Class representing the caption area properties.
    /// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class CaptionArea : UIObject
	{

        /// <summary>
        /// Gets or sets the caption text for the area.
        /// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_CaptionAreaText")]
		[DefaultValue("")]
        public string Text
        {
            get
            {
                return GetValue(1, "");
            }
            set
            {
                this.SetValue(1, value);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the caption should be visible.
        /// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_CaptionAreaVisible")]
		[DefaultValue(false)]
		public bool Visible
		{
			get
			{
				// The default is false, so a caption is hidden unless it is turned on.
				return GetValue<bool>(ClientUIFlags.Visible, false, ClientUIFlagType.DefaultableBoolean);
			}
			set
			{
				if (value)
					SetValue(ClientUIFlags.Visible, DefaultableBoolean.True);
				else
					SetValue(ClientUIFlags.Visible, DefaultableBoolean.False);
			}
		}

		#region Overriden Methods

		/// <summary>
		/// Method that is used to serialize the client properties of the control to be used during the post back operations.
		/// This method should be overriden by any class that wishes to chnage to implementation.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// The hidden state is written explicitly, so the client gets a value even when Visible
			// was never set.
			if (!Visible)
				this.SetValue(ClientUIFlags.Visible, DefaultableBoolean.False);
			base.SaveClientProperties();
		}

        /// <summary>
        /// Returns the number of persisted properties of the object
        /// </summary>
		protected override int PropCount
		{
			get
			{
				// Two persisted slots: the text at index 1 and the flags.
				return 2;
			}
		}

		/// <summary>
		/// Returns a text representation of the CaptionArea object.
		/// </summary>
		public override string ToString()
		{
			// Nothing is shown when the caption is hidden and has no text.
			if (!Visible && Text.Length == 0)
				return string.Empty;
			else
				return SR.GetString("LD_HasData");
		}
		#endregion
	}
}
