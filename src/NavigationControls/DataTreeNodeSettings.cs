using System;

using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web.UI.HtmlControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents specific default properties of the data tree.
	/// </summary>
	public class DataTreeNodeSettings : ObjectBase
	{
		#region Client Property Indexes

		/// <summary>
		/// Slot numbers are client array positions; gaps (10 to 12, 14) are left unused here, and
		/// every index must stay below PropCount.
		/// </summary>
		private const int CssClassIndex = 0;
		private const int DisabledCssClassIndex = 1;
		private const int ActiveCssClassIndex = 2;
		private const int HoverCssClassIndex = 3;
		private const int ImageUrlIndex = 4;
		private const int LeafNodeImageUrlIndex = 5;
		private const int TargetIndex = 6;
		private const int NavigateUrlIndex = 7;
		private const int ParentNodeImageUrlIndex = 8;
		private const int SelectedCssClassIndex = 9;
		private const int ImageCssClassIndex = 13;
		private const int HolderCssClassIndex = 15;
		private const int GroupCssClassIndex = 16;
		private const int ImageToolTipIndex = 17;
		private const int LeafNodeImageToolTipIndex = 18;
		private const int ParentNodeImageToolTipIndex = 19;
		private const int NodeParentCssClassIndex = 20;

		#endregion //Client Property Indexes

		#region Public Methods

		#region Client

		/// <summary>
		/// Gets/sets the CSS class for individual tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_CssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String CssClass
		{
			get
			{
				return this.GetValue(CssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(CssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for disabled tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_DisabledCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String DisabledCssClass
		{
			get
			{
				return this.GetValue(DisabledCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(DisabledCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for active tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_ActiveCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String ActiveCssClass
		{
			get
			{
				return this.GetValue(ActiveCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(ActiveCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for hovered tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_HoverCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String HoverCssClass
		{
			get
			{
				return this.GetValue(HoverCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(HoverCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the url to the image for tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_DT_NS_P_ImageUrl")]
		[LocalizedCategory("LC_Appearance")]
		public String ImageUrl
		{
			get
			{
				return this.GetValue(ImageUrlIndex, String.Empty);
			}
			set
			{
				this.SetValue(ImageUrlIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the tool tip for the image of a node.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_ImageToolTip")]
		[LocalizedCategory("LC_Appearance")]
		public String ImageToolTip
		{
			get
			{
				return this.GetValue(ImageToolTipIndex, String.Empty);
			}
			set
			{
				this.SetValue(ImageToolTipIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the url to the image for leaf nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_DT_NS_P_LeafNodeImageUrl")]
		[LocalizedCategory("LC_Appearance")]
		public String LeafNodeImageUrl
		{
			get
			{
				return this.GetValue(LeafNodeImageUrlIndex, String.Empty);
			}
			set
			{
				this.SetValue(LeafNodeImageUrlIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the tool tip for the image of a leaf node.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_LeafNodeImageToolTip")]
		[LocalizedCategory("LC_Appearance")]
		public String LeafNodeImageToolTip
		{
			get
			{
				return this.GetValue(LeafNodeImageToolTipIndex, String.Empty);
			}
			set
			{
				this.SetValue(LeafNodeImageToolTipIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the browser target window where the site defined in 'NavigateUrl' will open.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_Target")]
		[LocalizedCategory("LC_Appearance")]
		public String Target
		{
			get
			{
				return this.GetValue(TargetIndex, String.Empty);
			}
			set
			{
				this.SetValue(TargetIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the URL of the page to navigate to when a leaf node is clicked.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_NavigateUrl")]
		[LocalizedCategory("LC_Appearance")]
		public String NavigateUrl
		{
			get
			{
				return this.GetValue(NavigateUrlIndex, String.Empty);
			}
			set
			{
				this.SetValue(NavigateUrlIndex, value);
			}
		}

		/// <summary>
		/// The actual resolved navigate URL. Here we check to see if the URL begins 
		/// with "~/" and replace it with the virtual application path if it is.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected internal string ResolvedNavigateUrl
		{
			get
			{
				// Only URLs starting with "~/" after trimming are mapped to the application root;
				// others are returned unchanged, untrimmed.
				if ( null != this.NavigateUrl && this.NavigateUrl.Trim( ).IndexOf( "~/" ) == 0 )
					return System.Web.VirtualPathUtility.ToAbsolute( this.NavigateUrl.Trim( ) );
				else
					return this.NavigateUrl;
			}
		}

		/// <summary>
		/// Gets/sets the url to the image for a parent node.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[Editor(typeof(System.Web.UI.Design.UrlEditor), typeof(UITypeEditor))]
		[LocalizedDescription("LD_DT_NS_P_ParentNodeImageUrl")]
		[LocalizedCategory("LC_Appearance")]
		public String ParentNodeImageUrl
		{
			get
			{
				return this.GetValue(ParentNodeImageUrlIndex, String.Empty);
			}
			set
			{
				this.SetValue(ParentNodeImageUrlIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the tool tip for the image of a parent node.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_ParentNodeImageToolTip")]
		[LocalizedCategory("LC_Appearance")]
		public String ParentNodeImageToolTip
		{
			get
			{
				return this.GetValue(ParentNodeImageToolTipIndex, String.Empty);
			}
			set
			{
				this.SetValue(ParentNodeImageToolTipIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for selected tree nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_SelectedCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String SelectedCssClass
		{
			get
			{
				return this.GetValue(SelectedCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(SelectedCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the image.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_ImageCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String ImageCssClass
		{
			get
			{
				return this.GetValue(ImageCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(ImageCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the checkbox holder image.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_HolderCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String HolderCssClass
		{
			get
			{
				return this.GetValue(HolderCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(HolderCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the images representing expand/collapse of child nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_GroupCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String GroupCssClass
		{
			get
			{
				return this.GetValue(GroupCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(GroupCssClassIndex, value);
			}
		}

		/// <summary>
		/// Gets/sets the CSS class for the parent (non-leaf) nodes.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NS_P_NodeParentCssClass")]
		[LocalizedCategory("LC_Appearance")]
		public String NodeParentCssClass
		{
			get
			{
				return this.GetValue(NodeParentCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(NodeParentCssClassIndex, value);
			}
		}

		#endregion //Client

		#endregion //Public Methods

		#region Properties

			#region Private

		/// <summary>
		/// Returns the number of client side properties.
		/// </summary>
		protected override int PropCount
		{
			// Must exceed the highest index above (NodeParentCssClassIndex, 20).
			get { return 21; }
		}

			#endregion //Private
		#endregion //Properties
	}
}
