/*
 * Slider value types: seven numeric kinds, then DateTime and TimeSpan.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public enum SliderValueType { Double, Float, Decimal, Long, Int, Short, Byte, DateTime, TimeSpan }
}
