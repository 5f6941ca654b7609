/*
 * Renders a ContainerGrid on top of the base grid renderer. CreateRowId builds the row attribute
 * template from fixed name/placeholder pairs, adding the load-on-demand pairs only when
 * InitialDataBindDepth is 0 or more. RenderContents refreshes styles, handlers and behaviors in
 * design mode, and generates hidden CSS classes during callbacks, before base rendering.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	#region ContainerGridRenderer
	internal class ContainerGridRenderer : GridRenderer
	{
        #region Members

        /// <summary>
        /// Name/placeholder pairs; IsExpanded, chlGCnt, IsEmptyParent and Populated match keys that
        /// ContainerGridRecord.GenerateAttributes writes.
        /// </summary>
        private string[] _attributes = new string[] { "adr", "{@adr}", "tag", "{@tag}", "chlGCnt", "{@chlGCnt}", "exp", "{@IsExpanded}"};
		private string[] _lodAttributes = new string[] { /*Lod */ "iep", "{@IsEmptyParent}", "ppd", "{@Populated}" };
        #endregion //Members

        #region Properties

        private ContainerGrid ContainerGrid
        {
            get
            {
                return this.Grid as ContainerGrid;
            }
        }
        
        #endregion //Properties

        #region Methods

        #region Overridden Methods

		protected override string CreateRowId()
		{
			string[] ownAttr = null;
			// With the load-on-demand pairs the template has 8 + 4 = 12 entries, otherwise 8.
			if (this.ContainerGrid.MainGrid.InitialDataBindDepth >= 0)
			{
				ownAttr = new string[this._attributes.Length + this._lodAttributes.Length];
				this._attributes.CopyTo(ownAttr, 0);
				this._lodAttributes.CopyTo(ownAttr, this._attributes.Length);
			}
			else
			{
				ownAttr = new string[this._attributes.Length];
				this._attributes.CopyTo(ownAttr, 0);
			}
			return Grid.RunBot.GetXAttributeString(ownAttr);
		}

        protected internal override void RenderContents(System.Web.UI.HtmlTextWriter writer)
        {
			ContainerGrid ctn = this.Control as ContainerGrid;
			if (ctn.RunBot.DesignMode)
			{
				((GridBot)ctn.RunBot).RefreshAppStyleInfo();
				ctn.InitHandlers();
				ctn.BehaviorsInternal.LoadBehaviors();
			}

			if (ctn.MainGrid.RunBot.IsCallback)
            {				
                ctn.GenerateHiddenCssClasses();
            }
            base.RenderContents(writer);
        }
        #endregion //Overridden Methods

        #endregion //Methods
    }
	#endregion //ContainerGridRenderer
}
