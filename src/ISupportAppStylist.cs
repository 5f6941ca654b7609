using System;
using System.Collections.Generic;
using Infragistics.Web.UI.Framework.AppStyling;
using System.Web.UI.HtmlControls;
using System.Windows.Forms;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Defines an interface that needs to be implemented by controls for AppStyling.
    /// </summary>
    public interface ISupportAppStylist
    {
        #region Properties

        /// <summary>
        /// Returns the corrent <see cref="Infragistics.Web.UI.Framework.AppStyling.AppStyleInfo"/> instance.
        /// </summary>
        AppStyleInfo StyleInfo { get; }

        #endregion Properties

        #region Methods
        
        /// <summary>
        /// Add controls that needs to be rendered to the page.
        /// </summary>
        /// <param name="form">The instance of <see cref="HtmlForm"/> where controls will be added.</param>
        void AddControlsToFormForRender(HtmlForm form);

        #endregion Methods

        #region Internal properties

        /// <summary>
        /// Returns the category name of the control.
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Returns the path to the directory of the control's nested css file.
        /// </summary>
        string EmbeddedCssFileDir { get; }

        /// <summary>
        /// Returns the collection of control's images in the nested directory.
        /// </summary>
        string[] EmbeddedBGImageNames { get; }

        /// <summary>
        /// Returns the directory path of the control's nested images.
        /// </summary>
        string EmbeddedBGImagesDir { get; }

        /// <summary>
        /// Returns a collection of <see cref="System.Web.UI.Triplet"/> objects which contain a collection of values for each image that is defined for the control.
        /// These values take the form of
        /// First = ResourceName
        /// Second = StyleClass
        /// Third = RelativeUrl
        /// </summary>
        System.Web.UI.Triplet[] DefaultImageInfo { get; }

        /// <summary>
        /// Returns embedded directory for the control's default images.
        /// </summary>
        string DefaultImageEmbeddedDir { get; }

        /// <summary>
        /// Returns the path to the shortcut script.
        /// </summary>
        string ShortcutScriptFilePath { get; }

        /// <summary>
        /// Returns the list of control types which will be created and rendered as part of this control.
        /// </summary>
        List<Type> ControlTypes { get; }

        /// <summary>
        /// Returns instance of user control for the AppStylist Canvas.
        /// </summary>
        UserControl CanvasOptions { get; }
        #endregion
    }
}
