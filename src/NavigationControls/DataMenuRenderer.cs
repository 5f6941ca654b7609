/*
 * Turns a WebDataMenu and its nested DataMenuItem collections into markup: an outer div holding a
 * ul per group, an li per item, and an anchor, icon and text span inside each item. RenderContents
 * builds the outer div, then RenderItems and RenderItem recurse through the item tree. When
 * EnableScrolling is on, RenderContainer wraps each group in a div with two scroll buttons. CSS
 * classes come from DataMenuRoles values, turned into class strings by StyleBot through the
 * AddClass overloads and RenderItemClass. The renderer keeps a few fields across the whole render:
 * the menu, the design-time flag and whether the access key has been written.
 */
using System;
using System.Text;
using System.Web.UI;
using Infragistics.Web.UI.Framework;
using System.Web.UI.WebControls;
using System.Collections.Generic;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Every Add*Attribute call here is queued on the HtmlTextWriter and lands on the next
	/// RenderBeginTag, so the order of calls decides which element receives each attribute.
	/// </summary>
	public class DataMenuRenderer : RendererBase
	{
		private WebDataMenu _menu = null;
		private string _baseImageDir = null;
		/// <summary>
		/// Set once the access key has been queued, so only the first rendered item carries it;
		/// nothing in this class resets it.
		/// </summary>
		private bool _wroteAccessKey = false;
		/// <summary>
		/// Captured in RenderContents and read in RenderItem, where it blanks navigate URLs so
		/// design-time links all point to "#".
		/// </summary>
		private bool _designTime = false;

		protected internal override void RenderContents( HtmlTextWriter writer )
		{
			RunBot runBot = new RunBot( _menu );
			_designTime = runBot.DesignMode;

			base.RenderContents( writer );
			// Everything after this reads _menu and StyleBot, which Initialize sets from the bound
			// control.
			this.Initialize( writer );

			// The menu's own CssClass is saved and the control's value cleared. The saved value is
			// then passed to GetStyleClassString so it joins the role class on the outer div.
			string cssClass = _menu.CssClass;
			_menu.CssClass = "";
			string roleClass = "";

			// One of four control roles: horizontal or vertical, each with an enabled and a
			// disabled form.
			if ( _menu.GroupSettings.Orientation == Orientation.Horizontal )
				roleClass = _menu.Enabled ? StyleBot.GetStyleClassString( (int)DataMenuRoles.ControlHorizontal, cssClass ) :
					StyleBot.GetStyleClassString( (int)DataMenuRoles.ControlHorizontalDisabled, cssClass );
			else
				roleClass = _menu.Enabled ? StyleBot.GetStyleClassString( (int)DataMenuRoles.ControlVertical, cssClass ) :
					StyleBot.GetStyleClassString( (int)DataMenuRoles.ControlVerticalDisabled, cssClass );

			writer.AddAttribute( HtmlTextWriterAttribute.Class, roleClass );
			base.AddAttributesToRender( writer );

			// Outside design mode, a context menu is parked off-screen at -1000px with display
			// block and visibility hidden. It keeps a layout box while staying invisible, and its
			// z-index of 12000 raises it above page content.
			if ( _menu.IsContextMenu && !StyleBot.IsDesignMode )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.ZIndex, "12000" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Top, "-1000px" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Left, "-1000px" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "block" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
			}
			else if ( _menu.IsDesignMode )
			{
				// In design mode the menu is shown. A horizontal menu with neither Height nor
				// Width set is stretched to 100% width.
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "block" );

				if ( _menu.GroupSettings.Orientation == Orientation.Horizontal )
				{

					if ( _menu.Height.IsEmpty )
					{
						if ( _menu.Width.IsEmpty )
						{
							writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "100%" );		// Enforce 100% width in design mode
						}
					}
				}
			}
			else
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );

			// Global Menu offset
			if ( _menu.GroupSettings.OffsetX != 0 )
				writer.AddStyleAttribute( HtmlTextWriterStyle.MarginLeft, string.Format( "{0}px", _menu.GroupSettings.OffsetX ) );

			// Offsets become margins, for example OffsetY 8 gives margin-top:8px; an offset of
			// zero writes no margin.
			if ( _menu.GroupSettings.OffsetY != 0 )
				writer.AddStyleAttribute( HtmlTextWriterStyle.MarginTop, string.Format( "{0}px", _menu.GroupSettings.OffsetY ) );

			// Render container div for menu
			writer.RenderBeginTag( HtmlTextWriterTag.Div );

			// Scrolling wraps the top-level list in a scroll container; otherwise the ul is
			// written straight into the div.
			if ( _menu.EnableScrolling )
				RenderContainer( _menu.Items, writer );
			else
				RenderItems( _menu.Items, writer );

			writer.RenderEndTag();
		}

		protected internal virtual void Initialize( HtmlTextWriter writer )
		{
			// The cast yields null if the bound control is not a WebDataMenu.
			_menu = this.Control as WebDataMenu;
			_baseImageDir = StyleBot.ImageDirectoryResolved();
		}

		#region Helper rendering methods

		/// <summary>
		/// Renders a set of data menu items.
		/// </summary>
		/// <param name="items">DataMenuItemsCollection that holds the item.</param>
		/// <param name="writer"></param>
		public virtual void RenderItems( DataMenuItemCollection items, HtmlTextWriter writer )
		{
			// A collection owned by an item is a submenu group; any other owner is treated as the
			// root list of the menu.
			DataMenuItem parent = items.Owner as DataMenuItem;

			if ( parent != null )
			{
				// The group class follows the parent item's orientation, using the scrolling
				// variant when EnableScrolling is on.
				if ( parent.GroupSettings.Orientation == Orientation.Vertical )
				{
					if ( _menu.EnableScrolling )
						AddClass( writer, DataMenuRoles.MenuGroupScrollingVertical );
					else
						AddClass( writer, DataMenuRoles.MenuGroupVertical );
				}
				else
				{
					if ( _menu.EnableScrolling )
						AddClass( writer, DataMenuRoles.MenuGroupScrollingHorizontal );
					else
						AddClass( writer, DataMenuRoles.MenuGroupHorizontal );
				}

				// Non-scrolling submenus start hidden and absolutely positioned. With scrolling,
				// RenderContainer hides the surrounding div instead, so the ul itself stays
				// visible.
				if ( !_menu.EnableScrolling )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );
				}
			}
			else
			{
				// The root list takes the menu's orientation. In design mode a horizontal root
				// also floats left as an inline element.
				if ( _menu.GroupSettings.Orientation == Orientation.Vertical )
					AddClass( writer, DataMenuRoles.MenuGroupVerticalRoot );
				else
				{
					AddClass( writer, DataMenuRoles.MenuGroupHorizontalRoot );

					if ( _menu.IsDesignMode )
					{
						writer.AddStyleAttribute( "float", "left" );
						writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "inline" );
					}
				}
			}

			// In scrolling mode the ul is positioned relative, and made display block outside
			// design mode.
			if ( _menu.EnableScrolling )
			{
				writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "relative" );
				if ( !_menu.IsDesignMode )
					writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "block" );
			}

			// Something as simple as putting a Menu into a TabPanel will cause IE7 to
			// make the menu items wrap one at a time. It's quite a butage. Making sure the UL is 
			// positioned relatively seems to make the problem go away.
			if ( RunBot.UserAgent.IsIE7 && !RunBot.UserAgent.IsIE7Compat )
			{
				if ( !_menu.EnableScrolling )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "relative" );
				}
			}

			writer.RenderBeginTag( HtmlTextWriterTag.Ul );

			// The flag passed to RenderItem is true when the item sits in a horizontal group. At
			// level 0 that is the menu's orientation; deeper down it is the parent item's group
			// orientation.
			foreach ( DataMenuItem item in items )
			{
				bool bWriteClear = false;

				if ( item.Level == 0 && item.Menu.GroupSettings.Orientation == Orientation.Horizontal )
					bWriteClear = true;

				if ( item.Level > 0 && item.ParentItem.GroupSettings.Orientation == Orientation.Horizontal )
					bWriteClear = true;

				this.RenderItem( item, items, writer, bWriteClear );
			}

			writer.RenderEndTag();
		}

		// For scrolling support
		public void RenderContainer( DataMenuItemCollection items, HtmlTextWriter writer )
		{
			// The container's scroll axis follows the orientation of the group that owns the
			// items.
			bool horz = IsHorizontalMenu( items );
			// If the collection is empty no container styling is written, zIndex stays -500, and
			// both scroll buttons get a z-index of 0.
			int zIndex = -500;
			if ( items.Count > 0 )
			{
				DataMenuItem refItem = items[ 0 ];
				// Width is the scrolled and clipped dimension for horizontal groups; height is
				// used for vertical ones.
				HtmlTextWriterStyle keyStyle = horz ? HtmlTextWriterStyle.Width : HtmlTextWriterStyle.Height;
				
				if ( refItem.Level == 0 )
				{
					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollContainer, horz ? DataMenuRoles.MenuScrollContainerHorizontal : DataMenuRoles.MenuScrollContainerVertical } );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "relative" );

					//HACK: Deal with "Min" issue
					Unit height			= horz ? this._menu.Width			: this._menu.Height;
					// When the menu has a size along the scroll axis that is smaller than the
					// group size, or the group size is empty, the group size is overwritten on
					// GroupSettings. Example: a vertical menu with Height 200px and
					// GroupSettings.Height 300px sets GroupSettings.Height to 200px and clips the
					// container at 200px.
					Unit containerHeight = horz ? _menu.GroupSettings.Width : _menu.GroupSettings.Height;

					if ( !height.IsEmpty )
					{
						if ( containerHeight.IsEmpty || ( !containerHeight.IsEmpty && height.Value < containerHeight.Value ) )
						{
							if ( horz )
								_menu.GroupSettings.Width = height;
							else
								_menu.GroupSettings.Height = height;

							containerHeight = height;
						}
					}

					// The container is clipped only when a size is known; with no size it grows to
					// fit its items.
					if ( !containerHeight.IsEmpty )
					{
						writer.AddStyleAttribute( keyStyle, containerHeight.ToString() );
						writer.AddStyleAttribute( HtmlTextWriterStyle.Overflow, "hidden" );
					}

					// Vertical root containers also take the menu width, since only their height
					// is set above.
					if ( !horz )
					{
						if ( this._menu.Width != Unit.Empty )
							writer.AddStyleAttribute( HtmlTextWriterStyle.Width, this._menu.Width.ToString() );
					}

					// In design mode a horizontal root container floats left as inline-block.
					if ( _menu.IsDesignMode )
					{
						if ( horz )
						{
							writer.AddStyleAttribute( "float", "left" );
							writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "inline-block" );
						}
					}
				}
				else
				{
					// Submenu containers take their clip size from the parent item's group
					// settings. They start hidden and absolute, like non-scrolling groups in
					// RenderItems.
					Unit containerHeight2 = horz ? refItem.ParentItem.GroupSettings.Width : refItem.ParentItem.GroupSettings.Height;

					if ( !containerHeight2.IsEmpty )
					{
						writer.AddStyleAttribute( keyStyle, containerHeight2.ToString() );
						writer.AddStyleAttribute( HtmlTextWriterStyle.Overflow, "hidden" );
					}

					writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "absolute" );

					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollContainer, horz ? DataMenuRoles.MenuScrollContainerHorizontal : DataMenuRoles.MenuScrollContainerVertical } );
				}

				// Stacks each level above the one before it, for example level 1 gets 500 and level
				// 2 gets 1000, and the scroll buttons go 500 above their container. Level 0 gets
				// none, so that its open groups stack above the content that follows the menu.
				zIndex += ( refItem.Level + 1 ) * 500;
				if ( refItem.Level > 0 )
					writer.AddStyleAttribute( HtmlTextWriterStyle.ZIndex, zIndex.ToString() );
			}

			// The container div is marked "sd"; its buttons are marked "sb" and their icons "si",
			// so each part of the scroller carries its own marker value.
			AddXAttribute( writer, ClientAttributeMarker, "sd" );
			writer.RenderBeginTag( HtmlTextWriterTag.Div );

			// The markup order is fixed: first button, then the list, then the second button. Both
			// buttons sit 500 above their container and start hidden, because showButtons is
			// passed as false.
			this.RenderFirstScroller( writer, horz, zIndex + 500 );

			this.RenderItems( items, writer );

			this.RenderSecondScroller( writer, horz, zIndex + 500, false );
			writer.RenderEndTag();
		}

		/// <summary>
		/// Same owner test as RenderItems: a submenu follows its parent item's orientation, the
		/// root follows the menu's.
		/// </summary>
		private bool IsHorizontalMenu( DataMenuItemCollection items )
		{
			DataMenuItem parent = items.Owner as DataMenuItem;

			if ( parent != null )
				return parent.GroupSettings.Orientation == Orientation.Horizontal;
			else
				return _menu.GroupSettings.Orientation == Orientation.Horizontal;
		}

		// HACK: Should be using a button, but the state is out of wack. Rolling my own.
		protected void RenderFirstScroller( HtmlTextWriter writer, bool isHorizontal, int zIndex )
		{
			// These styles and classes are queued for the anchor opened in
			// RenderCommonScrollerSettings, so they end up on the button link.
			writer.AddStyleAttribute( HtmlTextWriterStyle.ZIndex, zIndex.ToString() );

			// The horizontal first button is the left scroller and the vertical one is the top
			// scroller; both sit at 0,0 and take their titles from SR resources.
			if ( isHorizontal )
			{
				AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollButton, DataMenuRoles.MenuScrollerLeft } );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Top, "0px" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Left, "0px" );

				writer.AddAttribute( HtmlTextWriterAttribute.Title, SR.GetString( "LEFT_SCROLL_BUTTON_TITLE" ) );
			}
			else
			{
				AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollButton, DataMenuRoles.MenuScrollerTop } );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Top, "0px" );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Left, "0px" );

				writer.AddAttribute( HtmlTextWriterAttribute.Title, SR.GetString( "TOP_SCROLL_BUTTON_TITLE" ) );
			}

			// The first button is always rendered hidden.
			writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );

			this.RenderCommonScrollerSettings( writer, isHorizontal, 0 );
		}

		// HACK: Should be using a button, but the state is out of wack. Rolling my own.		
		protected void RenderSecondScroller( HtmlTextWriter writer, bool isHorizontal, int zIndex, bool showButtons )
		{
			writer.AddStyleAttribute( HtmlTextWriterStyle.ZIndex, zIndex.ToString() );

			// The second button is pinned to the right edge for horizontal groups and to the
			// bottom edge for vertical ones.
			if ( isHorizontal )
			{
				AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollButton, DataMenuRoles.MenuScrollerRight } );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Top, "0px" );
				writer.AddStyleAttribute( "right", "0px" );

				writer.AddAttribute( HtmlTextWriterAttribute.Title, SR.GetString( "RIGHT_SCROLL_BUTTON_TITLE" ) );
			}
			else
			{
				AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollButton, DataMenuRoles.MenuScrollerBottom } );
				writer.AddStyleAttribute( HtmlTextWriterStyle.Left, "0px" );
				writer.AddStyleAttribute( "bottom", "0px" );

				writer.AddAttribute( HtmlTextWriterAttribute.Title, SR.GetString( "BOTTOM_SCROLL_BUTTON_TITLE" ) );
			}

			// The button is hidden unless showButtons is true; the only call in this class passes
			// false.
			if ( !showButtons )
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );

			this.RenderCommonScrollerSettings( writer, isHorizontal, 1 );
		}

		protected void RenderCommonScrollerSettings( HtmlTextWriter writer, bool isHorizontal, int buttonIndex )
		{
			// The link goes nowhere, and tabindex -1 keeps it out of keyboard tab order.
			// buttonIndex 0 means the first button and 1 the second.
			writer.AddAttribute( HtmlTextWriterAttribute.Href, "javascript:void(0)" );
			writer.AddAttribute( HtmlTextWriterAttribute.Tabindex, "-1" );
			AddXAttribute( writer, ClientAttributeMarker, "sb" );
			writer.RenderBeginTag( HtmlTextWriterTag.A );

			this.RenderScrollIcons( writer, isHorizontal, buttonIndex );

			writer.RenderEndTag();
		}

		protected void RenderScrollIcons( HtmlTextWriter writer, bool isHorizontal, int buttonIndex )
		{
			// The icon class comes from the axis and buttonIndex. Any index other than 0 or 1
			// gives the span no class.
			if ( isHorizontal )
			{
				if ( buttonIndex == 0 )
				{
					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollIcon, DataMenuRoles.MenuScrollIconLeft } );
				}
				else if ( buttonIndex == 1 )
				{
					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollIcon, DataMenuRoles.MenuScrollIconRight } );
				}
			}
			else
			{
				if ( buttonIndex == 0 )
				{
					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollIcon, DataMenuRoles.MenuScrollIconTop } );
				}
				else if ( buttonIndex == 1 )
				{
					AddClass( writer, new DataMenuRoles[] { DataMenuRoles.MenuScrollIcon, DataMenuRoles.MenuScrollIconBottom } );
				}
			}

			// An empty span whose look comes only from its classes; unselectable stops its content
			// from being text-selected in browsers that honour it.
			AddXAttribute( writer, ClientAttributeMarker, "si" );
			writer.AddAttribute( "unselectable", "on" );
			writer.RenderBeginTag( HtmlTextWriterTag.Span );
			writer.RenderEndTag();
		}

		/// <summary>
		/// Renders a single data menu item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="items"></param>
		/// <param name="writer"></param>
		/// <param name="isHorizontal"></param>
		public virtual void RenderItem( DataMenuItem item, DataMenuItemCollection items, HtmlTextWriter writer, bool isHorizontal )
		{
			// Hidden items are still rendered, with display none.
			if ( !item.Visible )
				writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );

			// A separator is an empty li with a 1px width in horizontal groups or a 1px height in
			// vertical ones. It gets a ":mkr:sep" address suffix, is hidden in design mode, and
			// returns early, so it never renders a link or children.
			if ( item.IsSeparator )
			{
				if ( !(RunBot.UserAgent.IsIE7 ||  RunBot.UserAgent.IsIE6 ) )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Position, "relative" );
				}

				if ( isHorizontal )
				{
					AddClass( writer, DataMenuRoles.MenuItemHorizontalSeparator );
					writer.AddStyleAttribute( "float", "left" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Width, "1px" );
				}
				else
				{
					AddClass( writer, DataMenuRoles.MenuItemVerticalSeparator );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Height, "1px" );
				}

				AddXAttribute( writer, ClientAttributeAddress, ( ( IObjectBase ) item ).FullAddress + ":mkr:sep" );

				if ( _menu.RunBot.StyleBot.IsDesignMode )
				{
					writer.AddStyleAttribute( HtmlTextWriterStyle.Display, "none" );
					writer.AddStyleAttribute( HtmlTextWriterStyle.Visibility, "hidden" );
				}

				writer.RenderBeginTag( "LI" );
				writer.RenderEndTag();

				return;
			}

			// Set the tooltip
			if ( !String.IsNullOrEmpty( item.ToolTip ) )
				item.Attributes.Add( "title", item.ToolTip );

			// The item's attributes, including the title set just above, are queued onto the li.
			item.Attributes.AddAttributes( writer );

			AddXAttribute( writer, ClientAttributeAddress, ( ( IObjectBase ) item ).FullAddress );

			if ( isHorizontal )
			{
				writer.AddStyleAttribute( "float", "left" );
			}

			List<DataMenuRoles> roles = new List<DataMenuRoles>();

			// Root items take their role from the menu orientation and count as disabled when the
			// item or the whole menu is disabled. Deeper items use the group flag and check only
			// the item's own Enabled.
			if ( item.Level == 0 )
			{
				if ( _menu.GroupSettings.Orientation == Orientation.Vertical )
				{
					roles.Add( DataMenuRoles.MenuItemVerticalRoot );
					if ( item.Selected )
					{
						roles.Add( DataMenuRoles.MenuItemVerticalRootSelected );
					}
					if ( !item.Enabled || !_menu.Enabled )
					{
						roles.Add( DataMenuRoles.MenuItemVerticalRootDisabled );
					}
				}
				else
				{
					roles.Add( DataMenuRoles.MenuItemHorizontalRoot );
					if ( item.Selected )
					{
						roles.Add( DataMenuRoles.MenuItemHorizontalRootSelected );
					}
					if ( !item.Enabled || !_menu.Enabled )
					{
						roles.Add( DataMenuRoles.MenuItemHorizontalRootDisabled );
					}
				}
			}
			else
			{
				if ( isHorizontal )
				{
					roles.Add( DataMenuRoles.MenuItemHorizontal );

					if ( item.Selected )
					{
						roles.Add( DataMenuRoles.MenuItemHorizontalSelected );
					}
					if ( !item.Enabled )
					{
						roles.Add( DataMenuRoles.MenuItemHorizontalDisabled );
					}
				}
				else
				{
					roles.Add( DataMenuRoles.MenuItemVertical );

					if ( item.Selected )
					{
						roles.Add( DataMenuRoles.MenuItemVerticalSelected );
					}
					if ( !item.Enabled )
					{
						roles.Add( DataMenuRoles.MenuItemVerticalDisabled );
					}
				}
			}

			// Check for children item and apply a different style if an item has child items
			if ( item.HasChildren )
			{
				if ( isHorizontal )
				{
					roles.Add( DataMenuRoles.MenuItemHorizontalParent );
				}
				else
				{
					roles.Add( DataMenuRoles.MenuItemVerticalParent );
				}
			}

			// The collected roles, for example MenuItemHorizontalRoot and
			// MenuItemHorizontalRootSelected, plus any custom class, go onto the li.
			RenderItemClass( item, writer, roles.ToArray() );

			writer.AddAttribute( "unselectable", "on" );

			writer.RenderBeginTag( HtmlTextWriterTag.Li );

			// Queued after the li is opened, so the access key lands on the next tag: the item's
			// anchor, or the first tag its template renders.
			if ( !_wroteAccessKey )
			{
				writer.AddAttribute( HtmlTextWriterAttribute.Accesskey, item.Menu.AccessKey );
				_wroteAccessKey = true;
			}

			if ( ( ( ITemplatedObject ) item ).HasTemplate )
			{
				( ( ITemplatedObject ) item ).TemplateContainer.RenderControl( writer );
			}
			else
			{
				// At runtime the item URL wins and the menu's ItemSettings URL is the fallback. At
				// design time both are skipped, and disabled or URL-less items get "#".
				string navUrl = !_designTime ? item.ResolvedNavigateUrl : "";
				
				if ( String.IsNullOrEmpty( navUrl ) && !_designTime )
				{
					navUrl = _menu.ItemSettings.ResolvedNavigateUrl;
				}

				if ( navUrl != string.Empty && item.Enabled )
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Href, navUrl );
				}
				else
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Href, "#" );
				}

				writer.AddAttribute( HtmlTextWriterAttribute.Tabindex, "-1" );

				// An empty item Target falls back to ItemSettings.Target, and no target attribute
				// is written if that is empty too.
				string target = item.Target;
				if ( String.IsNullOrEmpty( target ) )
				{
					target = _menu.ItemSettings.Target;
				}

				if ( target != string.Empty )
				{
					writer.AddAttribute( HtmlTextWriterAttribute.Target, target );
				}

				// The link class comes from group orientation and whether the item is a root,
				// level 0, or a deeper item.
				if ( isHorizontal && item.Level < 1 )
				{
					AddClass( writer, DataMenuRoles.MenuItemHorizontalRootLink );
				}
				else if ( isHorizontal && item.Level > 0 )
				{
					AddClass( writer, DataMenuRoles.MenuItemHorizontalLink );
				}
				else if ( !isHorizontal && item.Level < 1 )
				{
					AddClass( writer, DataMenuRoles.MenuItemVerticalRootLink );
				}
				else if ( !isHorizontal && item.Level > 0 )
				{
					AddClass( writer, DataMenuRoles.MenuItemVerticalLink );
				}

				// If we return false in the onclick handler, then the item won't navigate.
				writer.AddAttribute( HtmlTextWriterAttribute.Onclick, "{return false;}" );

				writer.RenderBeginTag( HtmlTextWriterTag.A );

				// The icon URL falls back to ItemSettings. The alt text uses ImageToolTip, then
				// ToolTip, then Text; for example, an item with only Text "Save" gets alt="Save".
				string imageUrl = item.ImageUrl;
				string imageTooltip = item.ImageToolTip;

				if ( String.IsNullOrEmpty( imageUrl ) )
					imageUrl = _menu.ItemSettings.ImageUrl;

				if ( String.IsNullOrEmpty( imageTooltip ) && !String.IsNullOrEmpty( item.ToolTip ) )
					imageTooltip = item.ToolTip;
				else if ( String.IsNullOrEmpty( imageTooltip ) )
					imageTooltip = item.Text;

				if ( imageUrl.Length > 0 )
				{
					writer.AddAttribute( "src", StyleBot.ResolveImageUrl( imageUrl ) );
					writer.AddAttribute( "alt", imageTooltip );

					if ( isHorizontal )
					{
						AddClass( writer, DataMenuRoles.MenuItemHorizontalIcon );
					}
					else
					{
						AddClass( writer, DataMenuRoles.MenuItemVerticalIcon );
					}

					writer.RenderBeginTag( HtmlTextWriterTag.Img );
					writer.RenderEndTag();
				}

				// The text span repeats the item tooltip as its title. WriteEncodedText
				// HTML-encodes the text, and the two end tags close the span and then the anchor.
				if ( !String.IsNullOrEmpty( item.ToolTip ) )
					writer.AddAttribute( HtmlTextWriterAttribute.Title, item.ToolTip );

				writer.AddAttribute( HtmlTextWriterAttribute.Tabindex, "-1" );
				writer.AddAttribute( "unselectable", "on" );
				writer.RenderBeginTag( HtmlTextWriterTag.Span );

				writer.WriteEncodedText( item.Text );
				writer.RenderEndTag();
				writer.RenderEndTag();
			}

			// Child groups are written inside this li, before it closes, so nested ul or container
			// markup sits within its parent item.
			if ( item.HasChildren )
			{
				if ( _menu.EnableScrolling )
					RenderContainer( item.Items, writer );
				else
					RenderItems( item.Items, writer );
			}

			writer.RenderEndTag();
		}

		protected void AddClass( HtmlTextWriter writer, DataMenuRoles role, string classNames )
		{
			// The role class and the extra names are joined by a space, so an empty classNames
			// leaves a trailing space.
			string cssClass = StyleBot.GetStyleClassString( ( int )role ) + " " + classNames;

			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass );
		}

		/// <summary>
		/// Role classes are joined with single spaces and the last space is trimmed; this expects
		/// at least one role, since the trim assumes a trailing space.
		/// </summary>
		protected void AddClass( HtmlTextWriter writer, DataMenuRoles[] roles )
		{
			StringBuilder cssClass = new StringBuilder();

			foreach ( DataMenuRoles role in roles )
			{
				cssClass.Append( StyleBot.GetStyleClassString( ( int )role ) );
				cssClass.Append( " " );
			}

			cssClass.Remove( cssClass.Length - 1, 1 );

			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass.ToString() );
		}

		protected void AddClass( HtmlTextWriter writer, DataMenuRoles role )
		{
			this.AddClass( writer, role, "" );
		}
		#endregion

		/// <summary>
		/// Joins role classes the same way as AddClass, then appends the item's CssClass, or
		/// ItemSettings.CssClass when the item has none.
		/// </summary>
		protected void RenderItemClass( DataMenuItem item, HtmlTextWriter writer, DataMenuRoles[] roles )
		{
			StringBuilder cssClass = new StringBuilder();
			foreach ( DataMenuRoles role in roles )
			{
				cssClass.Append( StyleBot.GetStyleClassString( ( int )role ) );
				cssClass.Append( " " );
			}

			cssClass.Remove( cssClass.Length - 1, 1 );

			string customClass = item.CssClass;

			if ( String.IsNullOrEmpty( customClass ) )
				customClass = this._menu.ItemSettings.CssClass;

			if ( !String.IsNullOrEmpty( customClass ) )
				cssClass.AppendFormat( " {0}", customClass );

			writer.AddAttribute( HtmlTextWriterAttribute.Class, cssClass.ToString() );
		}

	}
}
