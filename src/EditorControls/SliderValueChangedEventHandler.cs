/*
 * Handler signature receiving a sender and SliderValueChangedEventArgs for slider value changes.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public delegate void SliderValueChangedEventHandler ( object sender, SliderValueChangedEventArgs e );
}
