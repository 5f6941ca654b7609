#region Using directives

using System.ComponentModel;
using Infragistics.Web.UI.Framework;
using System.Web.UI;

#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// ColumnFilteringSetting class.
	/// Settings object for column filtering properties used to control how a column will be filtered.
	/// </summary>
	public class ColumnFilteringSetting : ColumnEditSetting
	{

        #region Fields
        /// <summary>
        /// ID to the ViewState that hold <see cref="DisabledCssClass"/> property.
        /// </summary>
        private const string FILTERSETTINGSDISABLEDCSSCLASS = "P0";

		/// <summary>
		/// These three values are plain fields, not view state, so changes made at run time are not
		/// kept across postbacks.
		/// </summary>
		private string _beforeFilterAppliedImageUrl;
		private string _beforeFilterAppliedAltText;
		private string _afterFilterAppliedImageUrl;

        /// <summary>
        /// P0 to P2 are the view-state slots for DisabledCssClass, UniqueValueCasing and
        /// NullValueText.
        /// </summary>
        private const string UNIQUEVALUECASING = "P1";
        private const string NULLVALUESTRING = "P2";

        #endregion //Fields

        #region Constructors

        #region ColumnFilteringSetting
		/// <summary>
		/// Default constructor. Initializes an instance of this class.
		/// </summary>
        public ColumnFilteringSetting()
		{
		}
		#endregion //ColumnFilteringSetting

		#region ColumnFilteringSetting - OM

		/// <summary>
		/// Initializes an instance of the ColumnFilteringSetting class
		/// </summary>
		/// <param name="grid"></param>
		public ColumnFilteringSetting(WebDataGrid grid)
			: base(grid)
		{
		}
		#endregion //ColumnFilteringSetting - OM

		#region ColumnFilteringSetting - OM
		/// <summary>
		/// Initializes an instance of the ColumnFilteringSetting class
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="columnKey"></param>
		public ColumnFilteringSetting(WebDataGrid grid, string columnKey)
			: base(grid)
		{
			this.ColumnKey = columnKey;
		}
		#endregion //ColumnFilteringSetting - OM

        #endregion

        #region Properties

        #region Public

            #region Enabled
        /// <summary>
		/// Gets/sets whether the object can be edited and will render the user interface in read mode.
		/// </summary>
		[DefaultValue(true)]
		[LocalizedDescription("LD_P_CFS_Enabled")]
		public bool Enabled
		{
			// Enabled is the inverse of ReadOnly and stores nothing of its own.
			get { return !ReadOnly; }
			set { ReadOnly = !value; }
		}
            #endregion //Enabled

            #region Hide ReadOnly

        // Hidden since it represents the same thing as the Enabled property.
        /// <summary>
        /// Determines whether the object can be edited and will render the user interface in read mode.
        /// </summary>
        /// <value>True if the ui is in read only mode and false if the object can be edited.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]        
        [LocalizedDescription("LD_P_ReadOnly")]
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set { base.ReadOnly = value; }
        }
            #endregion //Hide ReadOnly

			#region BeforeFilterAppliedImageUrl
		/// <summary>
		/// Gets or sets the URL, relative to the site directory, of an image for
		/// indicating visually that the column is not yet filtered.
		/// </summary>
		[LocalizedDescription("LD_P_BeforeFilterAppliedImageUrl")]
		[DefaultValue("igg_Filter.gif")]
		[NotifyParentProperty(true)]
		public string BeforeFilterAppliedImageUrl
		{
			get
			{
				// Length is never below zero, so only null falls back to the default; an empty
				// string is kept.
				if (this._beforeFilterAppliedImageUrl == null || this._beforeFilterAppliedImageUrl.Length < 0)
				{
					this._beforeFilterAppliedImageUrl = "igg_Filter.gif";
				}

				return this._beforeFilterAppliedImageUrl;
			}
			set
			{
				this._beforeFilterAppliedImageUrl = value;
			}
		}
			#endregion //BeforeFilterAppliedImageUrl

			#region BeforeFilterAppliedAltText
		/// <summary>
		/// Gets or sets the text to use when the the column is not yet filtered.
		/// </summary>
		[DefaultValue("Filter Not Applied")]
		[LocalizedDescription("LD_P_BeforeFilterAppliedAltText")]
		[NotifyParentProperty(true)]
		public string BeforeFilterAppliedAltText
		{
			get
			{
				if (this._beforeFilterAppliedAltText == null || this._beforeFilterAppliedAltText.Length < 0)
				{
					// The default text is localized and cached in the field on first read.
					this._beforeFilterAppliedAltText = SR.GetString("LD_P_FilterNotAppToolTip");
				}
				return this._beforeFilterAppliedAltText;
			}
			set
			{
				this._beforeFilterAppliedAltText = value;
			}
		}
			#endregion //BeforeFilterAppliedAltText

			#region AfterFilterAppliedImageUrl
		/// <summary>
		/// Gets or sets the URL, relative to the site directory, of an image for
		/// indicating visually that the column is filtered.
		/// </summary>
		[LocalizedDescription("LD_P_AfterFilterAppliedImageUrl")]
		[NotifyParentProperty(true)]
		[DefaultValue("igg_FilterApplied.gif")]
		public string AfterFilterAppliedImageUrl
		{
			get
			{
				if (this._afterFilterAppliedImageUrl == null || this._afterFilterAppliedImageUrl.Length < 0)
				{
					this._afterFilterAppliedImageUrl = "igg_FilterApplied.gif";
				}

				return this._afterFilterAppliedImageUrl;
			}
			set
			{
				this._afterFilterAppliedImageUrl = value;
			}
		}
			#endregion //AfterFilterAppliedImageUrl

			#region DisabledCssClass

		/// <summary>
		/// Returns/Sets the name of a CSS class to apply to the cell when disabled
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_P_CFS_DisabledCssClass")]
		public string DisabledCssClass
		{
			get
			{
				return this.GetValue(FILTERSETTINGSDISABLEDCSSCLASS, "");
			}
			set
			{
				this.SetValue(FILTERSETTINGSDISABLEDCSSCLASS, value);
			}
		}

			#endregion //DisabledCssClass

            #region UniqueValueCasing

        /// <summary>
        /// Returns/sets a value that determines how the filter list is populated with values.
        /// <remarks>
        /// <para class="body">UniqueValueCasing is used in filter dropdown list initialization.  It determines whether or not to look at
		/// the source column values when building the unique value dropdown.  The default is lowercase unique values.</para>
        /// <para class="body">When the lowercase values are initialized in the initialization of the filter drop down, the original value
        /// is passed as the value for the option element.</para>
		/// <para class="body">The 'Exactly' value will ignore most casing when resolving the drop down items.  In the Excel 2007 filter UI, you
		/// could possibly have a 'B' and a 'b' as drop down items, however, in the internal filtering structure, they would be considered one value.</para>
        /// <para class="body">Changing this setting will only affect newly initialized filter drop downs.</para>
        /// </remarks>
        /// </summary>
        [DefaultValue(typeof(UniqueValueCasing), "Lower")]
        [LocalizedDescription("LD_P_UniqueValueCasing")]
        [LocalizedCategory("LC_Appearance")]
        public UniqueValueCasing UniqueValueCasing
        {
            // The enum is stored boxed; the default is Lower.
            get { return (UniqueValueCasing)this.GetValue(UNIQUEVALUECASING, (object)UniqueValueCasing.Lower); }
            set { this.SetValue(UNIQUEVALUECASING, value); }
        }

            #endregion //UniqueValueCasing

            #region NullValueText
        /// <summary>
        /// Gets/sets the text used to represent a null value in the unique values dropdown.
        /// </summary>
        [LocalizedDescription("LD_P_NullValueString")]
        [DefaultValue(typeof(string), "Null")]
        [LocalizedCategory("LC_Appearance")]
        public string NullValueText
        {
            get { return this.GetValue(NULLVALUESTRING, "Null"); }
            set { this.SetValue(NULLVALUESTRING, value); }
        }

            #endregion //NullValueText

        #endregion //Public

        #endregion //Properties

        #region Base Class Overrides

            #region Private

		#region SaveClientProperties
				/// <summary>
				/// Ovveride of the base class's private method that returns the names and values of the client side properties that this object exposes.
				/// </summary>
		protected override void SaveClientProperties()
		{
			// Client keys: fse for enabled, cfuvc for unique casing, fnvs for null text.
			this.WriteClientOnlyProperty("fse", this.Enabled);
            this.WriteClientOnlyProperty("cfuvc", this.UniqueValueCasing);
            this.WriteClientOnlyProperty("fnvs", this.NullValueText);
			// Image URLs and alt text go to the client only when the grid renders on the client.
			if (this.Grid != null && this.Grid.EnableClientRendering)
			{
				this.WriteClientOnlyProperty("aftImg", this.Grid.RunBot.StyleBot.ResolveImageUrl(this.AfterFilterAppliedImageUrl));
				this.WriteClientOnlyProperty("befImg", this.Grid.RunBot.StyleBot.ResolveImageUrl(this.BeforeFilterAppliedImageUrl));
				// The alt text is written as plain text, not resolved as a URL.
				this.WriteClientOnlyProperty("befAlt", this.BeforeFilterAppliedAltText);
			}

			base.SaveClientProperties();
		}
				#endregion //SaveClientProperties
			#endregion //Private
        #endregion //Base Class Overrides

	}
}
