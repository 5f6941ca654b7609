using System.Xml.XPath;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Defines the properties available for a <see cref="RuleNumberNode"/>
	/// </summary>
	public enum RuleNumberNodeProps
	{
		/// <summary>
		/// The <see cref="Rule"/> property
		/// </summary> 
		Rule = 0,
		/// <summary>
		/// This <see cref="Value"/> property
		/// </summary>
		Value = 1,

		/// <summary>
		/// The number of the property enums
		/// </summary>
		Count = 2
	}
}
