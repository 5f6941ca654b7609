/*
 * Checks for each type whether editing and rendering are supported, and renders values to strings.
 */
using System;

namespace Infragistics.Web.UI.GridControls
{
    public interface ISupportEmbeddableEditors
    {
        bool CanEditType(Type t);
        bool CanRenderType(Type t);

        string RenderValue(object obj);

    }
}
