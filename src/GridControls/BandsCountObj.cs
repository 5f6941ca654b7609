using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Holds the number of bands of the hierarchical grid in its client state.
    /// </summary>
    internal class BandsCountObj : ObjectBase
    {
        /// <summary>
        /// Gets the number of properties.
        /// </summary>
        protected override int PropCount
        {
            get { return (int)BandsCountObjProps.Count; }
        }

        /// <summary>
        /// Gets or sets the number of bands.
        /// </summary>
        public int Count
        {
            get { return GetValue((int)BandsCountObjProps.BandCnt, 0); }
            set { SetValue((int)BandsCountObjProps.BandCnt, value); }
        }
    }
}
