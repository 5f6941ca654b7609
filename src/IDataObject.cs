using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Interface for data objects to render data.
    /// </summary>
    public interface IDataObject : IUIObject
    {
        /// <summary>
        /// Data item represented by this instance of the data object.
        /// </summary>
        object DataItem { get; set; }

        /// <summary>
        /// Ensures that an Itemtemplate has been defined.
        /// </summary>
        void EnsureTemplate();
    }
	
}
