/*
 * Holds the settings of a resize handle: alt text, image, enabled flag, minimum and maximum sizes
 * and a CSS class. Each setting is stored through GetValue/SetValue under a short key with its own
 * default. IsEmpty compares every setting with its default so that an unchanged resizer counts as
 * empty, and ToString then shows an empty string instead of a has-data label.
 */
using System;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Represents a resizer.
	/// </summary>
	public class Resizer : ObjectBase




	{
		#region Initialization

		/// <summary>
		/// Contructor.
		/// </summary>
		public Resizer(bool trackViewState) : base(trackViewState) {}
		#endregion //Initialization

		#region Properties

		#region Public

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_AltText" ), 
		DefaultValue( DefaultAlt )]
		public string AltText
		{
			// Defaults to the DefaultAlt marker instead of real text; GetToolTip replaces that
			// marker with "Resize Handle".
			get { return this.GetValue( defaultAltID, DefaultAlt ); }
			set {this.SetValue( defaultAltID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_ImageUrl" ), 
		DefaultValue( "" ), 
		Editor( typeof( System.Web.UI.Design.UrlEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		public string ImageUrl
		{
			get { return this.GetValue( imageUrlID, String.Empty ); }
			set { this.SetValue( imageUrlID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_Enabled" ), 
		DefaultValue( false ) ]
		public bool Enabled
		{
			get { return this.GetValue( enabledID, false ); }
			set { this.SetValue( enabledID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_MinWidth" ), 
		DefaultValue( 0 ) ]
		public int MinWidth
		{
			get { return this.GetValue( minWidthID, 0 ); }
			set { this.SetValue( minWidthID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_MinHeight" ), 
		DefaultValue( 0 ) ]
		public int MinHeight
		{
			get { return this.GetValue( minHeightID, 0 ); }
			set { this.SetValue( minHeightID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_MaxWidth" ), 
		DefaultValue( 2000 ) ]
		public int MaxWidth
		{
			// The 2000 default is repeated as a literal in IsEmpty and in the attribute, so
			// changing one without the others makes a default resizer look non-empty.
			get { return this.GetValue( maxWidthID, 2000 ); }
			set { this.SetValue( maxWidthID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription( "LD_Resizer_P_MaxHeight" ), 
		DefaultValue( 2000 ) ]
		public int MaxHeight
		{
			get { return this.GetValue( maxHeightID, 2000 ); }
			set { this.SetValue( maxHeightID, value ); }
		}

		[ NotifyParentProperty( true ), 
		LocalizedDescription("LD_Resizer_P_CssClass"), 
		DefaultValue( "" )]
		public string CssClass
		{
			get { return this.GetValue( cssClassID, String.Empty ); }
			set { this.SetValue( cssClassID, value ); }
		}


		#endregion //Public


		#region Private\Internal
		internal string GetToolTip()
		{
			string tt = this.AltText;
			// Uses an ordinal string comparison, so only the exact text "[Default]" is replaced.
			return tt.Equals(DefaultAlt) ? "Resize Handle" : tt;
		}

		/// <summary>
		/// Overridden. Returns a value indicating whether the object is empty and should not be serialized.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// When the base IsDataPossible is false the object counts as empty without reading
				// any setting.
				if (!this.IsDataPossible)
					return true;

				return this.AltText.Equals(DefaultAlt) &&
					   this.ImageUrl.Length == 0 &&
					   this.Enabled == false &&
					   this.MinHeight == 0 &&
					   this.MinWidth == 0 &&
					   this.MaxHeight == 2000 &&
					   this.MaxWidth == 2000 &&
					   this.CssClass.Length == 0;
			}
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		public override string ToString()
		{
			if (this.IsEmpty)
				return string.Empty;

			// Falls back to "(Has Data)" when the localized string is null or empty.
			string hasData = SR.GetString("LD_HasData");
			return hasData != null && hasData.Length > 0 ? hasData : "(Has Data)";
		}

		#endregion //Private\Internal

		#endregion //Properties

		#region Constants

			//Private
			private const string imageUrlID							= "I";
			/// <summary>
			/// Each setting has its own key, and all eight keys differ, so no two settings share a
			/// stored value.
			/// </summary>
			private const string defaultAltID						= "A";
			private const string enabledID							= "E";
			private const string minWidthID							= "W";
            private const string minHeightID                        = "H";
            private const string maxWidthID         				= "W2";
			private const string maxHeightID						= "H2";
			private const string cssClassID							= "C";
		#endregion //Constants
		//Internal
		internal const  string DefaultAlt						= "[Default]";

		
	}
}
