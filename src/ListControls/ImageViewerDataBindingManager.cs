using System.Collections.Generic;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using System.Collections;
using Infragistics.Web.UI.Framework.Data;

using Infragistics.Shared;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Data-binding manager for the ImageViewer control.
    /// </summary>
    public class ImageViewerDataBindingManager : DataBindingManager
    {
        private WebImageViewer _imageViewer;

        public ImageViewerDataBindingManager(WebControl control)
            : base(control)
        {
            // Stays null when the control is not a WebImageViewer; every override below then fails
            // on first use, so this manager should only be built for an image viewer.
            _imageViewer = control as WebImageViewer;
        }

        #region Methods

        #region Protected Methods

        #region CreateCollection Method

        /// <summary>
        /// Creates the underlying collection for the bound items.
        /// </summary>
        /// <param name="parent">The parent of the entity for which to create a collection.</param>
        /// <returns>Returns the newly created collection.</returns>
        protected internal override IList CreateCollection(IDataObject parent)
        {
            // Returns the viewer's existing Items list rather than a new one, so bound items land
            // directly in the control and the parent argument is ignored.
            return _imageViewer.Items;
        }

        #endregion // CreateCollection Method

        #region CreateWebObject Method

        protected internal override IDataObject CreateWebObject(IList collection)
        {
            ImageItemCollection items = collection as ImageItemCollection;
            // Items come from the viewer's own factory and are added before being returned, so
            // each bound record appears in the list in data-source order.
            CollectionUIObject obj = _imageViewer.CallCreateItem();
            items.Add(obj as ImageItem);
            return obj;
        }

        #endregion // CreateWebObject Method

        #region OnItemBound Method

        /// <summary>
        /// Raised once per bound item after its fields are filled, giving page code a chance to
        /// adjust each ImageItem.
        /// </summary>
        protected internal override void OnItemBound(IDataObject dataObject)
        {
            // Call the ItemBound method of the parent (ImageViewer) to perform the custom ItemBound method.
            _imageViewer.CallOnItemBound(new ImageItemEventArgs(dataObject as ImageItem));
        }

        #endregion // OnItemBound Method

        #endregion // Protected Methods
        #endregion // Methods

        #region Methods

        #region Public Methods

        #region GetDefaultBinding Method

        /// <summary>
        /// Gets the default data-binding for the datasource associated with the parent control.
        /// </summary>
        /// <returns>Returns the data-binding for the parent control's items.</returns>
        public override DataBinding GetDefaultBinding()
        {
            // Get the default binding, referenced by the parent image viewer.
            return _imageViewer.ImageItemBinding;
        }

        #endregion // GetDefaultBinding Method

        #endregion // Public Methods
        #endregion // Methods
    }

}
