/*
 * Declares the Enter key press handler signature, which takes plain EventArgs.
 */
using System;
namespace Infragistics.Web.UI.EditorControls
{
	public delegate void TextEditorEnterKeyPressEventHandler ( object sender, EventArgs e );
}
