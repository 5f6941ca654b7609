using System.Text;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using Infragistics.Shared;
namespace Infragistics.Web.UI.EditorControls 
{
	/// <summary>
	/// Specifies whether an auto-postback occurs if a certain event occurs in the editor.
	/// </summary>
	public class TextEditorAutoPostBackFlags : ObjectBase
	{
		#region Constants

		/// <summary>
		/// The one-letter keys name the entries in this object's saved state, so changing one would
		/// stop earlier saved state from reading back into the same property.
		/// </summary>
		const string ValueChangedID		= "A";
		const string EnterKeyDownID		= "B";
		const string CustomButtonClickID	= "C";

		#endregion // Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of <see cref="TextEditorAutoPostBackFlags"/>.
		/// </summary>
		/// <param name="trackViewState">If true, observes change logging.</param>
		public TextEditorAutoPostBackFlags(bool trackViewState) : base(trackViewState)
		{
		}

		#endregion // Constructor

		#region Properties

		#region ValueChanged

		/// <summary>
		/// Causes the editor to synchronously post back to the server if the value of the editor has been changed by the user.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The following list describes the postback behavior based on the "ValueChanged" property setting.
		/// </para>
		/// <list type="table">
		/// <listheader>
		/// <term>AutoPostBackFlag</term> 
		/// <description>Description</description> 
		/// </listheader>
		/// <item>
		/// <term>Off</term> 
		/// <description>The editor will not post back to the server when the value changes. This is the default value.</description> 
		/// </item>
		/// <item>
		/// <term>On</term> 
		/// <description>The editor will post back to the server immediately after the editor value is changed.</description> 
		/// </item>
		/// </list>
		/// <para class="note"><b>Important: </b><see cref="WebTextEditor"/> does not post back to the server if the value changes because of the <see cref="WebTextEditor.Value"/> property being set in server code.</para>
		/// <para class="note"><b>Important: </b>The 'EnterKeyDown' <see cref="TextEditorAutoPostBackFlags"/> must also be set to AutoPostBackFlag.On for value change events in the WebTextEditor control to be raised server-side when using the virtual mode characteristics of ig_controlsDataBinding.</para>
		/// </remarks>
		/// <seealso cref="WebTextEditor.ValueChanged"/>
		/// <seealso cref="TextEditorAutoPostBackFlags"/>
		[DefaultValue(AutoPostBackFlag.Off)]
		[LocalizedDescription("LD_TextEditorAutoPostBackFlags_ValueChanged")]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag ValueChanged
		{
			get
			{
				// Off is returned when nothing has been stored, which matches the DefaultValue
				// attribute above.
				return (AutoPostBackFlag)this.GetValue(ValueChangedID, AutoPostBackFlag.Off);
			}
			set
			{
				this.SetValue(ValueChangedID, value);
			}
		}

		#endregion //ValueChanged

		#region EnterKeyDown

		/// <summary>
		/// Causes the editor to synchronously post back to the server if the Enter key is pressed in the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The following list describes the postback behavior based on the 'EnterKeyDown' property setting.
		/// </para>
		/// <list type="table">
		/// <listheader>
		/// <term>AutoPostBackFlag</term> 
		/// <description>Description</description> 
		/// </listheader>
		/// <item>
		/// <term>Off</term> 
		/// <description>The editor will not post back to the server when the Enter key is pressed. This is the default value.</description> 
		/// </item>
		/// <item>
		/// <term>On</term> 
		/// <description>The editor will post back to the server when the Enter key is pressed even if the value of the text editor has not been changed.</description> 
		/// </item>
		/// </list>
		/// <para class="note"><b>Important: </b>The 'ValueChanged' <see cref="TextEditorAutoPostBackFlags"/> is not automatically changed to AutoPostBackFlag.On when the 'EnterKeyDown' 'AutoPostBackFlag' is changed to AutoPostBackFlag.On. You must also set the 'ValueChanged' 'AutoPostBackFlag' to AutoPostBackFlag.On for value change events in the WebTextEditor control to be raised server-side when using the virtual mode characteristics of ig_controlsDataBinding.</para>
		/// </remarks>
		/// <seealso cref="WebTextEditor.EnterKeyDown"/>
		/// <seealso cref="TextEditorAutoPostBackFlags"/>
		[LocalizedDescription("LD_TextEditorAutoPostBackFlags_EnterKey")]
		[NotifyParentProperty(true)]
		[DefaultValue(AutoPostBackFlag.Off)]
		public AutoPostBackFlag EnterKeyDown
		{
			get
			{
				// Off is returned when nothing has been stored, which matches the DefaultValue
				// attribute above.
				return (AutoPostBackFlag)this.GetValue(EnterKeyDownID, AutoPostBackFlag.Off);
			}
			set
			{
				this.SetValue(EnterKeyDownID, value);
			}
		}

		#endregion //EnterKeyDown

		#region CustomButtonClick

		/// <summary>
		/// Causes the editor to synchronously post back to the server if the custom button in the editor is clicked by the user.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The following list describes the postback behavior based on the 'CustomButtonClick' property setting.
		/// </para>
		/// <list type="table">
		/// <listheader>
		/// <term>AutoPostBackFlag</term> 
		/// <description>Description</description> 
		/// </listheader>
		/// <item>
		/// <term>Off</term> 
		/// <description>The editor will not post back to the server when the custom button is clicked. This is the default value.</description> 
		/// </item>
		/// <item>
		/// <term>On</term> 
		/// <description>The editor will post back to the server when the custom button in the editor is clicked.</description> 
		/// </item>
		/// </list>
		/// <para class="note"><b>Important: </b>The 'ValueChanged' <see cref="TextEditorAutoPostBackFlags"/> is not automatically changed to AutoPostBackFlag.On when the 'CustomButtonClick' 'AutoPostBackFlag' is changed to AutoPostBackFlag.On. You must also set the 'ValueChanged' 'AutoPostBackFlag' to AutoPostBackFlag.On for value change events in the WebTextEditor control to be raised server-side when using the virtual mode characteristics of ig_controlsDataBinding.</para>
		/// </remarks>
		/// <seealso cref="WebTextEditor.CustomButtonClick"/>
		/// <seealso cref="TextEditorAutoPostBackFlags"/>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TextEditorAutoPostBackFlags_CustomButton")]
		[DefaultValue(AutoPostBackFlag.Off)]
		public AutoPostBackFlag CustomButtonClick
		{
			get
			{
				// Off is returned when nothing has been stored, which matches the DefaultValue
				// attribute above.
				return (AutoPostBackFlag)this.GetValue(CustomButtonClickID, AutoPostBackFlag.Off);
			}
			set
			{
				this.SetValue(CustomButtonClickID, value);
			}
		}

		#endregion //CustomButtonClick
		
		#endregion // Properties

		#region Base class overrides

		#region IsEmpty

		/// <summary>
		/// <see cref="ObjectBase.IsEmpty"/>
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// The object counts as empty only while all three flags still hold their default
				// of Off, so a property added here must also be added to this test.
				return (this.ValueChanged == AutoPostBackFlag.Off && this.EnterKeyDown == AutoPostBackFlag.Off && this.CustomButtonClick == AutoPostBackFlag.Off);
			}
		}

		#endregion // IsEmpty

			#region ToString

		/// <summary>
		/// <see cref="ObjectBase.ToString"/>
		/// </summary>
		public override string ToString()
		{
			// An empty object returns an empty string and any other returns the localized "has
			// data" text, so the flag values themselves never show up in this string.
			if (this.IsEmpty)
				return string.Empty;
			else
				return SR.GetString("LD_HasData");
		} 

			#endregion // ToString

		#endregion //Base class overrides
	}
}
