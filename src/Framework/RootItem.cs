#region Using directives

using System.Web.UI;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.Framework.Data;
using System.Web.UI.WebControls;
using System.ComponentModel;

#endregion // Using directives

namespace Infragistics.Web.UI.Framework
{
    public class RootItem : HierarchicalUIObject
    {
        private HierarchicalDataBoundControlMain _hierarchicalDataBoundControlMain;
      
        #region Constructor
        /// <summary>
        /// The root keeps its own reference because it has no ControlMain chain to resolve one
        /// through.
        /// </summary>
        internal RootItem(HierarchicalDataBoundControlMain hierarchicalDataBoundControlMain) {
            this._hierarchicalDataBoundControlMain = hierarchicalDataBoundControlMain;     
        }
        #endregion Constructor
        
        #region Properties

        #region Public

        #region Browsable(false)

        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal override HierarchicalDataBoundControlMain HierarchicalDataBoundControlMain {
            get {
                // Returned directly instead of casting ControlMain, so lazy child creation works
                // on the root before any owner is set.
                return this._hierarchicalDataBoundControlMain;
            }
            set {
                this._hierarchicalDataBoundControlMain = value;
            }
        }

        /// <summary>
        /// This RootItem type has no data and no real node, it is a container
        /// and this metod always returns an empty string.
        /// </summary>
        protected internal override string FullAddress {
            get {
                // Empty, so first-level children build addresses that start with their own index
                // and have no leading dot.
                return string.Empty;
            }
        }

        /// <summary>
        /// Reports the current levet of the node in the binding heirarchy.
        /// </summary>
        public override int Level {
            get {
                // -1 lets the root's direct children compute level 0 through ParentItem.Level + 1.
                return -1;
            }
        }
        #endregion Browsable(false)
        #endregion Public
        
        #endregion Properties
    }
}
