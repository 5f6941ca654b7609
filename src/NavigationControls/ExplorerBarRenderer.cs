using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	internal class ExplorerBarRenderer : Infragistics.Web.UI.Framework.RendererBase
	{
		/// <summary>
		/// Overrides base implementation to render navigation control.
		/// </summary>
		/// <param name="writer">Text stream of HTML content to be written.</param>
		protected internal override void RenderContents(HtmlTextWriter writer) 
		{
			// The base output is written first, then Initialize caches the bar and the image
			// folder, which the steps below need.
			base.RenderContents(writer);

			Initialize(writer);

			if (this.DesignMode)
			{

				#region Bind To Data Design Mode 
				this._weBar.SetupItemStyles();

				// Groups are loaded from markup only when no data source is set, so that they are
				// not mixed with items that come from data binding.
				if (this._weBar.Groups.Count > 0
					&& this._weBar.DataSource == null && this._weBar.DataSourceID == string.Empty)
				{
					//Load the baridata items.
					this._weBar.InitializeGroups(this._weBar.Groups);
				}
				#endregion

				//Apply Templates At Design Mode
				foreach(DataTreeNode tnod in this._weBar.InternalTree.AllNodes)
				{
					// Template selection order: a node with its own template id uses the matching
					// named template; otherwise the bar's ItemTemplate; only when neither exists
					// is the node's own default template used.
					if (tnod.TemplateId == string.Empty && this._weBar.ItemTemplate == null)
					{
						tnod.Template.InstantiateIn(tnod.TemplateContainer);
					}
					else if(tnod.TemplateId != string.Empty)
					{
						ItemTemplate tempes = this._weBar.FindTemplateById(tnod.TemplateId);

						if(tempes != null)
						{
							if (tempes.Template != null)
							{
								tempes.Template.InstantiateIn(tnod.TemplateContainer);

								// The container is added to the template's controls so that it
								// takes part in the design surface's control tree before it is
								// data bound.
								tempes.Controls.Add(tnod.TemplateContainer);
							}
						}
					}
					else
					{
						this._weBar.ItemTemplate.InstantiateIn(tnod.TemplateContainer);
					}

					if (tnod != null)
					{
						if (tnod.TemplateContainer != null)
						{
							tnod.TemplateContainer.DataBind();
						}
					}
				}

				// When only one group may be expanded and none has been expanded yet, the first
				// enabled group is opened so the designer shows content.
				if (this._weBar.GroupExpandBehavior == GroupExpandBehavior.SingleExpanded
					&& !this._weBar.Groups.IsExpandedGroupAdded)
				{
					this._weBar.Groups.ExpandFirstEnabledGroup();
				}
			}

			writer.AddAttribute(HtmlTextWriterAttribute.Id, this._weBar.ClientID); 
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "block");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
			
			if (this.DesignMode)
			{
				// Width and height go inline only in the designer; an empty Unit is skipped so
				// that no empty style value is written.
				if (this._weBar.Width != Unit.Empty)
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Width,  this._weBar.Width.ToString());
				}

				if (this._weBar.Height != Unit.Empty)
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Height,  this._weBar.Height.ToString());
				}
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// The whole panel is written by the inner tree inside this div, which carries the
			// client id and clips overflow.
			this._weBar.InternalTree.RenderControl(writer);

			writer.RenderEndTag();
		}
		
		/// <summary>
		/// Initializes this instance of ExplorerBarRenderer.
		/// </summary>
		/// <param name="writer">Text stream of HTML content to be written.</param>
		protected internal virtual void Initialize(HtmlTextWriter writer) 
		{
			_weBar = this.Control as WebExplorerBar;
			
			_baseImageDir = StyleBot.ImageDirectoryResolved();

		}
		#region Private Members

		private WebExplorerBar					_weBar;
		private string							_baseImageDir = null;				// Folder to be used for non-templated images.
		#endregion

	}
}
