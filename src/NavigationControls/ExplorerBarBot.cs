/*
 * Server-side companion of the explorer bar control. It names the client type and script, hands
 * the Groups collection to base serialization, and writes client-only properties: the inner tree's
 * client ID, expand and collapse image URLs, tooltips and alt text. In SingleExpanded mode it also
 * tells the client which group to open. It turns the drag and drop flags off and defers post data
 * processing until view state has loaded or groups exist. It also supplies the CSS roles used for
 * app styling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{

    /// <summary>
    /// The ExplorerBarBot class implements the server-side 
    /// script and client state handling of the WebExplorerBar control.
    /// </summary>
	public class ExplorerBarBot : RunBot
    {
        #region Member variables
        /// <summary>
        /// Owner control, cast once in the constructor and read by every method below, either
        /// directly or through WeBar.
        /// </summary>
        private WebExplorerBar _weBar;
        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExplorerBarBot"/> class.
        /// </summary>
        /// <param name="iControlMain"></param>
        public ExplorerBarBot(IControlMain iControlMain)
            : base(iControlMain)
        {
            // The as-cast yields null instead of throwing when the control passed in is not a
            // WebExplorerBar.
            _weBar = iControlMain as WebExplorerBar;
        }

        #endregion Constructor

        #region Properties

        #region Public Properties

        #region Internal Properties

        /// <summary>
        /// Read-only accessor over _weBar; the methods below use it and the field interchangeably.
        /// </summary>
        private WebExplorerBar WeBar
        {
            get
            {
                return _weBar;
            }
        }
        #endregion Internal Properties

        #endregion Public Properties

		/// <summary>
		/// Adds and/or Modifies properties in a ScriptControlDescriptor
		/// </summary>
		protected internal override void PopulateScriptDescriptor(ScriptBehaviorDescriptor descriptor)
		{
			// Base fills the descriptor first, so the two assignments after it decide the final
			// Name and client Type.
			base.PopulateScriptDescriptor(descriptor);
			
			descriptor.Name = Control.ID;
			descriptor.Type = "Infragistics.Web.UI.WebExplorerBar";
		}

        #endregion  // Properties

        #region Methods

		/// <summary>
		/// Registers scripts to be added to the pages requesting this control
		/// </summary>
		/// <param name="scriptReferences"></param>
		protected override void RegisterScripts(List<ScriptReference> scriptReferences)
		{
			// The standard folder, the release folder and the file name go in together; the folder
			// plus file name match the web resource declared in ExplorerBarAssemblyRef.
			scriptReferences.Add(this.ResolveScriptReference(
				ExplorerBarAssemblyRef.ExplorerBarFolder,
				ExplorerBarAssemblyRef.ExplorerBarFolder_release,
                ExplorerBarAssemblyRef.ExplorerBar));
		}

        #region ClientObjects

        /// <summary>
        /// Build collection of client objects that may need expression serialization, translation to client names
        /// or extra serialization processing
        /// </summary>
        /// <param name="propertyObjectList"></param>
        protected override void SaveClientObjects(ArrayList propertyObjectList)
        {
            // Groups is the only collection added, so it is the one passed to the base for
            // client-name translation and extra serialization.
            propertyObjectList.Add(_weBar.Groups);
        }
        #endregion ClientObjects

        #region ScriptProperties
        /// <summary>
        /// Save client object properties that are not serialized during the BuildPropertyList method
        /// </summary>
        protected override void SaveClientProperties()
        {
            // Client ID of the inner tree control that backs the bar, written as the client-only
            // property dtID.
            WriteClientOnlyProperty("dtID", this.WeBar.InternalTree.ClientID);		

			// Writes nothing unless GroupExpandBehavior is SingleExpanded.
			this.SetInitializeGroupFlagWhenSingleExpandedMode();

            // Normal and hover URLs are resolved separately for each button; the pressed state is
            // never sent, since both button types return an empty PressedImageUrl.
            this.WriteClientOnlyProperty("expandImg", WeBar.GetResolvedNormalImageUrl(WeBar.ExpandButton));
            this.WriteClientOnlyProperty("expandHoverImg", WeBar.GetResolvedHoverImageUrl(WeBar.ExpandButton));

            this.WriteClientOnlyProperty("collapseImg", WeBar.GetResolvedNormalImageUrl(WeBar.CollapseButton));
            this.WriteClientOnlyProperty("collapseHoverImg", WeBar.GetResolvedHoverImageUrl(WeBar.CollapseButton));

            // Each tooltip and alt text below is written only when non-empty, so an empty or null
            // value produces no client property at all.
            if (!String.IsNullOrEmpty(WeBar.ExpandButton.ToolTip))
            {
                this.WriteClientOnlyProperty("expToolTip", WeBar.ExpandButton.ToolTip);
            }

            if (!String.IsNullOrEmpty(WeBar.CollapseButton.ToolTip))
            {
                this.WriteClientOnlyProperty("clpToolTip", WeBar.CollapseButton.ToolTip);
            }

            // RenderAltText gives the default alt text while AltText still holds its marker,
            // otherwise the text that will be rendered.
            if (!String.IsNullOrEmpty(WeBar.CollapseButton.RenderAltText))
            {
                this.WriteClientOnlyProperty("clpImgAlt", WeBar.CollapseButton.RenderAltText);
            }

            if (!String.IsNullOrEmpty(WeBar.ExpandButton.RenderAltText))
            {
                this.WriteClientOnlyProperty("expImgAlt", WeBar.ExpandButton.RenderAltText);
            }

            // Base serialization runs after all of this class's client-only properties have been
            // written.
            base.SaveClientProperties();
        }

		/// <summary>
		/// Writes at most one of two hints. On a first request with no expanded group added,
		/// exp1stGrpInSE is set to "True". When an expanded group was added, expGrpAddrInSE gets
		/// the FullAddress of the first group whose Expanded is true. A postback with no expanded
		/// group added writes nothing.
		/// </summary>
		private void SetInitializeGroupFlagWhenSingleExpandedMode()
		{
			if( this.WeBar.GroupExpandBehavior != GroupExpandBehavior.SingleExpanded )
				return;

			// A request is a first request only if it is none of: postback, cross-page postback,
			// page callback, or this control's own callback; a plain page load gives true.
			bool isFirstRequest = !( 
				Control.Page.IsPostBack || 
				Control.Page.IsCrossPagePostBack || 
				Control.Page.IsCallback || 
				this.IsCallback );

			// Inside this branch isFirstRequest is true, so ToString always writes "True".
			if( !this.WeBar.Groups.IsExpandedGroupAdded && 
				isFirstRequest )
			{
				this.WriteClientOnlyProperty( "exp1stGrpInSE", isFirstRequest.ToString() );
			}
			else if( this.WeBar.Groups.IsExpandedGroupAdded )
			{
				// Only top-level groups are scanned, and break keeps just the first expanded one;
				// if none has Expanded set, nothing is written.
				foreach( ExplorerBarGroup group in _weBar.Groups )
				{
					if( group.Expanded )
					{
						this.WriteClientOnlyProperty( "expGrpAddrInSE", group.FullAddress );
						break;
					}
				}
			}
		}

		/// <summary>
		/// Internal pass-throughs that expose the protected event and transaction lists to other
		/// code in the assembly.
		/// </summary>
		internal List<Pair> EventListInternal { get { return this.EventList; } }
		internal object[] TransactionListsInternal { get { return this.TransactionLists; } }

		protected override bool DeferLoadPostDataProcessing
		{
			get
			{
				// Deferral ends as soon as view state has loaded or at least one group exists;
				// only both conditions together defer.
				return !this.LoadViewStateCalled &&
				_weBar.Groups.Count == 0;
			}
		}

		protected internal override void HandleRaisePostDataChangedEvent()
		{
			base.HandleRaisePostDataChangedEvent();
		}
		#endregion ScriptProperties

		#endregion Methods

		#region BotUI

		protected override int PropCount { get { return 7; } }

		protected override void EnsureFlags()
		{
			base.EnsureFlags();

			// Set after base.EnsureFlags, forcing Draggable and Droppable to False for this
			// control.
			EnsureFlag(ClientUIFlags.Draggable, DefaultableBoolean.False);
			EnsureFlag(ClientUIFlags.Droppable, DefaultableBoolean.False);
		}

		#region AppStyling


		protected override Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo AppStyleInfo()
		{
			// Selector root passed to AppStyleInfo alongside the role list.
			const string SelectorRoot = "igeb_";

			#region RoleInfoValues , StringFormatCss0, StringFormat().ToArray()

			// Control is the only role whose second argument is 0; every other role passes -1.
			Framework.AppStyling.RoleInfo[] RoleInfoValues = new Framework.AppStyling.RoleInfo[]
			{
				new Framework.AppStyling.RoleInfo("Control", 0, null, 0), 
				new Framework.AppStyling.RoleInfo("Group", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupSelected", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupActive", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupHover", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("Item", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemImage", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemSelected", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemActive", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemHover", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemDisabled", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupContents", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupLabel", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupDisabled", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupExpanderImage", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemLabel", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("Holder", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("GroupLink", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemLink", -1, null, 0), 
				new Framework.AppStyling.RoleInfo("ItemParent", -1, null, 0)
			};

			#endregion // RoleInfoValues

			// Bundles the client object name, the base theme stylesheet, the selector root and the
			// roles into one styling description.
			return new Framework.AppStyling.AppStyleInfo(
				// Client ObjectName
				"WebExplorerBar",
				// BaseTheme name
				"ig_explorerbar.css",
				// SelectorRoot
				SelectorRoot,
			   // RoleInfoList
				RoleInfoValues);
		}

		#endregion // AppStyling

		#endregion BotUI

	}
}
