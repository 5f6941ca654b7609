using System.Xml.XPath;


namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Defines the properties available for a <see cref="RuleBooleanNode"/>
	/// </summary>
	public enum RuleBoolNodeProps
	{
		/// <summary>
		/// The <see cref="Rule"/> property
		/// </summary>
		Rule = 0,
		/// <summary>
		/// The number of the property enums
		/// </summary>
		Count = 1
	}
}
