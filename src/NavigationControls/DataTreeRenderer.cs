/*
 * Renders a hierarchical tree control as nested HTML lists, one list item per node, with expand
 * images, optional connector-line images, check boxes, templates and a hidden data-loading panel.
 * RenderContents first calls Initialize, which stores the tree and builds the image manager; only
 * then does it write the outer div, a hidden focus input, the node lists and the loading panel.
 * RenderNodes and RenderNode call each other recursively, so the nesting of ul and li follows the
 * node hierarchy. DisplayChain is shared state that RenderNode extends and RenderNodeSpace reads
 * during callbacks. The client renderer subclass writes a single placeholder node in place of the
 * server-rendered nodes.
 */
using System;
using System.Web.UI;
using System.Collections.Generic;
using WebControl = System.Web.UI.WebControls.WebControl;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	public class DataTreeRenderer : RendererBase
	{
		/// <summary>
		/// Value of the client marker attribute on the data-loading list, written in
		/// RenderDataLoadingMessage.
		/// </summary>
		internal const string DataLoadingMessageMarker = "DataLoadingMessage";
		
		
		
		/// <summary>
		/// Set in Initialize; every render method below reads it, so Initialize must run before any
		/// of them.
		/// </summary>
		protected WebDataTree _dataTree;
		
		
		
		/// <summary>
		/// Built in Initialize from one of the two image lists plus any check box images; indexed
		/// by GetNodeImageIndex results and by RenderNodeSpace.
		/// </summary>
		protected ImageManager _imageManager;
		
		
		
		
		/// <summary>
		/// Image set used when connector lines are on; GetNodeImageIndex results are positions in
		/// this order, e.g. 2 first, 5 middle, 8 last, 13 single, 16 line.
		/// </summary>
		private static string[] _images1 = new string[] {"igdt_Blank.gif"
														, "igdt_Empty.gif"
														, "igdt_First.gif"
														, "igdt_FirstPlus.gif"
														, "igdt_FirstMinus.gif"
														, "igdt_Middle.gif"
														, "igdt_MiddlePlus.gif"
														, "igdt_MiddleMinus.gif"
														, "igdt_Last.gif"
														, "igdt_LastPlus.gif"
														, "igdt_LastMinus.gif"
														, "igdt_Plus.gif"
														, "igdt_Minus.gif"
														, "igdt_Single.gif"
														, "igdt_SinglePlus.gif"
														, "igdt_SingleMinus.gif"
														, "igdt_Line.gif"
														};
		
		
		
		
		/// <summary>
		/// Image set used without connector lines: position 0 leaf, 1 plus, 2 minus, matching the
		/// non-connector branch of GetNodeImageIndex.
		/// </summary>
		private static string[] _images2 = new string[] {"igdt_Leaf.gif"
														, "igdt_Plus.gif"
														, "igdt_Minus.gif"
														};
		
		private string _baseImageDir;
		
		
		
		/// <summary>
		/// String of '0' and '1' characters, one per ancestor level; read by RenderNodeSpace only
		/// inside a callback.
		/// </summary>
		private string _displayChain;
		
		
		
		/// <summary>
		/// True when CheckBoxMode is not Off; set in Initialize and refreshed in RenderNodes.
		/// </summary>
		private bool _renderCheckBoxes;
		
		
		
		/// <summary>
		/// True when drag or drop is allowed, drop insertion is on and connector lines are off;
		/// selects styling index 20/21 instead of 5/6 for groups and holders.
		/// </summary>
		private bool _applyDragDropCss;

        /// <summary>
        /// Appends the explorer bar classes to the control's class string, skipping any already
        /// present. Example: control "a b", explorer "b c" gives "a b c". Added classes are
        /// appended from last to first, so explorer "c d" on "a" gives "a d c".
        /// </summary>
        private string GetCss()
        {
            string controlCssClass = GetCssClassAttribute(_dataTree.CssClass, 0);

            if (string.IsNullOrEmpty(_dataTree._explorerBarCss))
                return controlCssClass;

            // Splitting on single spaces can give empty entries for doubled spaces; those have
            // length zero and are skipped in both loops.
            string[] addedClasses = _dataTree._explorerBarCss.Split(' ');
            string[] existingClasses = controlCssClass.Split(' ');

            int x;
            int sc = addedClasses.Length;
            int dc = existingClasses.Length;
            for (int i = sc; i-- > 0; )
            {
                // Matching entries are blanked in place; the length check ends the inner scan as
                // soon as the entry has been blanked.
                for (x = dc; x-- > 0 && addedClasses[i].Length > 0; )
                {
                    if (existingClasses[x].Equals(addedClasses[i]))
                        addedClasses[i] = string.Empty;
                }
            }

            for (int i = sc; i-- > 0; )
            {
                if (addedClasses[i].Length > 0)
                    controlCssClass += " " + addedClasses[i];
            }

            return controlCssClass;


        }

        /// <summary>
        /// Writes the whole control: outer div, hidden focus input, client template, then the nodes
        /// or the no-nodes template, then the loading panel. Order matters because HtmlTextWriter
        /// attributes are queued until the next RenderBeginTag.
        /// </summary>
        protected internal override void RenderContents(HtmlTextWriter writer)
        {
            // Clear the AllNodesSnapshot as it will be rebuilt when needed.
            ((WebDataTree)Control).AllNodesSnapshot = null;
            base.RenderContents(writer);

			// Must precede everything below, since it sets _dataTree and _imageManager.
			Initialize(writer);

			if(!DesignMode)
			{
				_imageManager.RenderImages(writer, ClientID);
				NewLine(writer);
			}

            // The class string includes the merged explorer bar classes from GetCss.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, GetCss());			

			// For opera we need to add overflow auto
			// style attribute contents is set only for IE.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");

			if(!DesignMode)
			{
				// write initial style of EXPAND BAR
				writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			}
			
			// Attributes queued above are attached to the outer div opened on the next line; it
			// stays open until the final RenderEndTag.
			base.AddAttributesToRender(writer);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// BUILD the TOP COLLAPSE BAR
			// It's the same height as the bottom bar and its used to get keyboard focus
			// this div must be relative
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "0px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
			// A zero-height relative wrapper so the absolutely positioned input below is placed
			// against it.
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Prepare tabindex
			if(_dataTree.TabIndex != 0)
			{
				// The tree's tab index is moved onto the hidden input, so keyboard focus enters
				// the tree through that input.
				writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, 
				_dataTree.TabIndex.ToString());
			}

			// This input could be absolule or static. Avoid focus problems.
			writer.AddAttribute(HtmlTextWriterAttribute.Title, String.Empty); // This is important due to IE!
			// A button input made invisible by zero opacity, tiny size and negative z-index, yet
			// still focusable.
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "_tree_f_e_");

			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(HtmlTextWriterStyle.MarginTop, "10px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.MarginLeft, "10px");

			// Apply opacity and so on...
			writer.AddStyleAttribute("opacity", "0");
			writer.AddStyleAttribute("filter", "alpha(opacity=0)");

			// A user-agent check picks 1px instead of 0px for width and height.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, RunBot.UserAgent.IsSafari ? "1px" : "0px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, RunBot.UserAgent.IsSafari ? "1px" : "0px");

			writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "1px");
			writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "-1");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Padding, "0px");
			writer.AddStyleAttribute("outline", "0");
			writer.AddStyleAttribute("border", "0px" );

			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			// Closes the input's wrapper div; the outer div is still open.
			writer.RenderEndTag();

			RenderClientSideTemplate(writer);

			// check whether there are nodes in the collection otherwise display no nodes template

			if(_dataTree.Nodes.Count > 0)
			{
				// The true argument adds the no-walk attribute to the top-level list only; nested
				// lists get false from RenderNode.
				RenderNodes(_dataTree.Nodes, writer, true);
			}
			else
			{
				RenderNoNodesTemplate(writer);
			}

			if(!string.IsNullOrEmpty(_dataTree.DataLoadingMessage) || _dataTree.DataLoadingTemplate != null)
			{
				RenderDataLoadingMessage(writer);
			}

			// Closes the outer div opened before the focus wrapper.
			writer.RenderEndTag();
		}

		/// <summary>
		/// Writes nothing here; the client renderer overrides it to emit its placeholder list.
		/// </summary>
		protected virtual void RenderClientSideTemplate(HtmlTextWriter writer)
		{
			
		}


		/// <summary>
		/// Writes id, access key, disabled and title for the outer element; id is written only when
		/// the control has a server ID.
		/// </summary>
		protected override void AddStandardPropertiesToRender(HtmlTextWriter writer)
		{
			if (Control.ID != null)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Id, Control.ClientID);
			}

			// Adding the access key
			string accessKey = Control.AccessKey;
			if (accessKey.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Accesskey, accessKey);
			}

			// Remember: boolean attribute rendering is black magic in the render method.
			// For this reason, we use string constants.

			// if the control is disabled
			if (!Control.Enabled)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			}

			string toolTip = Control.ToolTip;
			if (toolTip.Length > 0)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Title, toolTip);
			}
		}

		
		/// <summary>
		/// Writes a list that starts hidden and absolutely positioned, carrying the loading marker
		/// so it can be found by that value. A template, when set, takes precedence over the plain
		/// message text.
		/// </summary>
		protected virtual void RenderDataLoadingMessage(HtmlTextWriter writer)
		{
			RunBot.AddXAttribute(writer, ClientAttributeMarker, DataLoadingMessageMarker);

			string classname = StyleBot.GetStyleClassString((int)WebDataTreeRoles.DataLoadingContainer);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, classname);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
			writer.AddStyleAttribute(HtmlTextWriterStyle.ListStyleType, "none");

			// Matches the left padding RenderNodes gives nested groups when connector lines are
			// off.
			if(!_dataTree.EnableConnectorLines && _dataTree.NodeIndent > 0)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, 
				string.Format("{0}px", _dataTree.NodeIndent));
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Ul);
			writer.RenderBeginTag(HtmlTextWriterTag.Li);

			// display loading message template
			if(_dataTree.DataLoadingTemplate != null)
			{
				// Clearing first keeps a second render from instantiating the template twice into
				// the same container.
				_dataTree.DataLoadingTemplateContainer.Controls.Clear();
				_dataTree.DataLoadingTemplate.InstantiateIn(_dataTree.DataLoadingTemplateContainer);

				// The container is added to the tree's control collection before DataBind and
				// render, the same order used for the no-nodes template.
				_dataTree.Controls.Add(_dataTree.DataLoadingTemplateContainer);
				_dataTree.DataLoadingTemplateContainer.DataBind();
				_dataTree.DataLoadingTemplateContainer.RenderControl(writer);
			}
			// else display DataLoadingMessage
			else
			{
				string classDataLoadingMessage = StyleBot.GetStyleClassString((int)WebDataTreeRoles.DataLoadingMessage);
				if (!string.IsNullOrEmpty(_dataTree.DataLoadingMessageCssClass))
				{
					// Example: role class "x" and message class "m" give "x m".
					classDataLoadingMessage = string.Format("{0} {1}", classDataLoadingMessage, _dataTree.DataLoadingMessageCssClass);
				}
				writer.AddAttribute(HtmlTextWriterAttribute.Class, classDataLoadingMessage);

				writer.RenderBeginTag(HtmlTextWriterTag.Span);

				writer.Write(_dataTree.DataLoadingMessage);

				writer.RenderEndTag();
			}
			// Closes the li and then the ul opened above.
			writer.RenderEndTag();
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders nothing when no template is set; otherwise instantiates it fresh into its
		/// container, binds and writes it.
		/// </summary>
		protected virtual void RenderNoNodesTemplate(HtmlTextWriter writer)
		{
			if(_dataTree.NoNodesTemplate == null)
			{
				return;
			}

			_dataTree.NoNodesTemplateContainer.Controls.Clear();
			_dataTree.NoNodesTemplate.InstantiateIn(_dataTree.NoNodesTemplateContainer);

			// for some reason we get errors when using NoNodestemplateContainer together 
			// with designtime controls without this line
			_dataTree.Controls.Add(_dataTree.NoNodesTemplateContainer);
			_dataTree.NoNodesTemplateContainer.DataBind();
			_dataTree.NoNodesTemplateContainer.RenderControl(writer);
		}

		
		
		/// <summary>
		/// Stores the tree, computes the drag-drop flag and check box flag, and creates the image
		/// manager. Check box images follow the tree images in the list given to ImageManager.
		/// </summary>
		protected internal virtual void Initialize(HtmlTextWriter writer)
		{
			_dataTree = Control as WebDataTree;
			_baseImageDir = StyleBot.ImageDirectoryResolved();

			_applyDragDropCss = (_dataTree.DragDropSettings.EnableDragDrop ||
				_dataTree.DragDropSettings.AllowDrop) &&
				_dataTree.DragDropSettings.EnableDropInsertion && 
				_dataTree.EnableConnectorLines == false;

			List<string> checkboxImages = new List<string>();

			_renderCheckBoxes = (_dataTree.CheckBoxMode != CheckBoxMode.Off);

			if(_renderCheckBoxes)
			{
				checkboxImages.Add("ig_checkbox_off.gif");
				checkboxImages.Add("ig_checkbox_on.gif");
				checkboxImages.Add("ig_checkbox_partial.gif");
			}

			// construct and render images
			if(_dataTree.EnableConnectorLines)
			{
				// Returns early so the connector-line manager is not replaced by the plain one
				// below.
				_imageManager = new ImageManager(StyleBot.ImageDirectoryResolved(), _images1, checkboxImages);
				return;
			}

			_imageManager = new ImageManager(StyleBot.ImageDirectoryResolved(), _images2, checkboxImages);
		}

		/// <summary>
		/// Holds the ancestor state chain; RenderNode prepends "0" to it when asked to indent
		/// subnodes.
		/// </summary>
		protected internal string DisplayChain
		{
			get
			{
				return _displayChain;
			}

			set
			{
				_displayChain = value;
			}
		}

		internal bool IsAppliedDragDropCss
		{
			get
			{
				return _applyDragDropCss;
			}
		}

		
		
		/// <summary>
		/// Writes one ul for a node collection and an li for each node through RenderNode, which
		/// recurses back here for children. The collection's owner decides whether the group is
		/// hidden, sized or padded.
		/// </summary>
		public virtual void RenderNodes(DataTreeNodeCollection nodes, HtmlTextWriter writer, bool addNoWalkAttribute)
		{	
			_renderCheckBoxes = (_dataTree.CheckBoxMode != CheckBoxMode.Off);

			// group css
			DataTreeNode parentNode = nodes.Owner as DataTreeNode;

			// Children of a collapsed node are written hidden so they can be shown without another
			// request.
			if(parentNode != null && parentNode.Expanded == false)
			{

				// hide ul containding collapsed nodes, except in design mode

				if (_dataTree.RunBot.StyleBot.IsDesignMode)
				{
					// In design mode the children of a collapsed node are not written at all.
					return;

				}

				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
			}

			if(addNoWalkAttribute)
			{
				RunBot.AddXAttribute(writer, ClientAttributeNoWalk, "1");
			}				

			// Index 20 or 5 is passed as the styling index depending on the drag-drop flag set in
			// Initialize.
			string groupClass = GetCssClassAttribute(_dataTree.NodeSettings.GroupCssClass, 
				(_applyDragDropCss ? 20 : 5));

			writer.AddAttribute(HtmlTextWriterAttribute.Class, groupClass);

			// Changing the UI explicitly on client side does not make sense in design mode.
			if (parentNode != null && !this.DesignMode && parentNode.Level == 0)
			{
                bool bHasHeightOrOverflow = false;
				Unit nodeContentsHeight = parentNode.NodeContentsHeight;
                if (!nodeContentsHeight.IsEmpty)
                {
                    // The value is cast to int and written in pixels, so 120.6 becomes "120px".
                    writer.AddStyleAttribute(HtmlTextWriterStyle.Height, string.Format("{0}px", ((int)parentNode.NodeContentsHeight.Value).ToString()));
                    bHasHeightOrOverflow = true;
                }
                else
                {
                    // No secific height on node level -> check the level up (data tree).
                    Unit dataTreeContentsHeight = parentNode.DataTree.NodeContentsHeight;
                    if (!dataTreeContentsHeight.IsEmpty)
                    {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.Height, string.Format("{0}px", ((int)parentNode.DataTree.NodeContentsHeight.Value).ToString()));
                        bHasHeightOrOverflow = true;
                    }
                }

                if (bHasHeightOrOverflow)
                {
				    // With a fixed height the group scrolls vertically and clips horizontally.
				    writer.AddStyleAttribute(HtmlTextWriterStyle.OverflowY, "auto");
                    writer.AddStyleAttribute(HtmlTextWriterStyle.OverflowX, "hidden");
                }
			}


			// if we're not using the old lines style we shouldn't generate node padding
			if(parentNode != null && !_dataTree.EnableConnectorLines && _dataTree.NodeIndent > 0)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.PaddingLeft, 
					string.Format("{0}px", _dataTree.NodeIndent));
			}

			writer.RenderBeginTag(HtmlTextWriterTag.Ul);

			foreach(DataTreeNode node in nodes)
			{
				RenderNode(node, writer, false);
			}
			writer.RenderEndTag();
		}

        /// <summary>
        /// Writes one li: address attribute, optional connector images, expand image, optional
        /// check box, content by one of three paths, then the child list inside the same li.
        /// </summary>
        public virtual void RenderNode(DataTreeNode node, HtmlTextWriter writer, bool identSubnodes)
        {
            // First add attributes to the node holder
            node.Attributes.AddAttributes(writer);

            AddXAttribute(writer, ClientAttributeAddress, ((IObjectBase)node).FullAddress);

            string nodeClass = GetCssClassAttribute(_dataTree.NodeSettings.HolderCssClass, (_applyDragDropCss ? 21 : 6));

            writer.AddAttribute(HtmlTextWriterAttribute.Class, nodeClass);
            // Hidden nodes are still written, with display none.
            if (!node.Visible)
            {
                writer.AddStyleAttribute("display", "none");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Li);

            if (_dataTree.EnableConnectorLines)
            {
                RenderNodeSpace(node, writer);
            }

            RenderNodeExpandImage(node, writer);

			if(_renderCheckBoxes)
			{
				RenderNodeCheckBox(node, writer);
			}

			// Templated node rendered inside a one-cell inline-block table, with the content
			// marker and node class on the cell.
			if(((ITemplatedObject)node).HasTemplate && _dataTree.EnableRenderingTemplatesInTables)
			{
				// The template container gets the tree's page when it has none before it renders.
				if(((ITemplatedObject)node).TemplateContainer.Page == null)
					((ITemplatedObject)node).TemplateContainer.Page = _dataTree.Page;

				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "inline-block");

				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);

				AddXAttribute(writer, ClientAttributeMarker, "dtnContent");
				RenderNodeClass(node, writer);

				if(!string.IsNullOrEmpty(node.ToolTip))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Title, node.ToolTip);
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				((ITemplatedObject)node).TemplateContainer.RenderControl(writer);
				writer.RenderEndTag();

				writer.RenderEndTag();
				writer.RenderEndTag();
			}
			else if(((ITemplatedObject)node).HasTemplate && _dataTree.EnableRenderingTemplatesInTables == false)
			{
				// The div is needed so the DT is compatible with previous versions
				// (Otherwise the node content is rendered directly relative or in a relative TD)
				if(((ITemplatedObject)node).TemplateContainer.Page == null)
					((ITemplatedObject)node).TemplateContainer.Page = _dataTree.Page;

				if(!String.IsNullOrEmpty(node.TemplateId) ||
				   _dataTree.ItemTemplate != null ||
				   node.IsUserDefinedTemplate)
				{
					RenderNodeClass(node, writer);
					
					writer.RenderBeginTag(HtmlTextWriterTag.Div);
					((ITemplatedObject)node).TemplateContainer.RenderControl(writer);
					writer.RenderEndTag();
				}
				else
				{
					((ITemplatedObject)node).TemplateContainer.RenderControl(writer);
				}
			}
			else
			{
                // Icon lookup order: node image, then the parent or leaf image from settings, then
                // the general settings image. Example: a leaf with no image and a leaf image set
                // in settings uses that leaf image and its tooltip.
                string nodeImageUrl = node.ImageUrl;
                string nodeImageToolTip = node.ImageToolTip;
                
				if(string.IsNullOrEmpty(nodeImageUrl))
				{
					if(node.IsEmptyParent || node.HasVisibleChildren)
					{
						nodeImageUrl = _dataTree.NodeSettings.ParentNodeImageUrl;
						nodeImageToolTip = _dataTree.NodeSettings.ParentNodeImageToolTip;
					}
					else
					{
						nodeImageUrl = _dataTree.NodeSettings.LeafNodeImageUrl;
						nodeImageToolTip = _dataTree.NodeSettings.LeafNodeImageToolTip;
					}
				}

				if(string.IsNullOrEmpty(nodeImageUrl))
				{
					nodeImageUrl = _dataTree.NodeSettings.ImageUrl;
					nodeImageToolTip = _dataTree.NodeSettings.ImageToolTip;
				}

				// if image url is configured, render the image
				if(nodeImageUrl.Length > 0)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, 
						StyleBot.ResolveImageUrl(nodeImageUrl));

					writer.AddAttribute(HtmlTextWriterAttribute.Alt, nodeImageToolTip);
					writer.AddAttribute(HtmlTextWriterAttribute.Title, nodeImageToolTip);

					nodeClass = GetCssClassAttribute(_dataTree.NodeSettings.ImageCssClass, 7);

					writer.AddAttribute(HtmlTextWriterAttribute.Class, nodeClass);
					AddXAttribute(writer, ClientAttributeMarker, "dtnIcon");

					writer.RenderBeginTag(HtmlTextWriterTag.Img);
					writer.RenderEndTag();
				}

				RenderNodeClass(node, writer);

				if(!string.IsNullOrEmpty(node.ToolTip))
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Title, node.ToolTip);
				}


				// render whether settings nav url or #
				// this was originally done by setting property navigateurl if not set
				// but we cannot do that here because of our properties overriding

				string url = node.ResolvedNavigateUrl;
				// Node URL first, then settings URL, then "#" so the anchor always has an href.
				if(string.IsNullOrEmpty(url))
				{
					url = _dataTree.NodeSettings.ResolvedNavigateUrl;
				}

				writer.AddAttribute(HtmlTextWriterAttribute.Href, 
					string.IsNullOrEmpty(url) ? "#" : url);
				
				// set target if nav url is set and target
				string target = node.Target;
				if(string.IsNullOrEmpty(target))
				{
					target = _dataTree.NodeSettings.Target;
				}

				if(target != string.Empty)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Target, target);
				}

				// Tabindex -1 removes each link from the tab sequence, leaving the hidden input as
				// the tab stop.
				writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, "-1");
				AddXAttribute(writer, ClientAttributeMarker, "dtnContent");

				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(node.Text);	// Some chars could be encoded by IE in older versions.
				writer.RenderEndTag();
			}

			// Prepends a '0' level to DisplayChain for callers that pass true; RenderNodes itself
			// passes false.
			if(identSubnodes)
			{
				DisplayChain = "0" + DisplayChain;
			}

			// render sub nodes
			if(node.HasChildren)
			{
				// Recursion writes the child ul inside this li, before it is closed below.
				RenderNodes(node.Nodes, writer, false);
			}

			writer.RenderEndTag();
		}		

		
		
		
		/// <summary>
		/// Puts the class string from GetNodeClassForTemplates on the next tag opened.
		/// </summary>
		protected virtual void RenderNodeClass(DataTreeNode node, HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, GetNodeClassForTemplates(node));
		}

		
		
		
		/// <summary>
		/// Builds the node's class string in stages: node plus settings class, then styling indices
		/// 8 and 9 for root nodes, then parent, selected and disabled parts. Example: node "n" and
		/// settings "s" both set give "n s" before styling is applied.
		/// </summary>
		protected virtual string GetNodeClassForTemplates(DataTreeNode node)
		{
			string tempClass;

			// first get the node's css
			string cssClass = node.CssClass;

			// merge with nodeSettings cssClass if node's cssClass is not set
			string cssOverride = _dataTree.NodeSettings.CssClass;

			// prepare class name for the node
			if(string.IsNullOrEmpty(cssClass)) // if node.CssClass is not set
			{
				cssClass = cssOverride;
			}
			else // if node.CssClass is set
			{
				if(!string.IsNullOrEmpty(cssOverride))
				{
					// is both are set, change the class that's get rendered in the page to add both
					cssClass = cssClass + " " + cssOverride;
				}
			}

			// Gather application styling
			cssClass = GetCssClassAttribute(cssClass, 8);

			// Gather application styling for top level nodes
			if(node.Level == 0)
			{
				cssClass = GetCssClassAttribute(cssClass, 9);
			}

			// Node parent -> add application parent style
			if(node.HasChildren || node.IsEmptyParent)
			{
				// Parent classes are appended as a separate space-separated part, not passed
				// through index 8.
				cssClass = cssClass + " " + GetCssClassAttribute(_dataTree.NodeSettings.NodeParentCssClass, 10);
			}

			if(node.Selected)
			{
				tempClass = node.SelectedCssClass;
				cssOverride = _dataTree.NodeSettings.SelectedCssClass;

				// Same merge rule as the base class: node value alone, settings alone, or both
				// joined by a space.
				if(string.IsNullOrEmpty(tempClass))
				{
					tempClass = cssOverride;
				}
				else
				{
					if(!string.IsNullOrEmpty(cssOverride))
					{
						tempClass = tempClass + " " + cssOverride;
					}
				}
				cssClass = cssClass + " " + GetCssClassAttribute(tempClass, 11);
			}

			if(!node.Enabled)
			{
				tempClass = node.DisabledCssClass;
				cssOverride = _dataTree.NodeSettings.DisabledCssClass;

				// Disabled classes follow the same merge rule as the selected classes above.
				if(string.IsNullOrEmpty(tempClass))
				{
					tempClass = cssOverride;
				}
				else
				{
					if(!string.IsNullOrEmpty(cssOverride))
					{
						tempClass = tempClass + " " + cssOverride;
					}
				}

				cssClass = cssClass + " " + GetCssClassAttribute(tempClass, 14);
			}

			return cssClass;
		}

		
		
		
		/// <summary>
		/// Writes one image per ancestor level: a line where that ancestor has a later visible
		/// sibling, a blank otherwise. Root nodes get none except inside a callback.
		/// </summary>
		protected virtual void RenderNodeSpace(DataTreeNode node, HtmlTextWriter writer)
		{
			int level = node.Level;

			// disable indentation characters for a root node
			if(level == 0 && !_dataTree.IsInsideCallback)
			{
				return;
			}

			char[] states;

			string chain = "";
			DataTreeNode tempNode = node.ParentNode;

			// In a callback the ancestors may not be walked, so the stored DisplayChain supplies
			// the states.
			if(_dataTree.IsInsideCallback)
			{
				states = DisplayChain.ToCharArray();
			}
			else
			{
				// Chain is built nearest ancestor first. Example: parent has a next sibling, root
				// grandparent does not, giving "10".
				while(tempNode != null)
				{
					chain += tempNode.NextVisibleNode != null ? "1" : "0";
					tempNode = tempNode.ParentNode;
				}
				states = chain.ToCharArray();
			}

			int count = states.Length;

			// Iterates from the end so the top-most ancestor is drawn first; for "10" that is a
			// blank, then a line.
			for(int i = count - 1; i >= 0; i--)
			{
				bool state = states[i] == '1';

				if(state)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, 
						StyleBot.ResolveImageUrl(_imageManager[16]));
				}
				else
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Src, 
						StyleBot.ResolveImageUrl(_imageManager[0]));
				}

				writer.AddAttribute(HtmlTextWriterAttribute.Alt, string.Empty);
				writer.AddAttribute(HtmlTextWriterAttribute.Title, string.Empty);

				if(!DesignMode)
				{
					if(state)
					{
						// Class holds the image index as text, 16 for line and 0 for blank,
						// outside design mode.
						writer.AddAttribute(HtmlTextWriterAttribute.Class, "16");
					}
					else
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Class, "0");
					}
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
		}

		
		
		
		
		/// <summary>
		/// Writes the expand or connector image picked by GetNodeImageIndex, with alt and title
		/// from the tree's tooltip format strings.
		/// </summary>
		protected virtual void RenderNodeExpandImage(DataTreeNode node, HtmlTextWriter writer)
		{
			int imageIndex = GetNodeImageIndex(node);

			// With both expand images and connector lines off no image is written at all.
			if(_dataTree.EnableExpandImages == false && 
				_dataTree.EnableConnectorLines == false ) 
			{
				return;
			}

			string url = StyleBot.ResolveImageUrl(_imageManager[imageIndex]);
			writer.AddAttribute(HtmlTextWriterAttribute.Src, url);

			string alt = "";
			if(node.HasVisibleChildren || node.IsEmptyParent)
			{
				// if expand images are disabled
				// or the node is a orphan (no these) then do not render expand alt text
				if(_dataTree.EnableExpandImages)
				{
					if(node.Expanded && string.IsNullOrEmpty(_dataTree.CollapseImageToolTip) == false)
					{
						// The tooltip is a format string; {0} is replaced with the node text, e.g.
						// "Collapse {0}" gives "Collapse Fruit".
						alt = string.Format(_dataTree.CollapseImageToolTip, node.Text);
					}
					else if(!node.Expanded && string.IsNullOrEmpty(_dataTree.ExpandImageToolTip) == false)
					{
						alt = string.Format(_dataTree.ExpandImageToolTip, node.Text);

					}
				}
			}
			// Leaves and trees without expand images get an empty alt and title.
			writer.AddAttribute(HtmlTextWriterAttribute.Alt, alt);
			writer.AddAttribute(HtmlTextWriterAttribute.Title, alt);

			if(!DesignMode)
			{
				// Class carries the numeric image index outside design mode.
				writer.AddAttribute(HtmlTextWriterAttribute.Class, imageIndex.ToString());
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();
		}

		
		/// <summary>
		/// The node's check box object writes its own markup.
		/// </summary>
		protected virtual void RenderNodeCheckBox(DataTreeNode node, HtmlTextWriter writer)
		{
			node.CheckBox.Render(writer);
		}

		
		
		/// <summary>
		/// Picks an image position. With connector lines, a lone root gives 13, 14 collapsed or 15
		/// expanded; others start at 2 first, 5 middle or 8 last and add 1 when collapsed or 2 when
		/// expanded. Example: last node, expanded with children, gives 10.
		/// </summary>
		protected virtual int GetNodeImageIndex(DataTreeNode node)
		{
			int imageIndex = 0;

			if(_dataTree.EnableConnectorLines)
			{
				if(node.Level == 0 && _dataTree.Nodes.Count == 1)
				{
					// A lone root with expand images off always shows the single image.
					if(!_dataTree.EnableExpandImages)
					{
						return 13;
					}

					if(node.HasVisibleChildren || node.IsEmptyParent)
					{
						if(node.Expanded)
						{
							return 15; 
						}
						else
						{
							return 14;
						}
					}
					return 13;	// single
				}
				else
				{
					int nodePosition = GetNodePosition(node);
					switch(nodePosition)
					{
						case -1:	// first
							imageIndex = 2;
							break;
						case 0:		// middle
							imageIndex = 5;
							break;
						case 1:		// last
							imageIndex = 8;
							break;
					}

					// Leaves, and any node when expand images are off, keep the bare position
					// image.
					if((!node.HasVisibleChildren && node.IsEmptyParent == false) || ! _dataTree.EnableExpandImages)
					{
						return imageIndex;
					}

					if(node.Expanded)
					{
						imageIndex += 2; // up sign
					}
					else
					{
						imageIndex++; // down sign
					}
				}
			}
			else
			{
				// Without connector lines: 0 leaf, 1 collapsed or collapsed empty parent, 2
				// expanded. An expanded empty parent with no visible children gets 0.
				if(node.IsEmptyParent && !node.Expanded)
				{
					imageIndex = 1; // orphan
				}
				else if(!node.HasVisibleChildren)
				{
					imageIndex = 0; // leaf
				}
				else if(node.Expanded)
				{
					imageIndex = 2; // expanded
				}
				else
				{
					imageIndex = 1; // collapsed
				}
			}

			return imageIndex;
		}

		
		
		/// <summary>
		/// Returns 1 for a node with no next visible sibling, -1 for a root with no previous
		/// visible sibling, 0 otherwise. A node alone among its siblings gets 1, since the
		/// next-sibling test runs first.
		/// </summary>
		protected virtual int GetNodePosition(DataTreeNode node)
		{
			if(node.NextVisibleNode == null)
			{
				return 1;
			}

			if(node.PreviousVisibleNode == null)
			{
				if(node.ParentNode == null)
				{
					return -1;
				}

				// Returns middle for a first child below the root level.
				return 0;
			}

			return 0;
		}

		
		/// <summary>
		/// Passes the class and styling index straight to StyleBot.
		/// </summary>
		private string GetCssClassAttribute(string cssClass, int appStylingIndex)
		{
			return StyleBot.GetCssClassAttribute(cssClass, appStylingIndex);
		}
	}

	
	
	/// <summary>
	/// Writes no server-side nodes; instead emits one list item whose link text is the "${Text}"
	/// placeholder, inside the same outer markup.
	/// </summary>
	public class DataTreeClientRenderer : DataTreeRenderer
	{
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
			// Uses the base layout unchanged; the overrides below change only the node output.
			base.RenderContents(writer);
		}

        /// <summary>
        /// Left empty, so RenderContents writes no node lists when the tree has nodes; the no-nodes
        /// template is still written when it has none.
        /// </summary>
        public override void RenderNodes(DataTreeNodeCollection nodes, HtmlTextWriter writer, bool addNoWalkAttribute)
		{
		}

		/// <summary>
		/// Uses the same group and holder classes and no-walk attribute as RenderNodes, so the
		/// placeholder item matches server-rendered nodes.
		/// </summary>
		protected override void RenderClientSideTemplate(HtmlTextWriter writer)
		{
			string groupClass = StyleBot.GetCssClassAttribute(_dataTree.NodeSettings.GroupCssClass, IsAppliedDragDropCss ? 
				20 : 5);

			writer.AddAttribute(HtmlTextWriterAttribute.Class, groupClass);
			RunBot.AddXAttribute(writer, ClientAttributeNoWalk, "1");
			writer.RenderBeginTag(HtmlTextWriterTag.Ul);

			string nodeClass = StyleBot.GetCssClassAttribute(_dataTree.NodeSettings.HolderCssClass, IsAppliedDragDropCss ? 
				21 : 6);
            
            writer.AddAttribute(HtmlTextWriterAttribute.Class, nodeClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);

			writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, "-1");

			writer.RenderBeginTag(HtmlTextWriterTag.A);
			// Written as literal text; no node value is substituted here.
			writer.Write("${Text}");
			writer.RenderEndTag();

			// Closes the li and then the ul.
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
	}
}
