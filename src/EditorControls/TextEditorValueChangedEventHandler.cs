/*
 * Handler signature receiving a sender and TextEditorValueChangedEventArgs for value changes.
 */
namespace Infragistics.Web.UI.EditorControls
{
	public delegate void TextEditorValueChangedEventHandler ( object sender, TextEditorValueChangedEventArgs e );
}
