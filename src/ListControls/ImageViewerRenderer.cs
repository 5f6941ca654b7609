/*
 * Writes the image viewer's HTML: an outer div carrying the control's id, classes and styles,
 * wrapping a full-size relative div and a fixed-layout table with three rows (top, body, bottom).
 * RenderContents first stores the control and its orientation in fields that every helper reads,
 * then calls the helper for each row, choosing the horizontal or vertical version by orientation.
 * Role-based CSS classes are queued through AddClass, and queued attributes attach to the next tag
 * opened on the writer, so each attribute call must come right before the tag it belongs to.
 * Header, footer and navigation buttons are written only when visible, and each item is written as
 * an anchor holding an img.
 */
using System;
using System.Text;
using Infragistics.Web.UI.Framework;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.ListControls
{
	public class ImageViewerRenderer : RendererBase
	{
		/// <summary>
		/// Set at the start of RenderContents and read by every helper below; a helper called
		/// before RenderContents has run sees null here and the default orientation.
		/// </summary>
		private Infragistics.Web.UI.ListControls.WebImageViewer _imageViewer;
		private Orientation _orientation;

		protected WebImageViewer ImageViewer
		{
			get 
			{ 
				return _imageViewer;
			}
		}

#region Manin Render Cycle Methods
		protected internal override void RenderContents(HtmlTextWriter writer)
		{
			// The control must be a WebImageViewer: the as-cast gives null otherwise, and the next
			// line then throws.
			_imageViewer = this.Control as WebImageViewer;
			_orientation = _imageViewer.Orientation;
			
            // Base content is written before any attribute for the outer div is queued, so none of
            // those attributes can attach to a tag the base writes.
            base.RenderContents(writer);

			// The user's CssClass is held aside and blanked while the root style attributes are
			// queued, then merged into the class list built below and put back once the classes
			// are queued.
			string userclass = _imageViewer.CssClass;
            _imageViewer.CssClass = "";
            AddStyleAttributeToRender(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _imageViewer.ClientID);
			
			if (_orientation == Orientation.Horizontal)
			{
                // Example: with user class "gallery", a visible header and a hidden footer, this
                // builds "gallery " plus the header-divider class plus a trailing space, which
                // Trim removes; AddClass then puts the Control role class in front.
                string classnames = "";
				
				if (userclass.Length > 0) { classnames = userclass + " "; }
				if (_imageViewer.Header.Visible) { classnames = classnames + StyleBot.GetStyleClassString((int)ImageViewerRoles.HeaderDivider) + " "; }
				if (_imageViewer.Footer.Visible) { classnames = classnames + StyleBot.GetStyleClassString((int)ImageViewerRoles.FooterDivider); }

                classnames=classnames.Trim();

                AddClass(writer, ImageViewerRoles.Control, classnames );
			}
			else
			{
                // Unlike the horizontal branch, this string is not trimmed, so a trailing space
                // stays when the header is shown and the footer is not; extra spaces do not change
                // the resulting class list.
                string classnames = "";
				if (userclass.Length > 0) { classnames = userclass + " "; }
				if (_imageViewer.Header.Visible) { classnames = classnames + StyleBot.GetStyleClassString((int)ImageViewerRoles.HeaderDivider_Vert) + " "; }
				if (_imageViewer.Footer.Visible) { classnames = classnames + StyleBot.GetStyleClassString((int)ImageViewerRoles.FooterDivider_Vert); }

				this.AddClass(writer, ImageViewerRoles.Control_Vert, classnames);
			}

			_imageViewer.CssClass = userclass;

			// This outer div receives the id, class and style attributes queued above, because
			// queued attributes go to the next tag opened.
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "relative");
			// Relative positioning makes this full-size div the containing block for any
			// absolutely positioned content inside it.
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			
			//TABLE - top wraper
			
			writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
			writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			// With a fixed table layout, column widths come from the table width and the first row
			// rather than from cell content.
			writer.AddStyleAttribute("table-layout", "fixed");
			
			writer.RenderBeginTag(HtmlTextWriterTag.Table);
			
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			
			// Rows are written in order top, body, bottom; each of the three steps picks its
			// vertical or horizontal helper separately.
			writer.RenderBeginTag(HtmlTextWriterTag.Tbody);

			//Render parts of the Top bounding box.
			if (_orientation == Orientation.Vertical) { RenderVerticalTopRow(writer); }
			else { RenderHorizontalTopRow(writer); }

			//Render main content
			if (_orientation == Orientation.Vertical) { RenderVerticalBody(writer); }
			else { RenderHorizontalBody(writer); }

			//Render parts of the bottom bounding box.
			if (_orientation == Orientation.Vertical) { RenderVerticalBottomRow(writer); }
			else { RenderHorizontalBottomRow(writer); }
			
			
			//Render end of table
			writer.RenderEndTag();// tbody

			// End tags close in reverse order of opening: tbody, then table, then the inner div,
			// then the outer div.
			writer.RenderEndTag();// table
			
			writer.RenderEndTag();// div
			writer.RenderEndTag();// outer div
		}
#endregion // Manin Render Cycle Methods
        
#region Render Find Top Row
        /// <summary>
        /// Render the header row -- tr containing three tds
        /// </summary>
		protected virtual void RenderHorizontalTopRow(HtmlTextWriter writer)
		{
			// The class is queued before the tr opens so it lands on the row, not on the first
			// cell.
			AddClass(writer, ImageViewerRoles.HeaderArea);

			//TR
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			
			// The row has three cells: a corner, an edge cell that holds the header, and the other
			// corner.
			RenderTopLeft(writer);

			// td center
			AddClass(writer, ImageViewerRoles.EdgeTop);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			RenderHeader(writer);
			writer.RenderEndTag();// td

			RenderTopRight(writer);

			writer.RenderEndTag(); //TR
			

		}

        /// <summary>
        /// Render the header Tr and its three tds.
        /// </summary>
		protected virtual void RenderVerticalTopRow(HtmlTextWriter writer )
		{

			//TR
			AddClass(writer, ImageViewerRoles.HeaderArea_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			RenderTopLeft(writer);
			
			// td center
			AddClass(writer, ImageViewerRoles.EdgeTop_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			
			// These styles, together with the class on the next line, attach to the div opened
			// below, not to the td that is already open.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			
			AddClass(writer, ImageViewerRoles.HeaderArea_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			
			RenderHeader(writer);
			
			// In the vertical layout the previous button sits in the top row under the header,
			// which is why the vertical body has only empty side cells.
			RenderVerticalNavigationButton(writer, "prev");

			writer.RenderEndTag();//div
			
			writer.RenderEndTag();// td

			RenderTopRight(writer);

			writer.RenderEndTag(); // TR

		}

		/// <summary>
		/// Renders the header of the ImageViewer
		/// </summary>
		protected virtual void RenderHeader(HtmlTextWriter writer)
		{
			// When the header is hidden nothing is written, and the edge cell that holds it stays
			// empty.
			if (_imageViewer.Header.Visible)
			{
				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.HeaderContentArea);
				}
				else {AddClass(writer, ImageViewerRoles.HeaderContentArea_Vert);}

				RunBot.AddXAttribute(writer, ClientAttributeObject, "header");

				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.HeaderContent);
				}
				else
				{
					AddClass(writer, ImageViewerRoles.HeaderContent_Vert);
				}

				// The header is a one-row table of three cells: an empty left cell, the content
				// cell and an empty right cell, each classed by role and orientation.
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-image:none;");
                
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);

				
					if (_orientation == Orientation.Horizontal)
					{
						AddClass(writer, ImageViewerRoles.HeaderContentLeft);
					}
					else
					{
						AddClass(writer, ImageViewerRoles.HeaderContentLeft_Vert);
					}

					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					writer.RenderEndTag();

					if (_orientation == Orientation.Horizontal)
					{
						AddClass(writer, ImageViewerRoles.HeaderContent);
					}
					else
					{
						AddClass(writer, ImageViewerRoles.HeaderContent_Vert);
					}

					// The content cell is marked as "headerContent" with the no-walk flag set to
					// "y", alongside its role class.
					RunBot.AddXAttribute(writer, 
						new string[]
						{
							ClientAttributeMarker, "headerContent",
							ClientAttributeNoWalk, "y"
						});
					writer.RenderBeginTag(HtmlTextWriterTag.Td);

					// A header template, when present, renders in place of the header text.
					if (_imageViewer.Header.HasTemplate)
					{
						_imageViewer.Header.TemplateContainer.RenderControl(writer);
					}
					else
					{
						string headerText = _imageViewer.Header.Text;
						// In design mode an empty header shows a localized placeholder; at run
						// time empty text writes nothing.
						if (DesignMode && string.IsNullOrEmpty(headerText)) 
						{
							writer.Write(SR.GetString( "WebImageViewerHeader"));
						}
						else
						{
							writer.Write(_imageViewer.Header.Text);
						}
						
						
					}
					
					writer.RenderEndTag(); // td
					if (_orientation == Orientation.Horizontal)
					{
						AddClass(writer, ImageViewerRoles.HeaderContentRight);
					}
					else 
					{
						AddClass(writer, ImageViewerRoles.HeaderContentRight_Vert);
					}

					writer.RenderBeginTag(HtmlTextWriterTag.Td);
					writer.RenderEndTag();
				
				writer.RenderEndTag(); // tr
				writer.RenderEndTag(); // table
				writer.RenderEndTag(); // div
			}
				

		}
#endregion // Render Find Top Row
		
#region Top Row Corners
		/// <summary>
		/// Render the top left corner body of the image viewer.
		/// </summary>
		protected virtual void RenderTopLeft(HtmlTextWriter writer)
		{
			// td left
			if (_orientation == Orientation.Horizontal)
			{
				AddClass(writer, ImageViewerRoles.CornerTopLeft);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.CornerTopLeft_Vert);
			}
			
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();// td
		}

		/// <summary>
		/// Render the top right corner body of the image viewer.
		/// </summary>
		protected virtual void RenderTopRight(HtmlTextWriter writer)
		{
			// td right
			if (_orientation == Orientation.Horizontal)
			{
				AddClass(writer, ImageViewerRoles.CornerTopRight);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.CornerTopRight_Vert);
			}
			
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();// td
		}
        
		/// <summary>
		/// Renders the bottom left corner of the image viewer.
		/// </summary>
		protected virtual void RenderBottomLeft(HtmlTextWriter writer)
		{
			// td left bottom
			if (_orientation == Orientation.Horizontal)
			{
				AddClass(writer, ImageViewerRoles.CornerBottomLeft);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.CornerBottomLeft_Vert);
			}
			
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();// td
		}
		/// <summary>
		/// Renders the image viewer's bottom right corner td
		/// </summary>
		protected virtual void RenderBottomRight(HtmlTextWriter writer)
		{
			// td right bottom
			if (_orientation == Orientation.Horizontal)
			{
				AddClass(writer, ImageViewerRoles.CornerBottomRight);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.CornerBottomRight_Vert);
			}
			
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();// td
		}
#endregion // Render Top Row Corners

#region Middle Rows
		/// <summary>
		/// Render the Middle Row tr. Contains Prev Button, ImageArea, Next Button.
		/// </summary>
		protected virtual void RenderHorizontalBody(HtmlTextWriter writer)
		{
			// Outside Internet Explorer the body row is given full height; in Internet Explorer no
			// height style is added to the row.
			if (!this._runBot.UserAgent.IsIE)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			// The horizontal body row holds the previous-button cell, the image cell and the
			// next-button cell, in that order.
			RenderHorizontalNavigationButton(writer, "prev");
			RenderImages(writer);
			RenderHorizontalNavigationButton(writer, "next");
			writer.RenderEndTag();
		}
		/// <summary>
		/// Render the body of the image viewer in the Tr to the writer.
		/// </summary>
		protected virtual void RenderVerticalBody(HtmlTextWriter writer)
		{
			// Outside Internet Explorer the row gets full width; its side cells are empty edges,
			// since vertical buttons live in the top and bottom rows.
			if (!this._runBot.UserAgent.IsIE)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			}
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			AddClass(writer, ImageViewerRoles.EdgeLeft_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();
			this.RenderImages(writer);
			AddClass(writer, ImageViewerRoles.EdgeRight_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
#endregion // Middle Rows

#region Bottom Rows	
		/// <summary>
		/// Render the bottom Tr and its three tds for horizontal appearances
		/// </summary>
		protected virtual void RenderHorizontalBottomRow(HtmlTextWriter writer)
		{
			// Mirrors the horizontal top row: a corner, an edge cell holding the footer and the
			// other corner.
			AddClass(writer, ImageViewerRoles.FooterArea);
			//TR
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);
			
			RenderBottomLeft(writer);

			// td center
			AddClass(writer, ImageViewerRoles.EdgeBottom);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			RenderFooter(writer);
			writer.RenderEndTag();// td

			RenderBottomRight(writer);

			writer.RenderEndTag();// TR

		}
		
		/// <summary>
		/// Render the bottom Tr and its three tds for vertical appearances
		/// </summary>
		protected virtual void RenderVerticalBottomRow(HtmlTextWriter writer)
		{
			AddClass(writer, ImageViewerRoles.FooterArea_Vert);
			
			//TR
			writer.RenderBeginTag(HtmlTextWriterTag.Tr);

			RenderBottomLeft(writer);
			
			// td center
			AddClass(writer, ImageViewerRoles.EdgeBottom_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Td);
			

			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			
			AddClass(writer, ImageViewerRoles.FooterArea_Vert);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// The next button comes before the footer, the mirror of the top row where the header
			// comes before the previous button.
			RenderVerticalNavigationButton(writer, "next");

			RenderFooter(writer);
			
			writer.RenderEndTag();//div
			
			
			writer.RenderEndTag(); // TD CENTER

			RenderBottomRight(writer);
			
			writer.RenderEndTag(); //TR
		}
		
		/// <summary>
		/// Render the footer content.
		/// </summary>
		protected virtual void RenderFooter(HtmlTextWriter writer)
		{
			// Built like the header; unlike the header there is no design-mode placeholder, so
			// empty footer text writes nothing.
			if (_imageViewer.Footer.Visible)
			{
				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.FooterContentArea);
				}
				else 
				{
					AddClass(writer, ImageViewerRoles.FooterContentArea_Vert);
				}
				
				RunBot.AddXAttribute(writer, ClientAttributeObject, "footer");
				
				writer.RenderBeginTag(HtmlTextWriterTag.Div);
				writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
				writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
                writer.AddAttribute(HtmlTextWriterAttribute.Style, "background-image:none;");
                
				writer.RenderBeginTag(HtmlTextWriterTag.Table);
				writer.RenderBeginTag(HtmlTextWriterTag.Tr);
				
				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.FooterContentLeft);
				}
				else 
				{
					AddClass(writer, ImageViewerRoles.FooterContentLeft_Vert);
				}
				
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				writer.RenderEndTag();

				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.FooterContent);
				}
				else {AddClass(writer, ImageViewerRoles.FooterContent_Vert);}
				RunBot.AddXAttribute(writer, 
					new string[]
					{
						ClientAttributeMarker, "footerContent",
						ClientAttributeNoWalk, "y"
					});
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				if (_imageViewer.Footer.HasTemplate)
				{
					_imageViewer.Footer.TemplateContainer.RenderControl(writer);
				}
				else
				{
					writer.Write(_imageViewer.Footer.Text);
				}
				writer.RenderEndTag();			
				
				if (_orientation == Orientation.Horizontal)
				{
					AddClass(writer, ImageViewerRoles.FooterContentRight);
				}
				else 
				{
					AddClass(writer, ImageViewerRoles.FooterContentRight_Vert);
				}
				writer.RenderBeginTag(HtmlTextWriterTag.Td);
				writer.RenderEndTag();
				
				writer.RenderEndTag();  // tr
				writer.RenderEndTag(); // table
				writer.RenderEndTag(); // div
			}
		}
#endregion // bottom rows
				

		/// <summary>
		/// Renders either the next or previous navigation buttons
		/// </summary>
		protected virtual void RenderHorizontalNavigationButton(HtmlTextWriter writer, string type)
		{
				// This height goes to the outer td opened by either branch below.
				writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
				// Any type other than "next" renders the previous button.
				if (type == "next")
				{
				
					//td
					AddClass(writer, ImageViewerRoles.EdgeRight);
						// Each branch opens four tags (outer td, table, tr, inner td) and leaves
						// them open for the shared closing calls below.
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						
						//table

						writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
						writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
						writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
						writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
						
						writer.RenderBeginTag(HtmlTextWriterTag.Table);
							
							//tr
							writer.RenderBeginTag(HtmlTextWriterTag.Tr);
								//td
								AddClass(writer, ImageViewerRoles.NextButtonArea);
								writer.RenderBeginTag(HtmlTextWriterTag.Td);
								
								// A hidden button still leaves its area cell in place, so the edge
								// column keeps its structure.
								if (_imageViewer.NextButton.Visible)
								{
									// The class is queued just before the button renders, so it
									// applies to the first tag opened through this writer.
									AddClass(writer, ImageViewerRoles.NextButton);
									_imageViewer.NextButton.Render(writer);
								}
						
				}
				else // prev
				{
				
					//td
					AddClass(writer, ImageViewerRoles.EdgeLeft);
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
						
						//table

						writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
						writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
						writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
						writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
						
						writer.RenderBeginTag(HtmlTextWriterTag.Table);
							
							//tr
							writer.RenderBeginTag(HtmlTextWriterTag.Tr);
								//td
								AddClass(writer, ImageViewerRoles.PrevButtonArea);
								writer.RenderBeginTag(HtmlTextWriterTag.Td);
								if (_imageViewer.PreviousButton.Visible)
								{
									AddClass(writer, ImageViewerRoles.PrevButton);
									_imageViewer.PreviousButton.Render(writer);
								}
				}

				// These four calls close the inner td, tr, table and outer td opened by whichever
				// branch ran.
				writer.RenderEndTag();
			
			writer.RenderEndTag();
					
		writer.RenderEndTag();

		writer.RenderEndTag();// td
				
			
		}

		/// <summary>
		/// Renders either the next or previous navigation buttons
		/// </summary>
		protected virtual void RenderVerticalNavigationButton(HtmlTextWriter writer, string type)
		{
			// Unlike the horizontal version, a hidden button here writes nothing at all, and a
			// type other than "next" or "prev" writes nothing either.
			if (type == "next" && ImageViewer.NextButton.Visible)
			{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");

					writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
					writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
					
					writer.RenderBeginTag(HtmlTextWriterTag.Table);
					
					writer.RenderBeginTag(HtmlTextWriterTag.Tr);
						AddClass(writer, ImageViewerRoles.NextButtonArea_Vert);
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
				
						if (_imageViewer.NextButton.Visible)
						{
							AddClass(writer, ImageViewerRoles.NextButton_Vert);
							_imageViewer.NextButton.Render(writer);
						}
						
					writer.RenderEndTag(); // td
				
					writer.RenderEndTag(); // tr
				
				writer.RenderEndTag(); // table

			}
			else if (type == "prev" && ImageViewer.PreviousButton.Visible)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");

					writer.AddAttribute(HtmlTextWriterAttribute.Cellpadding, "0");
					writer.AddAttribute(HtmlTextWriterAttribute.Cellspacing, "0");
					
					writer.RenderBeginTag(HtmlTextWriterTag.Table);
					
					writer.RenderBeginTag(HtmlTextWriterTag.Tr);
						AddClass(writer, ImageViewerRoles.PrevButtonArea_Vert);
						writer.RenderBeginTag(HtmlTextWriterTag.Td);
				
						if (_imageViewer.PreviousButton.Visible)
						{
							AddClass(writer, ImageViewerRoles.PrevButton_Vert);
							_imageViewer.PreviousButton.Render(writer);
						}
						
					writer.RenderEndTag(); // td
				
					writer.RenderEndTag(); // tr
				
				writer.RenderEndTag(); // table

			}
		}

		/// <summary>
		/// Renders the images to the container
		/// </summary>
		protected virtual void RenderImages(HtmlTextWriter writer)
		{
			// These sizes and the class queued next attach to the td opened below.
			writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
			writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");

			if (_orientation == Orientation.Vertical)
			{
				AddClass(writer, ImageViewerRoles.ImageAreaContainer_Vert);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.ImageAreaContainer);
			}
	
			writer.RenderBeginTag(HtmlTextWriterTag.Td);

			

			if (_orientation == Orientation.Horizontal)
			{
				AddClass(writer, ImageViewerRoles.ImageArea);
			}
			else
			{
				AddClass(writer, ImageViewerRoles.ImageArea_Vert);
			}
			// The image area div is marked "imageArea"; in horizontal mode nowrap keeps the images
			// on one line, and hidden overflow clips items that lie outside the visible area.
			AddXAttribute(writer, ClientAttributeMarker, "imageArea");
			if (_orientation == Orientation.Horizontal)
			{
				writer.AddStyleAttribute(HtmlTextWriterStyle.WhiteSpace, "nowrap");
			}
            writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "hidden");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);

			// Items are written in collection order; with no items the image area div is written
			// empty.
			foreach (ImageItem ii in _imageViewer.Items)
			{	
				RenderImage(ii, writer);			
			}

			writer.RenderEndTag();

			writer.RenderEndTag();			
		}

		/// <summary>
		/// Renders the individual image on its own.
		/// </summary>
		protected virtual void RenderImage(ImageItem image, HtmlTextWriter writer)
		{
			// The href is added only when NavigateUrl is non-empty; without it the anchor has no
			// link, and likewise no target unless Target is set.
			if (image.NavigateUrl != null && image.NavigateUrl.Length > 0)
			{	
				writer.AddAttribute(HtmlTextWriterAttribute.Href, image.NavigateUrl);
			}
			if (image.Target != null && image.Target.Length > 0)
			{	
				writer.AddAttribute(HtmlTextWriterAttribute.Target, image.Target);
			}
			// The address attribute, the item's own Attributes and any href or target above all
			// attach to the anchor opened next.
			AddXAttribute(writer, ClientAttributeAddress, image.FullAddress);

            image.Attributes.AddAttributes(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            // The anchor holds the item's image, with its alternate text.
            writer.AddAttribute(HtmlTextWriterAttribute.Src, _imageViewer.ResolveClientUrl(image.ImageUrl));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, image.AltText);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
			writer.RenderEndTag();	

		}

		/// <summary>
		/// Shortcut with no extra class names; the queued class value then ends in a single
		/// trailing space.
		/// </summary>
		protected void AddClass(HtmlTextWriter writer, ImageViewerRoles role)
		{
			this.AddClass(writer, role, "");
		}

		protected void AddClass(HtmlTextWriter writer, ImageViewerRoles role, string classNames)
		{
			// The role's class always comes first: a role class "r" with extra names "a b" gives
			// "r a b", and with no extra names gives "r ". The attribute is only queued and takes
			// effect on the next RenderBeginTag.
			string className = StyleBot.GetStyleClassString((int)role) + " " + classNames;

			writer.AddAttribute(HtmlTextWriterAttribute.Class, className);
		}
	}
}
