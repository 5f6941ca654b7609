using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Holds the number of behavior collections used by the grid.
    /// </summary>
    internal class BehaviorCount : ObjectBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BehaviorCount"/> class.
        /// </summary>
        /// <param name="count">Number of behavior collections.</param>
        public BehaviorCount(int count)
        {
            // Stored in property slot 0, the only slot this object declares.
            Count = count;
        }

        #endregion // Constructors

        #region Override properties

        /// <summary>
        /// Gets the number of properties.
        /// </summary>
        /// <value>A value indicating the number
        /// of properties in the control</value>
        protected override int PropCount
        {
            // One slot, index 0, which holds Count. Raise this if another stored property is
            // added.
            get { return 1; }
        }

        #endregion // Override properties

        #region Properties

        /// <summary>
        /// Gets or sets the number of behavior collections.
        /// </summary>
        public int Count
        {
            // Returns 0 when nothing has been stored in slot 0 yet.
            get { return GetValue<int>(0, 0); }
            set { SetValue(0, value); }
        }

        #endregion // Properties
    }
}
