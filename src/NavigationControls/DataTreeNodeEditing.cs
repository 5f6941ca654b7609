using System;

using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Web.UI.HtmlControls;

using Infragistics.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Represents editing of the tree behavior.
	/// </summary>
	public class DataTreeNodeEditing : ObjectBase
	{
		#region Private Data

		private WebDataTree _dataTree;

		/// <summary>
		/// Slots in the client property array; each must stay below PropCount (5).
		/// </summary>
		private const int EnabledIndex = 0;
		private const int EnableOnF2Index = 1;
		private const int EnableOnDoubleClickIndex = 2;
		private const int InternalEditorCssClassIndex = 3;
		private const int EnableOnSingleClickWhenActiveIndex = 4;

		#endregion //Private Data

		#region Contructors
		/// <summary>
		/// DataTreeNodeEditing constructor.
		/// </summary>
		public DataTreeNodeEditing() : base()
		{
		}


		/// <summary>
		/// DataTreeNodeEditing constructor.
		/// </summary>
		public DataTreeNodeEditing(WebDataTree tree)
		{
			this._dataTree = tree;
		}
		#endregion //Constructors

		#region Public Methods

		#region Client

			#region Enabled
		/// <summary>
		/// Gets/sets whether the tree nodes can be edited on the client.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NE_Enabled")]
		public bool Enabled
		{
			get
			{
				return this.GetValue(EnabledIndex, false);
			}
			set
			{
				this.SetValue(EnabledIndex, value);
			}
		}
			#endregion //Enabled

			#region EnableOnF2
		/// <summary>
		/// Gets/sets whether the text of a node can be edited on the client by pressing 'F2' while the node is active.  The node must be 'Editable.'
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NE_EnableOnF2")]
		public bool EnableOnF2
		{
			get
			{
				return this.GetValue(EnableOnF2Index, false);
			}
			set
			{
				this.SetValue(EnableOnF2Index, value);
			}
		}
			#endregion //EnableOnF2

			#region EnableOnDoubleClick
		/// <summary>
		/// Gets/sets whether the text of a node can be edited on the client by double-clicking ther node.  The node must be 'Editable.'
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NE_EnableOnDoubleClick")]
		public bool EnableOnDoubleClick
		{
			get
			{
				return this.GetValue(EnableOnDoubleClickIndex, false);
			}
			set
			{
				this.SetValue(EnableOnDoubleClickIndex, value);
			}
		}
			#endregion //EnableOnDoubleClick

			#region EnableOnSingleClickWhenActive
		/// <summary>
		/// Gets/sets whether the text of the node can be edited on the client by single-clicking the node when it is active.  The node must be 'Editable.'
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NE_EnableOnSingleClickWhenActive")]
		public bool EnableOnSingleClickWhenActive
		{
			get
			{
				return this.GetValue(EnableOnSingleClickWhenActiveIndex, false);
			}
			set
			{
				this.SetValue(EnableOnSingleClickWhenActiveIndex, value);
			}
		}
			#endregion //EnableOnSingleClickWhenActive

			#region InternalEditorCssClass
		/// <summary>
		/// Gets/sets the CSS class for the internal client editor of the node.
		/// </summary>
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_DT_NE_InternalEditorCssClass")]
		public String InternalEditorCssClass
		{
			get
			{
				return this.GetValue(InternalEditorCssClassIndex, String.Empty);
			}
			set
			{
				this.SetValue(InternalEditorCssClassIndex, value);
			}
		}
			#endregion //InternalEditorCssClass

		#endregion //Client

		#endregion //Public Methods

		#region Properties

			#region Private

		/// <summary>
		/// Returns the number of client side properties.
		/// </summary>
		protected override int PropCount
		{
			// Must be one more than the highest index above (4).
			get { return 5; }
		}

			#endregion //Private
		#endregion //Properties
	}
}
