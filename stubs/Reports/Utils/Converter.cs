// Stand-in for the report engine's unit converter that the exporters name: points, pixels (96 per inch), millimetres and twips.
namespace Infragistics.Documents.Reports.Utils
{
	/// <summary>
	/// Converts lengths between the units the exporters use. A point is 1/72 inch, a pixel 1/96 inch,
	/// a twip 1/20 point.
	/// </summary>
	public static class Converter
	{
		public static float PixelsToPoints(float pixels)
		{
			return pixels * 72f / 96f;
		}

		public static float MillimetersToPoints(float millimeters)
		{
			return millimeters * 72f / 25.4f;
		}

		public static float PointsToMillimeters(float points)
		{
			return points * 25.4f / 72f;
		}

		public static float PointsToTwips(float points)
		{
			return points * 20f;
		}
	}
}
