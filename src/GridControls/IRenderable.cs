namespace Infragistics.Web.UI.GridControls
{
    using System.Web.UI;

    /// <summary>
    /// Defines an object that can be rendered to any <see cref="HtmlTextWriter"/>.
    /// </summary>
    public interface IRenderable
    {

      /// <summary>
      /// Renders the outer html of the element to the specified <see cref="HtmlTextWriter"/>.
      /// </summary>
      /// <param name="stream">The output for the rendering.</param>
      void Render(HtmlTextWriter stream);

      /// <summary>
      /// Renders the inner html of the element to the specified <see cref="HtmlTextWriter"/>.
      /// </summary>
      /// <param name="stream">The output for the rendering.</param>
      void RenderInner(HtmlTextWriter stream);

    }
}
