#region Using directives

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.EditorControls;
using Infragistics.Web.UI.ListControls;
using Infragistics.Web.UI.Framework;

using Infragistics.Web.UI.Framework.Data;



#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Provider for the cell TextEditor control class.
	/// </summary>
	public class TextEditorProvider : EditorProvider< Infragistics.Web.UI.EditorControls.WebTextEditor >
	{
		#region Constructor

		/// <summary>
		/// Creates an instance of the TextEditorProvider class.
		/// </summary>
		public TextEditorProvider()
		{
		}

		/// <summary>
		/// Creates an instance of the TextEditorProvider class.
		/// </summary>
		/// <param name="id"></param>
		public TextEditorProvider( string id )
		{
			// A null or empty id leaves ID unset rather than assigning an empty value.
			if (id != null && id.Length > 0)
			{
				this.ID = id;
			}
		}

		#endregion //Constructor

		#region Base class overrides

			#region CanEditType

		/// <summary>
		/// Indicates whether an editor can edit a field of the specified Type.
		/// </summary>
		/// <param name="t">The type.</param>
		/// <returns>True if the editor can edit this type false if it cannot.</returns>
		protected override bool CanEditType( System.Type t )
		{
            // The match is on the exact full name, so only System.String is editable here;
            // subclasses and other types, including nullable ones, are refused.
            string typeName = t.FullName;
            if( typeName == "System.String" )
            {	
				return true;
			} 

			return false;
		}

			#endregion //CanEditType

			#region ClientObjectClassName

		/// <summary>
		/// Gets the name of client object class.
		/// </summary>
		protected override string ClientObjectClassName
		{
			get
			{
				return "Infragistics.Web.UI.TextEditorProvider";
			}
		}
			#endregion //ClientObjectClassName

		#endregion //Base class overrides

		#region Properties
			#region Public
				#region ExitEditModeOnEnter
		/// <summary>
		/// Returns/sets whether to exit grid edit mode when Enter key is pressed
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool ExitEditModeOnEnter
		{
			// Slot 1 holds this flag; when nothing has been stored, the getter returns true to
			// match DefaultValue.
			get { return this.GetValue(1, true); }
			set { this.SetValue(1, value); }
		}
				#endregion //ExitEditModeOnEnter
			#endregion //Public

			#region Private/Internal

		/// <summary>
		/// Gets the count of properties.
		/// </summary>
		protected override int PropCount
		{
			// This must cover the highest slot index in use: slot 1 needs a count of 2.
			get { return 2; }
		}

			#endregion //Private/Internal
		#endregion //Properties
	}
}
