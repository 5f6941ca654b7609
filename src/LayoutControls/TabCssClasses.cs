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
	/// <summary>
	/// CSS class names for the control parts, kept in the owning WebTab under "CSS0".."CSS5"; a
	/// null owner makes this a read-only empty object.
	/// </summary>
	public class TabCssClasses 
	{
		/// <summary>
		/// Ids must stay "CSS" plus consecutive numbers from 0, because Reset and IsEmpty rebuild
		/// them as "CSS" + i.
		/// </summary>
		private const string CssClassID = "CSS0";
		private const string HeaderHolderCssClassID = "CSS1";
		private const string TabsHolderWithoutScrollCssClassID = "CSS2";
		private const string TabsHolderWithScrollCssClassID = "CSS3";
		private const string TabsHolderInnerWithScrollCssClassID = "CSS4";
		private const string OverlappingTabsCssClassID = "CSS5";

		/// <summary>
		/// Must equal the number of "CSS" ids; a smaller count would leave later classes out of
		/// Reset and IsEmpty.
		/// </summary>
		private	const int NumberOfProps	= 6;

		private WebTab _owner;

		internal TabCssClasses (WebTab owner)		
		{
			_owner = owner;
		}
		
		public override string ToString ()
		{
			if ( IsEmpty )
				return string.Empty;

			// Designer display text: empty when nothing is set, otherwise the localized marker, or
			// "(Has Data)" if the resource is missing.
			string text = SR.GetString( "LD_HasData" );
			return ( text != null && text.Length > 0 ? text : "(Has Data)" );
		}

		/// <summary>
		/// Gets/Sets the CSS class for the control
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_CssClass")]	
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string CssClass
		{
			get { return GetValue( CssClassID ); }
			set { SetValue( CssClassID, value ); }
		}

		/// <summary>
		/// Gets/Sets the CSS Class used for the tab strip. Tab strip holds the buttons that bring the panels into view.
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_HeaderHolderCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string HeaderHolderCssClass
		{
			get { return GetValue( HeaderHolderCssClassID ); }
			set { SetValue( HeaderHolderCssClassID, value ); }
		}

		/// <summary>
		/// Gets/Sets the CSS class used for the container of tabs (when scrolling is disabled)
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_TabsHolderWithoutScrollCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TabsHolderWithoutScrollCssClass
		{
			get { return GetValue( TabsHolderWithoutScrollCssClassID ); }
			set { SetValue( TabsHolderWithoutScrollCssClassID, value ); }
		}


		/// <summary>
		/// Gets/Sets the CSS class used for the container of tabs (when scrolling is enabled)
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_TabsHolderWithScrollCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TabsHolderWithScrollCssClass
		{
			get { return GetValue( TabsHolderWithScrollCssClassID ); }
			set { SetValue( TabsHolderWithScrollCssClassID, value ); }
		}

		
		/// <summary>
		/// Gets/Sets the CSS class for the inner tag of the tabs' container (when scrolling is enabled)
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_TabsHolderInnerWithScrollCssClass")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string TabsHolderInnerWithScrollCssClass
		{
			get { return GetValue( TabsHolderInnerWithScrollCssClassID ); }
			set { SetValue( TabsHolderInnerWithScrollCssClassID, value ); }
		}

		/// <summary>
		/// Gets/Sets the CSS class for overlapped tabs 
		/// </summary>
		[LocalizedDescription("LD_TabCssClasses_P_OverlappingTabsCssClassID")]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public string OverlappingTabsCssClass
		{
			get { return GetValue( OverlappingTabsCssClassID ); }
			set { SetValue( OverlappingTabsCssClassID, value ); }
		}

		internal string GetValue( string id )
		{
			// Unset classes read as an empty string, never null, so callers may test Length
			// directly.
			return ( _owner != null ? _owner.GetSubValue( id, string.Empty ) : string.Empty );
		}
		
		internal void SetValue( string id,  string val )
		{
			if ( _owner != null )
				_owner.SetSubValue( id, val );
		}

		/// <summary>
		/// Resets properties which belong TabCssClasses class to a default value. 
		/// </summary>
		public void Reset()
		{
			if ( _owner == null )
				return;

			// Writes only entries that hold a value, leaving default ones untouched in the owner.
			for ( int i = 0; i < NumberOfProps; i++ )
				if ( GetValue("CSS" + i).Length > 0 )
					SetValue("CSS" + i, string.Empty);		
		}
		/// <summary>
		/// If all properties are equal to the default state, the function returns true, otherwise - false
		/// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				if ( _owner == null )
					return true;

				// Any non-empty class makes the object non-empty, so the designer persists it.
				for ( int i = 0; i < NumberOfProps; i++ )				
					if ( GetValue( "CSS" + i ).Length > 0 )
						return false;				

				return true;
			}
		}
	}
}
