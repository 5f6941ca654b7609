namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	///		FileFormat is defined as an enumeration of file formats included in the document object model 
    ///     support.
	/// </summary>
	public enum FileFormat
	{
		/// <summary>
		///     PDF file format.
		/// </summary>
		PDF,

		/// <summary>
		///     XPS file format.
		/// </summary>
		XPS
	}
}
