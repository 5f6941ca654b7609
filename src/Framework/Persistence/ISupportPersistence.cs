namespace Infragistics.Web.UI.Framework.Persistence
{
	/// <summary>
	/// Controls that want to be aware of state saving/restoring implement this interface.
	/// </summary>
	public interface ISupportPersistence
	{
        /// <summary>
		/// Returns a <see cref="ControlData"/> defining the state of the implementing control.
		/// </summary>
		/// <returns>A <see cref="ControlData"/> object representing the state of the object.</returns>
		ControlData SaveSettings();
		/// <summary>
		/// Restores state from data of the kind SaveSettings returns.
		/// </summary>
		void LoadSettings( ControlData data );
	}
}
