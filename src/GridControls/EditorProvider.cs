using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// A general editor provider that can be inherited from to encapsulate any type of editor control.
	/// </summary>

	public abstract class EditorProvider<TEditorControl> : EditorProviderBase
		where TEditorControl : WebControl, new()
	{
		#region Member Vars

		private TEditorControl _editor;

		#endregion // Member Vars

		#region Constructor

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public EditorProvider()
			: base()
		{
		}

		#endregion // Constructor

		#region ShouldSerializeEditorControl
		/// <summary>
		/// Returns whether this editor control should be serialized.
		/// </summary>
		protected bool ShouldSerializeEditorControl()
		{
			// Always true, so the editor's settings are always serialized with the provider.
			return true;
		}

		#endregion // ShouldSerializeEditorControl

		#region EditorControl Property

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		/// <summary>
		/// Returns an instance of the editor that this provider will use to edit the cell's value.
		/// </summary>
		public TEditorControl EditorControl
		{
			get
			{
				if ( this._editor == null )
				{
					// Lazy creation: the editor is built once, on first access.
					this._editor = this.CreateEditor( );
					if ( this._editor != null )
					{
						// Predictable client IDs let the client find the editor through the grid's
						// naming.
						this._editor.ClientIDMode = System.Web.UI.ClientIDMode.Predictable;
						// Runs only after the editor field is assigned, so overrides can read
						// EditorControl without creating it again.
						this.InitializeEditor( );
					}
				}

				return this._editor;
			}
		}

		#endregion EditorControl Property

		#region GetEditor

		/// <summary>
		/// Returns the WebControl for this provider
		/// </summary>
		/// <returns>The editor control.</returns>
		public override WebControl GetEditor()
		{
			return this.EditorControl;
		}
		#endregion // GetEditor

		#region CreateEditor

		/// <summary>
		/// Creates the instance of the editor that is used in the provider. Should only be overridden if its not a standard WebControl.
		/// </summary>
		protected virtual TEditorControl CreateEditor()
		{
			return new TEditorControl();
		}
		#endregion // CreateEditor
	}
}
