using System;
using System.Data; 
using System.Web; 
using System.Web.Security; 
using System.Web.UI; 
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts; 
using System.Web.UI.HtmlControls; 
using System.ComponentModel;


namespace Infragistics.Web.UI.LayoutControls
{
	// Custom properties of WebTab
	public class TabContentPane 
	{
		// IDs below needs for composition properties
		private const string CssClassID		= "CP0";
		/// <summary>
		/// Ids "CP0".."CP7" must stay consecutive: Reset and IsEmpty build them as "CP" + i.
		/// </summary>
		private const string HolderCssClassID	= "CP1";
		private const string MaxWidthID		= "CP2";
		private const string MinWidthID		= "CP3";
		private const string MaxHeightID		= "CP4";
		private const string MinHeightID		= "CP5";
		private const string AutoSizeID		= "CP6";
		private const string HolderInnerCssClassID = "CP7";

		/// <summary>
		/// Equals the number of "CP" ids; adding a property means raising this count too.
		/// </summary>
		private	const int NumberOfProps	= 8;

		/// <summary>
		/// Values are stored in this WebTab; with a null owner reads give defaults and writes are
		/// dropped.
		/// </summary>
		private WebTab _owner;

		internal TabContentPane (WebTab owner)		
		{
			_owner = owner;
		}
		
		public override string ToString ()
		{
			if ( IsEmpty )
				return string.Empty;

			string text = SR.GetString( "LD_HasData" );
			return ( text != null && text.Length > 0 ? text : "(Has Data)" );
		}
 
		/// <summary>
		/// Gets/Sets the CSS class for the tab content (panel)
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_CssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]		
		public string CssClass
		{
			get { return GetValue( CssClassID ); }
			set { SetValue( CssClassID, value ); }
		}

        /// <summary>
        /// Gets/Sets the CSS class which is used only with IE (paddings issue).
        /// </summary>
		[LocalizedDescription("LD_TabContentPane_P_HolderCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]		
		public string HolderCssClass
		{
			get { return GetValue( HolderCssClassID ); }
			set { SetValue( HolderCssClassID, value ); }
		}

        /// <summary>
        /// Gets/Sets the CSS class for the holder inner tag
        /// </summary>
		[LocalizedDescription("LD_TabContentPane_P_HolderInnerCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty( true )]
		public string HolderInnerCssClass
		{
			get { return GetValue( HolderInnerCssClassID ); }
			set { SetValue( HolderInnerCssClassID, value ); }
		}

		/// <summary>
		/// Gets/Sets the maximum width for the tab content pane
		/// </summary>		
		[LocalizedDescription("LD_TabContentPane_P_MaxWidth")]
		[DefaultValue(0)]
		[NotifyParentProperty( true )]
		public int MaxWidth
		{
			get 
			{ 
				string res = GetValue( MaxWidthID );	
				// An empty stored value means 0, the default.
				return ( res.Length > 0 ? int.Parse( res, System.Globalization.CultureInfo.InvariantCulture ) : 0 );
			}
			set 
			{ 
				string res = String.Empty;

				// Negative widths become 0, and 0 is stored as an empty string, so MaxWidth = -10
				// clears the setting.
				if ( value < 0 )
					value = 0;
 
				if ( value != 0 )
					res = value.ToString( System.Globalization.CultureInfo.InvariantCulture );

				SetValue( MaxWidthID, res );
			}
		}

		/// <summary>
		/// Gets/Sets the minimum width for the tab content pane
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_MinWidth")]
		[DefaultValue(0)]
		[NotifyParentProperty( true )]
		public int MinWidth
		{
			get 
			{ 
				string res = GetValue( MinWidthID );	
				return ( res.Length > 0 ? int.Parse( res, System.Globalization.CultureInfo.InvariantCulture ) : 0 );
			}
			set 
			{ 
				string res = string.Empty;

				// Same clamping as MaxWidth: only positive values are stored, as invariant-culture
				// text.
				if ( value < 0 )
					value = 0;
 
				if ( value != 0 )
					res = value.ToString( System.Globalization.CultureInfo.InvariantCulture );

				SetValue( MinWidthID, res );
			}
		} 

		/// <summary>
		/// Gets/Sets the maximum height for the tab content pane
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_MaxHeight")]
		[DefaultValue(0)]
		[NotifyParentProperty( true )]
		public int MaxHeight
		{
			get 
			{ 
				string res = GetValue( MaxHeightID );	
				return (res.Length > 0 ? int.Parse( res, System.Globalization.CultureInfo.InvariantCulture ) : 0);
			}
			set 
			{ 
				string res = String.Empty;

				// A value of 0 clears the entry rather than storing "0", so IsEmpty stays true.
				if ( value < 0 )
					value = 0;
 
				if ( value != 0 )
					res = value.ToString( System.Globalization.CultureInfo.InvariantCulture);

				SetValue( MaxHeightID, res );
			}
		}

		/// <summary>
		/// Gets/Sets the minimum height for the tab content pane
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_MinHeight")]
		[DefaultValue(0)]
		[NotifyParentProperty( true )]
		public int MinHeight
		{
			get 
			{ 
				string res = GetValue( MinHeightID );	
				return (res.Length > 0 ? int.Parse( res, System.Globalization.CultureInfo.InvariantCulture ) : 0);
			}
			set 
			{ 
				string res = String.Empty;

				// For example MinHeight = 120 stores "120"; MinHeight = 0 or -1 stores an empty
				// string.
				if ( value < 0 )
					value = 0;
 
				if ( value != 0 )
					res = value.ToString( System.Globalization.CultureInfo.InvariantCulture);

				SetValue( MinHeightID, res );
			}
		}

		/// <summary>
		/// Gets/Sets if content pane is auto-sized, i.e. calculates its width and height depending on the content
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_AutoSize")]
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		public bool AutoSize
		{
			get 
			{ 
				// Stored as "1" or empty, so false takes no space and counts as default.
				return GetValue( AutoSizeID ).Length > 0;
			}
			set
			{ 
				SetValue( AutoSizeID, value ? "1" : "" );
			}
		} 

		private TabRoundedBackground _roundedBackground = null;

		/// <summary>
		/// Gets an object that has properties that control the rounded corners
		/// effect of the content pane.
		/// </summary>
		[LocalizedDescription("LD_TabContentPane_P_RoundedBackground")]
		[NotifyParentProperty(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TabRoundedBackground RoundedBackground
		{
			get
			{
				// Created on first read and shares the same owner, so its values sit in the WebTab
				// next to the "CP" ids.
				if (_roundedBackground == null)
					_roundedBackground = new TabRoundedBackground(_owner);

				return _roundedBackground;
			}
		}

		/// <summary>
		/// Determines whether the <b>RoundedBackground</b> object needs to persist its state.
		/// </summary>
		/// <returns>True when some property of the RoundedBackground object differs from its default value.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeRoundedBackground()
		{
			// Never forces creation of the object; if it was never read, it cannot hold anything.
			return (_roundedBackground != null) && !_roundedBackground.IsEmpty;
		}

		/// <summary>
		/// Resets the RoundedBackground property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetRoundedBackground()
		{
			// Skips Reset when nothing is set, which also avoids creating the object just to clear
			// it.
			if (ShouldSerializeRoundedBackground())
				this.RoundedBackground.Reset();
		}

		internal string GetValue( string id )
		{
			return ( _owner != null ? _owner.GetSubValue( id, string.Empty ) : string.Empty );
		}

		internal void SetValue( string id,  string val )
		{
			if ( _owner != null )
				_owner.SetSubValue( id, val );
		}

		/// <summary>
		/// Resets properties which belong TabContentPane class to a default value. 
		/// </summary>
		public void Reset()
		{
			if ( _owner == null )
				return;

			// Only "CP0".."CP7" are cleared here; the rounded background is reset separately
			// below.
			for ( int i = 0; i < NumberOfProps; i++ )
				if ( GetValue("CP" + i).Length > 0 )
					SetValue("CP" + i, string.Empty);

			// Runs even when every "CP" value was already empty, since the background keeps its
			// own values.
			ResetRoundedBackground();
		}

		/// <summary>
		/// If all properties are equal to the default state, the function returns true, otherwise - false
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public  bool IsEmpty
		{
			get
			{
				if ( _owner == null )
					return true;

				for ( int i = 0; i < NumberOfProps; i++ )				
					if ( GetValue( "CP" + i ).Length > 0 )
						return false;							
					
				// The pane is non-empty when the nested rounded background holds data, so the
				// designer still persists it.
				if (ShouldSerializeRoundedBackground())
					return false;

				return true;
			}
		}
	}
}
