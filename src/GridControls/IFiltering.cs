/*
 * Filtering behavior contract built from three hook groups, each made of an event, a Handled flag
 * and a raising method; the first two write filter item XML through an XmlTextWriter.
 */
namespace Infragistics.Web.UI.GridControls
{
	public interface IFiltering : IBehaviorInterface
	{
		event GridBehaviorEvents.BeforeFilterItemApplyTemplateHandler BeforeFilterItemApplyTemplate;
		bool BeforeFilterItemApplyTemplateHandled { get; }
		bool OnBeforeFilterItemApplyTemplate( System.Xml.XmlTextWriter writer );

		event GridBehaviorEvents.BeforeFilterItemMatchTemplateHandler BeforeFilterItemMatchTemplate;
		bool BeforeFilterItemMatchTemplateHandled { get; }
		/// <summary>
		/// Besides the writer, this hook receives a RenderFilterItemXml delegate.
		/// </summary>
		bool OnBeforeFilterItemMatchTemplate( System.Xml.XmlTextWriter writer, GridBehaviorEvents.RenderFilterItemXml renderFilterItemXml );

		event GridBehaviorEvents.FilterItemXmlAttributesHandler FilterItemXmlAttributes;
		bool FilterItemXmlAttributesHandled{ get; }
		/// <summary>
		/// Unlike the other two hooks, this one takes a GridRecordItem and returns nothing.
		/// </summary>
		void OnFilterItemXmlAttributes( GridRecordItem item );
	}
}
