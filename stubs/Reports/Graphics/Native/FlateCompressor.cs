// Stand-in for the report engine's image compressor that the report renderer names: Flate (lossless) compression of image data.
namespace Infragistics.Documents.Reports.Graphics.Native
{
	/// <summary>
	/// Marks image data to be written with Flate (zlib) compression, which the PDF writer uses for
	/// images that are not JPEG.
	/// </summary>
	public class FlateCompressor
	{
	}
}
