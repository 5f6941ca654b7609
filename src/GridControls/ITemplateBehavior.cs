/*
 * Lists a behavior's template names and instantiates its templates.
 */
namespace Infragistics.Web.UI.GridControls
{
    public interface ITemplateBehavior
    {
        string[] GetTemplateNames();
        void InstantiateTemplates();
    }
}
