/*
 * Two internal rendering controls: a div that writes only its class and style attributes, and an
 * img whose markup is built by hand from its set properties. The div's InnerHtml and InnerText are
 * marked to be skipped by persistence. The image's id is either empty or a freshly generated
 * value, with a prefix chosen by the constructor that was used.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Drawing.Design;
using System.Web.UI.WebControls;


using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Persistence;
using Infragistics.Web.UI.LayoutControls;

namespace Infragistics.Web.UI.NavigationControls
{
	#region IGDiv
	/// <summary>
	/// Div usad para rendering. Expone accesors protegidos de InnerHtml e InnerText para hacerlos "Fileless-friendly"
	/// </summary>
	internal class IGDiv : HtmlGenericControl
	{


		public IGDiv() : base("div")
		{
		}

		[PersistenceIgnore]
		public override string InnerHtml
		{
			get
			{
				return base.InnerHtml;
			}
			set
			{
				base.InnerHtml = value;
			}
		}

		[PersistenceIgnore]
		public override string InnerText
		{
			get
			{
				return base.InnerText;
			}
			set
			{
				base.InnerText = value;
			}
		}

		/// <summary>
		/// Only non-empty class and style are written. Any other Attributes entries, including id,
		/// are dropped from the output.
		/// </summary>
		protected override void RenderAttributes(HtmlTextWriter writer)
		{			

			if (!string.IsNullOrEmpty(this.Attributes["class"]))
			{
				writer.WriteAttribute("class", this.Attributes["class"]);
			}

			if (!string.IsNullOrEmpty(this.Attributes["style"]))
			{
				writer.WriteAttribute("style", this.Attributes["style"]);
			}
		}

	}

	#endregion //IGDiv

	#region IGImage

	/// <summary>
	/// Internal control that is used to render an IMAGE element.
	/// </summary>
	internal class IGImage : Image
	{
		private const string ExpandImagePrefix = "exp";
		private const string CollapseImagePrefix = "clp";

		/// <summary>
		/// isNormalImage stays true only with the parameterless constructor, and it decides whether
		/// ClientID yields a generated id or an empty string.
		/// </summary>
		private bool isExpandImage = true;
		private bool isNormalImage = true;

		#region constructors
		public IGImage(bool isExpandImage)
			: base()
		{
			this.isExpandImage = isExpandImage;
			this.isNormalImage = false;
		}

		public IGImage()
			: base()
		{
		}
		#endregion // constructors

		#region properties
		public override string ClientID
		{
			get
			{
				if (!this.isNormalImage)
				{
					// Each read hashes a new GUID's text and formats the hash as hex, so two reads
					// of ClientID give different values, such as "exp" followed by up to eight hex
					// digits.
					string hashCode = System.Guid.NewGuid().ToString().GetHashCode().ToString("x");

					if (!this.isExpandImage)
					{
						return CollapseImagePrefix + hashCode;
					}

					return ExpandImagePrefix + hashCode;
				}

				// Normal images report an empty id, so Render writes no id attribute.
				return String.Empty;
			}
		}

		public override String ID
		{
			get
			{
				// Returns the generated ClientID rather than the value stored by the setter.
				return ClientID;
			}
			set
			{
				base.ID = value;
			}
		}
		#endregion //properties

		#region functions
		protected override void Render(HtmlTextWriter writer)
		{
			if (!String.IsNullOrEmpty(this.ID))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ID);
			}

			// Src is written even when ImageUrl is empty.
			writer.AddAttribute(HtmlTextWriterAttribute.Src, this.ImageUrl);

			if (!String.IsNullOrEmpty(this.AlternateText))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.AlternateText);
			}

			if (!String.IsNullOrEmpty(this.CssClass))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
			}

			if (!String.IsNullOrEmpty(this.ToolTip))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Title, this.ToolTip);
			}

			// Flattens Style into an inline declaration list: width=10px and height=5px give
			// "width:10px;height:5px;".
			StringBuilder style = new StringBuilder();
			foreach (string key in Style.Keys)
			{
				style.Append(key + ":" + Style[key] + ";");
			}

			if (style.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Style, style.ToString());
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();
		}
		#endregion // functions
	}

	#endregion //IGImage
}
