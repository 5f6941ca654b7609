using System.ComponentModel;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents the root node used as the parent during a partial callback.
	/// </summary>
	public class CallbackParentNode : DataTreeNode
	{
		#region Member Variables

		private WebDataTree _dataTree;

		#endregion //Member Variables

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="dataTree">The tree that owns the node.</param>
		public CallbackParentNode(WebDataTree dataTree)
		{
			_dataTree = dataTree;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Returns an empty address.
		/// </summary>
		protected internal override string FullAddress
		{
			get
			{
				// The callback parent is the root of the partial tree, so its children build their
				// addresses from an empty prefix.
				return "";
			}
		}

		/// <summary>
		/// Returns the level of the node, which is always the root level.
		/// </summary>
		public override int Level
		{
			get
			{
				// Forced to 0 so children bound under it are treated as top-level in the callback.
				return 0;
			}
		}

		/// <summary>
		/// Gets/sets the tree that owns the node.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override NavControl NavControl
		{
			get
			{
				return _dataTree;
			}
			set
			{
				_dataTree = (WebDataTree)value;
				// Also sets ControlMain so child items created under this node resolve the same
				// tree.
				this.ControlMain = value;
			}
		}

		#endregion //Properties
	}
}
