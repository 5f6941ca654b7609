using System;
using System.ComponentModel;
using System.Web.UI;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// The pane that a <see cref="LayoutControl"/> holds in its <see cref="LayoutPaneCollection"/>.
	/// It is the base of <see cref="ContentPane"/> and the panes of the layout controls.
	/// </summary>
	[ToolboxItem(false)]
	[PersistChildren(false)]
	public class LayoutPane : CollectionControlObject
	{
		#region Constructor
		/// <summary>
		/// Creates a new pane.
		/// </summary>
		public LayoutPane()
			: base()
		{
		}
		#endregion //Constructor

		#region Base class overrides

		/// <summary>
		/// A pane renders as a block element.
		/// </summary>
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		/// <summary>
		/// The pane's numbered property slots run up to <see cref="LayoutPaneProps.Count"/>.
		/// </summary>
		protected override int PropCount
		{
			get { return (int)LayoutPaneProps.Count; }
		}

		#endregion //Base class overrides
	}
}
