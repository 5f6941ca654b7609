using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// SelectType defines Selecting Elements<see cref="Column"/> or <see cref="SelectedColumn"/>. 
	/// There are three different types : <see cref="None"/>, <see cref="Single"/> and <see cref="Multiple"/> .
	/// </summary>
	public enum SelectType
	{
		/// <summary>
		/// Disable Selecting Elements
		/// </summary>
		None = 0,
		/// <summary>
		/// You can select just one element.
		/// </summary>
		Single = 1,

		/// <summary>
		/// You can select multiple elements.
		/// </summary>
		Multiple = 2
	}

}
