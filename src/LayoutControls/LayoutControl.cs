using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// LayoutControl is a container control that is used hosts a Layout.
	/// </summary>
	public abstract class LayoutControl : ControlMain
	{	

        #region Constructor
        /// <summary>
		/// Create an instance of the LayoutControl.
		/// </summary>
		protected LayoutControl()
		{}
        #endregion //Constructor

		#region Base class overrides
		#region Rendering

        #region CreateLayoutPane
        /// <summary>
		/// Creates the pane that will be used by the parent container.
		/// </summary>
		/// <returns>LayoutPane</returns>
		protected internal virtual LayoutPane CreateLayoutPane()
		{
            // Derived containers override this method to supply their own pane type. The base
            // version returns a plain LayoutPane.
            return new LayoutPane();
		}
        #endregion //CreateLayoutPane
		#endregion //Rendering

		#endregion //Base class overrides
    }
}
