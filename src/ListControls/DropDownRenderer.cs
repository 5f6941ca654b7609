/*
 * Renders a WebDropDown control as server-side HTML. The full render builds an outer div holding a
 * one-row table, with the text input in the first cell and the drop-down button in the second.
 * After that table comes a hidden container with an optional header, a loading message, a
 * scrolling list of li items, an optional footer and an optional pager. Separate public entry
 * points emit only li items (all items, a filtered count, one page, or an explicit list) and read
 * the control through the same cached field. A client-rendering subclass outputs a placeholder
 * template instead of items. A data binding manager feeds bound records into the control's Items,
 * and a caption area class stores a text and a visibility flag.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.ListControls
{internal class DropDownRenderer : RendererBase
	{		internal const string DropDownTargetMarker = "Target";
		/// <summary>
		/// Each marker string is written with RunBot.AddXAttribute under ClientAttributeMarker on
		/// the element it names (target div, table, container, contents div, input, list, button,
		/// pager links, loading message). The markup and anything that looks elements up by these
		/// values must use the same strings.
		/// </summary>
		internal const string DropDownTargetTableMarker = "TargetTable";
		internal const string DropDownSourceMarker = "DropDown";
		internal const string DropDownContentsMarker = "DropDownContents";
		internal const string DropDownInputMarker = "Input";
		internal const string DropDownListMarker = "List";
		internal const string DropDownButtonMarker = "Button";
		internal const string DropDownButtonImageMarker = "ButtonImage";
		internal const string PagerMarker = "Pager";
		internal const string PagerArea = "PagerArea";
		internal const string LoadingItemsMessageMarker = "LoadingMessage";
		internal const string PagerNextLinkMarker = "PagerNextLink";
		internal const string PagerPrevLinkMarker = "PagerPrevLink";
		internal const string PagerQPNextLinkMarker = "PagerQPNextLink";
		internal const string PagerQPPrevLinkMarker = "PagerQPPrevLink";
		internal const string PagerNumberMarker = "PagerNumberLink";
		internal const string PagerFirstPageMarker = "PagerFirstLink";
		internal const string PagerLastPageMarker = "PagerLastLink";
		/// <summary>
		/// _webDropDown holds Control cast to WebDropDown. RenderContents and each public
		/// item-rendering method assign it, and every helper reads it, so helpers may only run
		/// after one of those has set it. AddClass puts the role's StyleBot class before the extra
		/// names, e.g. role class "r" with "my" gives "r my".
		/// </summary>
		private WebDropDown _webDropDown;				protected void AddClass (System.Web.UI.HtmlTextWriter writer, DropDownRoles role, string classNames)		{
			string className = this.StyleBot.GetStyleClassString((int)role) + " " + classNames;
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Class, className);
		}		protected void AddClass (System.Web.UI.HtmlTextWriter writer, DropDownRoles role)		{
			// Passes an empty extra list, so the class value ends with a trailing space after the
			// role class.
			this.AddClass(writer, role, "");
		}		protected internal override void RenderContents(System.Web.UI.HtmlTextWriter writer)
		{
			// Must be assigned before anything else here, because every helper called below reads
			// the field; Control must be a WebDropDown.
			this._webDropDown = this.Control as WebDropDown;
			base.RenderContents(writer);
			// The style, id, standard attributes, title, dir and class queued from here are all
			// consumed by the next RenderBeginTag, the outer div, so that div carries the
			// control's ClientID.
			this.AddStyleAttributeToRender(writer);
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Id, this._webDropDown.ClientID);
			this.AddStandardAttributesToRender(writer, this.Control.Attributes);
			// A title is written only for a non-null, non-empty ToolTip.
			if (this._webDropDown.ToolTip != null && this._webDropDown.ToolTip != string.Empty)
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Title, this._webDropDown.ToolTip);
            if (this._webDropDown.EnableRightToLeftSupport)
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Dir, "rtl");
			// The control's own CssClass is appended after the enabled or disabled role class, so
			// both apply.
			if (!this._webDropDown.Enabled)
			{
				this.AddClass(writer, DropDownRoles.ControlDisabled, this._webDropDown.CssClass);
			}
			else
			{
				this.AddClass(writer, DropDownRoles.Control, this._webDropDown.CssClass);
			}
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
			// The Target marker lands on an inner div wrapping the table, while TargetTable, zero
			// cellpadding/cellspacing and the ControlArea class land on the table itself.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownTargetMarker);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownTargetTableMarker);
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellpadding, "0");
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Cellspacing, "0");
			this.AddClass(writer, DropDownRoles.ControlArea);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Table);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tbody);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Tr);
			// The value cell takes 100% width, so the button cell only gets what its content
			// needs.
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, "100%");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
			this.RenderValueDisplay(writer);
			writer.RenderEndTag();
			// The button cell gets zero horizontal padding and the DropDownButton role class.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownButtonMarker);
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.PaddingLeft, "0px");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.PaddingRight, "0px");
			this.AddClass(writer, DropDownRoles.DropDownButton);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Td);
			// A hidden button still leaves an empty cell, and rendering also sets
			// ShowDropDownButton to false on the control as a side effect.
			if (!this._webDropDown.Button.Visible)
			{
				this._webDropDown.ShowDropDownButton = false;
			}
			else
			{
				this.RenderDropDownButton(writer);
			}
			// These five end tags close td, tr, tbody, table and the Target div in that order; the
			// outer control div stays open until the end of the method.
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
			writer.RenderEndTag();
			// The drop-down container is emitted hidden by both display none and visibility
			// hidden, so it takes no space in the page until something changes these styles.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownSourceMarker);
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Visibility, "hidden");
			this.AddClass(writer, DropDownRoles.DropDownListContainer);
			// Width choice: a positive DropDownContainerWidth wins; otherwise a non-percentage
			// control Width is copied; otherwise 100% only when EnableDropDownAsChild. For
			// example, Width 50% with container width 0 and EnableDropDownAsChild false gives no
			// width style at all.
			bool flag = this._webDropDown.DropDownContainerWidth.Value > 0.0;
			if (flag)
			{
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, this._webDropDown.DropDownContainerWidth.ToString());
			}
			else
			{
				flag = (this._webDropDown.Width.Type != System.Web.UI.WebControls.UnitType.Percentage);
				if (flag)
				{
					writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, this._webDropDown.Width.ToString());
				}
				else
				{
					if (this._webDropDown.EnableDropDownAsChild)
					{
						writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Width, "100%");
					}
				}
			}
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
			this.RenderHeader(writer);
			// The loading message is emitted when the text is non-null (an empty string still
			// counts) or a template exists.
			flag = (this._webDropDown.LoadingItemsMessageText != null || this._webDropDown.LoadingItemsMessageTemplateObject.HasTemplate);
			if (flag)
			{
				this.RenderLoadingMessage(writer);
			}
			// The contents div scrolls its overflow, and gets a fixed height only when
			// DropDownContainerHeight is positive.
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Overflow, "auto");
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownContentsMarker);
			flag = (this._webDropDown.DropDownContainerHeight.Value > 0.0);
			if (flag)
			{
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Height, this._webDropDown.DropDownContainerHeight.ToString());
			}
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
			this.RenderDropDownList(writer);
			writer.RenderEndTag();
			this.RenderFooter(writer);
			// The pager sits inside its own span tagged PagerArea, after the footer and outside
			// the scrolling contents div.
			flag = (this._webDropDown.EnablePaging);
			if (flag)
			{
				this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerArea);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
				this.RenderPager(writer);
				writer.RenderEndTag();
			}
			// Closes the drop-down container div and then the outer control div opened at the top.
			writer.RenderEndTag();
			writer.RenderEndTag();
		}		protected virtual void RenderValueDisplay(System.Web.UI.HtmlTextWriter writer)
		{
			// The value input is tagged Input with autocomplete off, and is read-only in every
			// DisplayMode except DropDown.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownInputMarker);
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.AutoComplete, "off");
			if (this._webDropDown.DisplayMode != DropDownDisplayMode.DropDown)
			{
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.ReadOnly, "readonly");
			}
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Type, "text");
			if (!this._webDropDown.Enabled)
			{
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Disabled, "disabled");
				this.AddClass(writer, DropDownRoles.ValueDisplayDisabled);
			}
			else
			{
				// Class choice when enabled: with an empty NullText or a non-empty CurrentValue,
				// only the ValueDisplay class applies. With no CurrentValue and a NullText set,
				// the NullText class is added as well.
				if (this._webDropDown.NullText == string.Empty || (!string.IsNullOrEmpty(this._webDropDown.CurrentValue) && this._webDropDown.CurrentValue.Length > 0))
				{
					this.AddClass(writer, DropDownRoles.ValueDisplay);
				}
				else
				{
					if (string.IsNullOrEmpty(this._webDropDown.CurrentValue) && this._webDropDown.NullText != string.Empty)
					{
						writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Class, this.StyleBot.GetStyleClassString((int)DropDownRoles.ValueDisplay) + " " + this.StyleBot.GetStyleClassString((int)DropDownRoles.NullText));
					}
				}
			}
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Accesskey, this._webDropDown.AccessKey);
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Tabindex, this._webDropDown.TabIndex.ToString());
			// An empty or null CurrentValue shows NullText as the value, e.g. NullText "Select..."
			// with no value renders value "Select...".
			writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Value, (string.IsNullOrEmpty(this._webDropDown.CurrentValue)) ? this._webDropDown.NullText : this._webDropDown.CurrentValue);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Input);
			writer.RenderEndTag();
		}				protected virtual void RenderDropDownButton(System.Web.UI.HtmlTextWriter writer)
		{
			// Keeps the configured image URL, or the default file name when none is set, so it can
			// be restored after rendering. When the control is disabled, the URL is swapped for
			// the disabled image or its default name.
			string text = string.IsNullOrEmpty(this._webDropDown.Button.ImageUrl) ? "igdd_DropDownButton.png" : this._webDropDown.Button.ImageUrl;
			if (!this._webDropDown.Enabled && !string.IsNullOrEmpty(this._webDropDown.Button.DisabledImageUrl))
			{
				this._webDropDown.Button.ImageUrl = this._webDropDown.Button.DisabledImageUrl;
			}
			else
			{
				if (!this._webDropDown.Enabled && string.IsNullOrEmpty(this._webDropDown.Button.DisabledImageUrl))
				{
					this._webDropDown.Button.ImageUrl = "igdd_DropDownButtonDisabled.png";
				}
			}
			// The swap lasts only for this Render call; the next line writes the kept URL back.
			this._webDropDown.Button.Render(writer);
			this._webDropDown.Button.ImageUrl = text;
		}		protected virtual void RenderDropDownList (System.Web.UI.HtmlTextWriter writer)
		{
			// The list ul gets both the List marker and ClientAttributeNoWalk set to "1".
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.DropDownListMarker,RendererBase.ClientAttributeNoWalk,"1");
			this.AddClass(writer, DropDownRoles.DropDownList);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Ul);
			// With client rendering on, no server items are written; the base
			// RenderClientSideTemplate writes nothing, and DropDownClientRenderer fills it in.
			if (this._webDropDown.EnableClientRendering)
			{
				this.RenderClientSideTemplate(writer);
			}
			else
			{
				foreach (DropDownItem item in this._webDropDown.Items)
				{
					this.RenderItem(item, writer);
				}
			}
			writer.RenderEndTag();
		}		protected virtual void RenderClientSideTemplate(System.Web.UI.HtmlTextWriter writer)
		{
			
		}		public void RenderLoadOnDemandItems(System.Web.UI.HtmlTextWriter writer)
		{
			// Sets the cached field itself, since it can be called without RenderContents.
			this._webDropDown = this.Control as WebDropDown;
			// Starts at the first item of CurrentPage and renders every item to the end of Items,
			// not just one page; e.g. PageSize 10, CurrentPage 2 renders index 20 onward.
			int start = this._webDropDown.CurrentPage * this._webDropDown.PageSize;
			for (int i = start; i < this._webDropDown.Items.Count; i++)
			{
				this.RenderItem(this._webDropDown.Items[i], writer);
			}
		}		public virtual void RenderItems(System.Web.UI.HtmlTextWriter writer, bool autoFilter)
		{
			this._webDropDown = this.Control as WebDropDown;
			// AutoFilterResultSize caps output only when autoFilter is true and the size is
			// positive; otherwise every item is rendered.
			int resultSize = this._webDropDown.AutoFilterResultSize;
			int rendered = 0;
			foreach (DropDownItem current in this._webDropDown.Items)
			{
				// With a size of 5 and autoFilter true, the loop stops after five items; with
				// autoFilter false the check never stops it.
				if (rendered >= resultSize && resultSize > 0)
				{
					if (autoFilter)
					{
						break;
					}
				}
				this.RenderItem(current, writer);
				rendered++;
			}
		}		public virtual void RenderNextPageItems(System.Web.UI.HtmlTextWriter writer)
		{
			this._webDropDown = this.Control as WebDropDown;
			// Renders just one page, from first through last inclusive, e.g. PageSize 10,
			// CurrentPage 2 gives indices 20 to 29, or fewer when Items ends sooner.
			int pageSize = this._webDropDown.PageSize;
			int currentPage = this._webDropDown.CurrentPage;
			int first = currentPage * pageSize;
			int last = first + pageSize - 1;
			// The i < 0 test stops the loop immediately when first comes out negative.
			for (int i = first; i < this._webDropDown.Items.Count; i++)
			{
				if (i > last || i < 0)
				{
					break;
				}
				this.RenderItem(this._webDropDown.Items[i], writer);
			}
		}		public virtual void RenderItems(System.Web.UI.HtmlTextWriter writer, System.Collections.Generic.List<DropDownItem> items)
		{
			// Sets the cached field so RenderItem can read control settings, then renders exactly
			// the given items in their order.
			this._webDropDown = this.Control as WebDropDown;
			foreach (DropDownItem current in items)
			{
				this.RenderItem(current, writer);
			}
		}		protected virtual void RenderItem(DropDownItem item, System.Web.UI.HtmlTextWriter writer)
		{
			// Builds the state classes, one per active state, each added with a leading space. The
			// item's own Selected/Disabled/ActiveCssClass wins over the role default. For example,
			// a selected item with no SelectedCssClass that is also active with ActiveCssClass
			// "hot" gives " <selected role class> hot".
			string text = "";
			bool selected = item.Selected;
			if (selected)
			{
				if (item.SelectedCssClass != string.Empty)
				{
					text = text + " " + item.SelectedCssClass;
				}
				else
				{
					text = text + " " + this.StyleBot.GetStyleClassString((int)DropDownRoles.ListItemSelected);
				}
			}
			bool disabled = item.Disabled;
			if (disabled)
			{
				if (item.DisabledCssClass != string.Empty)
				{
					text = text + " " + item.DisabledCssClass;
				}
				else
				{
					text = text + " " + this.StyleBot.GetStyleClassString((int)DropDownRoles.ListItemDisabled);
				}
			}
			bool activated = item.Activated;
			if (activated)
			{
				if (item.ActiveCssClass != string.Empty)
				{
					text = text + " " + item.ActiveCssClass;
				}
				else
				{
					text = text + " " + this.StyleBot.GetStyleClassString((int)DropDownRoles.ListItemActive);
				}
			}
			// An invisible item is still emitted as an li, only hidden by display none and
			// visibility hidden.
			bool Visible = item.Visible;
			if (!Visible)
			{
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
				writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Visibility, "hidden");
			}
			string cssClass = item.CssClass;
			// The final class order is ListItem role, then the item's CssClass, then the state
			// classes, with extra spaces between them.
			if (cssClass != string.Empty)
			{
				this.AddClass(writer, DropDownRoles.ListItem, " " + item.CssClass + " " + text);
			}
			else
			{
				this.AddClass(writer, DropDownRoles.ListItem, text);
			}
			this.AddStandardAttributesToRender(writer, item.Attributes);
			// The item's FullAddress is written under ClientAttributeAddress on the li.
			this.AddXAttribute(writer, RendererBase.ClientAttributeAddress, item.FullAddress);
			string toolTip = item.ToolTip;
			if (toolTip != null && toolTip != string.Empty)
			{
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Title, item.ToolTip);
			}
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Li);
			// In checkbox multi-selection mode, a checkbox input comes first inside the li. It is
			// checked for selected items, and its alt and title use the checked or unchecked
			// tooltip text.
			if (this._webDropDown.EnableMultipleSelection && this._webDropDown.MultipleSelectionType == DropDownMultipleSelectionType.Checkbox)
			{
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Type, "checkbox");
				var tooltip = SR.GetString("LDV_WDG_CBF_ToolTipUnchecked");
				if (selected)
				{
					writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Checked, "true");
					tooltip = SR.GetString("LDV_WDG_CBF_ToolTipChecked");
				}
				// The comparison with >= relies on DropDownDisplayMode order: ReadOnly and any
				// later modes disable every checkbox.
				if (disabled || this._webDropDown.DisplayMode >= DropDownDisplayMode.ReadOnly)
				{
					writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Disabled, "true");
				}
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Alt, tooltip);
				writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Title, tooltip);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}
			// An item counts as templated only when HasTemplate is true and some template source
			// exists: the control's ItemTemplate, the item's Template, or a non-empty TemplateId.
			bool hasTemplate = item.HasTemplate;
			if (hasTemplate)
			{
				hasTemplate = (this._webDropDown.ItemTemplate != null || item.Template != null || item.TemplateId != string.Empty);
			}
			// The anchor is opened only for non-templated items, and the matching close below
			// tests the same condition so the tags stay balanced.
			if (this._webDropDown.EnableRenderingAnchors && !hasTemplate)
			{
				// In ReadOnlyList mode or keyboard multi-selection, the href is always
				// javascript:void(0) and NavigateUrl is ignored. Otherwise a non-empty
				// NavigateUrl, plus a non-empty Target if set, is used.
				if (this._webDropDown.DisplayMode == DropDownDisplayMode.ReadOnlyList || (this._webDropDown.EnableMultipleSelection && this._webDropDown.MultipleSelectionType == DropDownMultipleSelectionType.Keyboard))
				{
					writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Href, "javascript:void(0);");
				}
				else
				{
					string navigateUrl = item.NavigateUrl;
					if (navigateUrl != null && navigateUrl != string.Empty)
					{
						writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Href, item.NavigateUrl);
						string target = item.Target;
						if (target != null && target != string.Empty)
						{
							writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Target, item.Target);
						}
					}
					else
					{
						writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Href, "javascript:void(0)");
					}
				}
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			}
			// Uses the same test as hasTemplate, deciding whether the template container or the
			// text is rendered.
			bool hasTemplate2 = item.HasTemplate;
			if (hasTemplate2)
			{
				hasTemplate2 = (this._webDropDown.ItemTemplate != null || item.Template != null || item.TemplateId != string.Empty);
			}
			if (hasTemplate2)
			{
				item.TemplateContainer.RenderControl(writer);
			}
			else
			{
				// Matched-text marking applies only when auto filtering is off. It wraps the
				// case-insensitive prefix match in an em element and HTML-encodes the two halves
				// separately.
				if (this._webDropDown.EnableMarkingMatchedText && this._webDropDown.EnableAutoFiltering == AutoFiltering.Off)
				{
					string currentValue = this._webDropDown.CurrentValue;
					string itemText = item.Text;
					// For example, CurrentValue "ap" and Text "Apple" render "<em>Ap</em>ple". An
					// empty CurrentValue matches every item and gives an empty em element.
					if (currentValue != null && itemText.ToLower().StartsWith(currentValue.ToLower()))
					{
						itemText = "<em>" + HttpUtility.HtmlEncode(itemText.Substring(0, currentValue.Length)) + "</em>" + HttpUtility.HtmlEncode(itemText.Substring(currentValue.Length));
						writer.Write(itemText);
					}
					else
					{
						writer.Write(HttpUtility.HtmlEncode(itemText));
					}
				}
				else
				{
					writer.Write(HttpUtility.HtmlEncode(item.Text));
				}
			}
			// Closes the anchor under exactly the condition that opened it, before the li is
			// closed.
			if (this._webDropDown.EnableRenderingAnchors && !hasTemplate)
			{
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}		protected virtual void RenderHeader(System.Web.UI.HtmlTextWriter writer)
		{
			// The header template is wrapped in a plain div; with no template nothing is written.
			bool hasTemplate = this._webDropDown.HeaderTemplateObject.HasTemplate;
			if (hasTemplate)
			{
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
				this._webDropDown.HeaderTemplateObject.TemplateContainer.RenderControl(writer);
				writer.RenderEndTag();
			}
		}		protected virtual void RenderFooter(System.Web.UI.HtmlTextWriter writer)
		{
			// Same pattern as RenderHeader, but for the footer template, rendered after the
			// contents div.
			bool hasTemplate = this._webDropDown.FooterTemplateObject.HasTemplate;
			if (hasTemplate)
			{
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
				this._webDropDown.FooterTemplateObject.TemplateContainer.RenderControl(writer);
				writer.RenderEndTag();
			}
		}		protected virtual void RenderLoadingMessage(System.Web.UI.HtmlTextWriter writer)
		{
			// The loading message span starts hidden and absolutely positioned. A template wins
			// over LoadingItemsMessageText when both exist.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.LoadingItemsMessageMarker);
			this.AddClass(writer, DropDownRoles.LoadingItemsMessage);
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "none");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Position, "absolute");
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Visibility, "hidden");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
			if (this._webDropDown.LoadingItemsMessageTemplateObject.HasTemplate)
			{
				this._webDropDown.LoadingItemsMessageTemplateObject.TemplateContainer.RenderControl(writer);
			}
			else
			{
				writer.Write(this._webDropDown.LoadingItemsMessageText);
			}
			writer.RenderEndTag();
		}		private void RenderNextPreviousPager(System.Web.UI.HtmlTextWriter writer)
		{
			// Writes LastPageIndex from PageCount - 1 before rendering, so a PageCount of 0 stores
			// -1. Then emits previous and next links using PagerSettings texts.
			this._webDropDown.LastPageIndex = this._webDropDown.PageCount - 1;
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "block");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerPrevLinkMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.PreviousPageText);
			writer.RenderEndTag();
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerNextLinkMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.NextPageText);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}		private void RenderNextPreviousFirstLastPager(System.Web.UI.HtmlTextWriter writer)
		{
			// Emits four links in the order first, previous, next, last; this mode leaves
			// LastPageIndex unchanged.
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "block");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerFirstPageMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.FirstPageText);
			writer.RenderEndTag();
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerPrevLinkMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.PreviousPageText);
			writer.RenderEndTag();
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerNextLinkMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.NextPageText);
			writer.RenderEndTag();
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerLastPageMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.LastPageText);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}		private void RenderNumericPager(System.Web.UI.HtmlTextWriter writer)
		{
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "block");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
			// The page count falls back to LastPageIndex + 1 when PageCount is 0. Page links are
			// shown in a window of QuickPages on each side of CurrentPage.
			int quickPages = this._webDropDown.PagerSettings.QuickPages;
			int currentPage = this._webDropDown.CurrentPage;
			int pageCount = 0;
			if (this._webDropDown.PageCount == 0)
			{
				pageCount = (this._webDropDown.LastPageIndex + 1);
			}
			else
			{
				pageCount = this._webDropDown.PageCount;
			}
			// With QuickPages 2, CurrentPage 5 and 10 pages, the window is pages 3 to 7, shown as
			// links "4" to "8" with "..." on both sides. With QuickPages 0, every page is listed
			// with no ellipses.
			int firstQuickPage = (quickPages > 0 && quickPages < currentPage) ? (currentPage - quickPages) : 0;
			int lastQuickPage = (quickPages > 0 && currentPage + quickPages < pageCount - 1) ? (currentPage + quickPages) : (pageCount - 1);
			// A leading "..." link appears only when the window starts after page 0.
			if (firstQuickPage > 0)
			{
				this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerQPPrevLinkMarker);
				this.AddClass(writer, DropDownRoles.PageLink);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
				writer.Write("...");
				writer.RenderEndTag();
			}
			int page = firstQuickPage;
			while (page <= lastQuickPage)
			{
				this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerNumberMarker);
				if (page == this._webDropDown.CurrentPage)
				{
					this.AddClass(writer, DropDownRoles.PageCurrent);
				}
				else
				{
					this.AddClass(writer, DropDownRoles.PageLink);
				}
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
				writer.Write((page + 1).ToString());
				writer.RenderEndTag();
				page++;
			}
			// A trailing "..." link appears only when the window ends before the last page.
			if (lastQuickPage < pageCount - 1)
			{
				this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerQPNextLinkMarker);
				this.AddClass(writer, DropDownRoles.PageLink);
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
				writer.Write("...");
				writer.RenderEndTag();
			}
			// LastPageIndex is updated only for a positive page count, so an empty pager keeps the
			// earlier value.
			if (pageCount > 0)
			{
				this._webDropDown.LastPageIndex = pageCount - 1;
			}
			writer.RenderEndTag();
		}		private void RenderNumericFirstLastPager(System.Web.UI.HtmlTextWriter writer)
		{
			writer.AddStyleAttribute(System.Web.UI.HtmlTextWriterStyle.Display, "block");
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Span);
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerFirstPageMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.FirstPageText);
			writer.RenderEndTag();
			// Lists every page with no quick-page window between the first and last links, marking
			// CurrentPage with the PageCurrent class.
			int pageCount = this._webDropDown.PageCount;
			for (int i = 0; i < pageCount; i++)
			{
				this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerNumberMarker);
				if (i == this._webDropDown.CurrentPage)
				{
					this.AddClass(writer, DropDownRoles.PageCurrent);
				}
				else
				{
					this.AddClass(writer, DropDownRoles.PageLink);
				}
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
				writer.Write((i + 1).ToString());
				writer.RenderEndTag();
			}
			if (pageCount > 0)
			{
				this._webDropDown.LastPageIndex = pageCount - 1;
			}
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerLastPageMarker);
			this.AddClass(writer, DropDownRoles.PageLink);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
			writer.Write(this._webDropDown.PagerSettings.LastPageText);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}		public virtual void RenderPager(System.Web.UI.HtmlTextWriter writer)
		{
			// Wraps the chosen pager layout in a div tagged Pager with the Pager role class.
			this.RunBot.AddXAttribute(writer, RendererBase.ClientAttributeMarker, DropDownRenderer.PagerMarker);
			this.AddClass(writer, DropDownRoles.Pager);
			writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Div);
			switch (this._webDropDown.PagerSettings.PagerMode)
			{
				case PagerMode.NextPrevious:
					this.RenderNextPreviousPager(writer);
					break;
				case PagerMode.NextPreviousFirstLast:
					this.RenderNextPreviousFirstLastPager(writer);
					break;
				case PagerMode.Numeric:
					this.RenderNumericPager(writer);
					break;
				case PagerMode.NumericFirstLast:
					this.RenderNumericFirstLastPager(writer);
					break;
				// An unrecognised PagerMode leaves the Pager div empty.
				default:
					break;
			}
			writer.RenderEndTag();
		}	}

/// <summary>
/// Client-rendering variant: RenderContents renders as the base does, and RenderItems for an
/// explicit list writes nothing. The client-side template replaces the server items when client
/// rendering is on.
/// </summary>
internal class DropDownClientRenderer : DropDownRenderer
	{		protected internal override void RenderContents(System.Web.UI.HtmlTextWriter writer)
		{
			base.RenderContents(writer);
		}		public override void RenderItems(System.Web.UI.HtmlTextWriter writer, System.Collections.Generic.List<DropDownItem> items)
		{
			
		}		protected override void RenderClientSideTemplate(System.Web.UI.HtmlTextWriter writer)
		{
			// The Control is re-cast locally instead of using the base class's private field.
			WebDropDown webDropDown = this.Control as WebDropDown;
			if (webDropDown.ClientRenderingTemplate != null)
			{
				// Clearing the container first keeps repeated renders from stacking up template
				// instances, because InstantiateIn adds new controls each time it is called.
				webDropDown.ClientRenderingTemplateContainer.Controls.Clear();
				webDropDown.ClientRenderingTemplate.InstantiateIn(webDropDown.ClientRenderingTemplateContainer);
				webDropDown.Controls.Add(webDropDown.ClientRenderingTemplateContainer);
				webDropDown.ClientRenderingTemplateContainer.RenderControl(writer);
			}
			else
			{
				// Without a template, emits one li holding a placeholder token built from the
				// binding's text field name, e.g. TextField "Name" gives "${Name}"; with no
				// TextField it is "${Text}".
				writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.Li);
				string text = "${Text}";
				bool flag = !string.IsNullOrEmpty(webDropDown.DropDownItemBinding.TextField);
				if (flag)
				{
					text = "${" + webDropDown.DropDownItemBinding.TextField + "}";
				}
				// With anchors enabled, the token is wrapped in an a element with no href.
				bool enableRenderingAnchors = webDropDown.EnableRenderingAnchors;
				if (enableRenderingAnchors)
				{
					writer.RenderBeginTag(System.Web.UI.HtmlTextWriterTag.A);
					writer.Write(text);
					writer.RenderEndTag();
				}
				else
				{
					writer.Write(text);
				}
				writer.RenderEndTag();
			}
		}	}

/// <summary>
/// Connects data binding to the drop-down: the default binding is DropDownItemBinding, and every
/// bound record becomes a new item appended to the control's Items.
/// </summary>
public class DropDownDataBindingManager : Infragistics.Web.UI.Framework.Data.DataBindingManager
	{		private WebDropDown _dropDown;		public DropDownDataBindingManager(System.Web.UI.WebControls.WebControl control) : base(control)
		{
			// The control must be a WebDropDown; otherwise the field is null and each override
			// below would fail when used.
			this._dropDown = (control as WebDropDown);
		}		public override Infragistics.Web.UI.Framework.Data.DataBinding GetDefaultBinding()
		{
			return this._dropDown.DropDownItemBinding;
		}		protected internal override System.Collections.IList CreateCollection(Infragistics.Web.UI.IDataObject parent)
		{
			// Returns the control's Items whatever the parent is, so every bound item lands in one
			// flat collection.
			return this._dropDown.Items;
		}		protected internal override Infragistics.Web.UI.IDataObject CreateWebObject(System.Collections.IList collection)
		{
			DropDownItemCollection dropDownItemCollection = collection as DropDownItemCollection;
			// The item is created through the control and added to the given collection before it
			// is returned for field binding. The collection must be a DropDownItemCollection.
			Infragistics.Web.UI.Framework.CollectionUIObject collectionUIObject = this._dropDown.CallCreateItem();
			dropDownItemCollection.Add(collectionUIObject as DropDownItem);
			return collectionUIObject;
		}		protected internal override void OnItemBound(Infragistics.Web.UI.IDataObject dataObject)
		{
			// Wraps each bound item in DropDownItemBoundEventArgs and hands it to the control to
			// raise its item-bound notification.
			this._dropDown.CallOnItemBound(new DropDownItemBoundEventArgs(dataObject as DropDownItem));
		}	}

/// <summary>
/// Holds two stored values: Text in slot 1, and Visible as a DefaultableBoolean flag that defaults
/// to true.
/// </summary>
public class DropDownCaptionArea : Infragistics.Web.UI.Framework.UIObject
	{
		[System.ComponentModel.DefaultValue("")]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_CaptionAreaText")]
		public string Text
		{
			get
			{
				// Returns "" when no text has been stored.
				return GetValue(1, "");
			}
			set
			{
				SetValue(1, value);
			}
		}
		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_CaptionAreaVisible")]
		public bool Visible
		{
			get
			{
				// Unset reads as true, so the area counts as visible until set otherwise.
				return GetValue(ClientUIFlags.Visible, true, Infragistics.Web.UI.ClientUIFlagType.DefaultableBoolean);
			}
			set
			{
				// Stores an explicit True or False rather than clearing the flag, so any value
				// that has been set is kept.
				if (value)
				{
					SetValue(ClientUIFlags.Visible, DefaultableBoolean.True);
				}
				else
				{
					SetValue(ClientUIFlags.Visible, DefaultableBoolean.False);
				}
			}
		}
		protected override void SaveClientProperties()
		{
			// Writes the False flag explicitly before the base save whenever the area is hidden.
			if (!this.Visible)
			{
				SetValue(ClientUIFlags.Visible, DefaultableBoolean.False);
			}
			base.SaveClientProperties();
		}
		protected override int PropCount
		{
			get
			{
				// Declares two stored property slots for this object.
				return 2;
			}
		}
		public override string ToString()
		{
			// Returns an empty string only when the area is hidden and has no text; otherwise
			// returns the LD_HasData text.
			if (!this.Visible && this.Text.Length == 0)
			{
				return string.Empty;
			}
			return SR.GetString("LD_HasData");
		}	}
}
