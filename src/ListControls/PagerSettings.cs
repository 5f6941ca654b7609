using System;
using System.ComponentModel;
using System.Text;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{
	#region PagerSettings
	/// <summary>
	/// A class used to specify pager settings on WebDropDown. 
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.InnerProperty)]
	public class PagerSettings : Infragistics.Web.UI.Framework.ObjectBase
	{
		#region Constants and Variables

		/// <summary>
		/// Keys into the owner's RunBot value store; changing them makes values saved under the old
		/// keys unreadable.
		/// </summary>
		private const string NEXT_PAGE_TEXT = "P8";
		private const string PREVIOUS_PAGE_TEXT = "P9";
		private const string FIRST_PAGE_TEXT = "P10";
		private const string LAST_PAGE_TEXT = "P11";
		private const string QUICK_PAGES = "P12";

		WebDropDown _webDropDown;
		#endregion

		#region Constructors
        /// <summary>
        /// This is the constructor for the class
        /// </summary>
        /// <param name="owner"></param>
        public PagerSettings(WebDropDown owner)
        {
            _webDropDown = owner;
        }

		/// <summary>
		/// This is the parameterless constructor for a PagerSettings.
		/// </summary>
		public PagerSettings()
        {
        }

		#endregion Constructors

		#region Properties

		#region Public

		/// <summary>
		/// Gets/sets the pager mode.
		/// This property is of type PagerMode.
		/// The default level is "Numeric".
		/// </summary>
		[DefaultValue(PagerMode.Numeric)]
		[NotifyParentProperty(true)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_DD_P_PagerMode")]
        public PagerMode PagerMode
		{
		    get
		    {
                // Values are stored in the owning drop-down's RunBot, so every property here needs
                // an owner; with the parameterless constructor _webDropDown is null and any access
                // throws.
                return (PagerMode)_webDropDown.RunBot.GetValue(36, PagerMode.Numeric);
            }
            set
            {
                _webDropDown.RunBot.SetValue(36, value);
            }
        }

		/// <summary>
		/// Gets/sets the number of "Page" numbers displayed in the pager. 
		/// This defaults to 0.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_DD_P_QuickPages")]
		[DefaultValue(0)]
		[NotifyParentProperty(true)]
		public int QuickPages
		{
            get
            {
                // Zero is the default, and IsEmpty treats it as unchanged.
                return _webDropDown.RunBot.GetValue(QUICK_PAGES, 0);
            }
            set
            {
                _webDropDown.RunBot.SetValue(QUICK_PAGES, value);
            }
		}

		/// <summary>
		/// Sets or the text that gets 
		/// rendered in the HTML for the
		/// next page button. By default, this setting
		/// is set to &amp;gt;
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("&gt;")]
		[LocalizedDescription("LD_DD_P_NextPageText")]
		[NotifyParentProperty(true)]
		public string NextPageText
		{
            get
            {
                // The defaults are HTML entity text, so they reach the page as the characters >
                // and <, not as markup.
                return _webDropDown.RunBot.GetValue(NEXT_PAGE_TEXT, "&gt;");
            }
            set
            {
                _webDropDown.RunBot.SetValue(NEXT_PAGE_TEXT, value);
            }
		}

		/// <summary>
		/// Sets or gets the text that gets 
		/// rendered in the HTML for the
		/// previous page button. By default, this setting
		/// is set to &amp;lt;
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("&lt;")]
		[LocalizedDescription("LD_DD_P_PreviousPageText")]
		[NotifyParentProperty(true)]
		public string PreviousPageText
		{
            get
            {
                return _webDropDown.RunBot.GetValue(PREVIOUS_PAGE_TEXT, "&lt;");
            }
            set
            {
                _webDropDown.RunBot.SetValue(PREVIOUS_PAGE_TEXT, value);
            }
		}

		/// <summary>
		/// Sets or gets the text that gets 
		/// rendered in the HTML for the
		/// first page button. By default, this setting
		/// is set to &amp;lt;&amp;lt;
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("&lt;&lt;")]
		[LocalizedDescription("LD_DD_P_FirstPageText")]
		[NotifyParentProperty(true)]
		public string FirstPageText
		{
            get
            {
                return _webDropDown.RunBot.GetValue(FIRST_PAGE_TEXT, "&lt;&lt;");
            }
            set
            {
                _webDropDown.RunBot.SetValue(FIRST_PAGE_TEXT, value);
            }
		}

		/// <summary>
		/// Sets or gets the text that gets 
		/// rendered in the HTML for the
		/// last page button. By default, this setting
		/// is set to &amp;gt;&amp;gt;
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("&gt;&gt;")]
		[LocalizedDescription("LD_DD_P_LastPageText")]
		[NotifyParentProperty(true)]
		public string LastPageText
		{
            get
            {
                return _webDropDown.RunBot.GetValue(LAST_PAGE_TEXT, "&gt;&gt;");
            }
			set
            {
                _webDropDown.RunBot.SetValue(LAST_PAGE_TEXT, value);
            }
		}

		/// <summary>
		/// True when no properties have been changed from their default values.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
                // Each comparison must match the default in its getter and DefaultValue attribute;
                // if a default changes here but not there, IsEmpty reports changes that are not
                // real.
                return (this.QuickPages == 0 &&
                    this.PagerMode == PagerMode.Numeric &&
                    this.LastPageText == "&gt;&gt;" &&
                    this.FirstPageText == "&lt;&lt;" &&
                    this.PreviousPageText == "&lt;" &&
                    this.NextPageText == "&gt;");
			}
		}
		#endregion  // Public
		#endregion	// Properties

		#region Methods
		/// <summary>
		/// Converts the PropertyBag instance to a string.
		/// <br/>If the instance contains no changes from default values, and empty string will be returned. 
		/// Otherwise, the return value will be "(Has Data)"
		/// </summary>
		/// <returns>String that represents this instance</returns>
		public override string ToString()
		{
			// An empty string for unchanged settings lets the property grid show the expandable
			// entry as blank.
			if (this.IsEmpty == true)
				return string.Empty;

			// The localized text is used when available; a null or empty resource falls back to
			// the fixed English text.
			string hasData = SR.GetString("LD_HasData");
			if (hasData != null && hasData.Length != 0)
				return hasData;

			return "(Has Data)";
		}
		#endregion Methods

	}
	#endregion
}
