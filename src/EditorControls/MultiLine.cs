using System.Text;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;


namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// Holds properties for rendering WebEditors as multiline.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// By default all editors are rendered as single line and the are sized based on the data they contain and their internal properties. The MultiLine class allows
	/// to configurate certain behaviours that will force the magnitude of the rendered DIV to be bigger than default.
	/// </para>
	/// </remarks>
	public class MultiLine : Framework.ObjectBase
	{
		/// <summary>
		/// Short keys for the stored values. Changing one stops previously stored state from being
		/// read under the new key.
		/// </summary>
		private const string ColumnsID = "A"; //Infragistics.Web.UI.EditorControls.MultiLine_ColumnsID
		private const string RowsID = "B"; //Infragistics.Web.UI.EditorControls.MultiLine_RowsID
		private const string WrapID = "C"; //Infragistics.Web.UI.EditorControls.MultiLine_WrapID
        private const string OverflowID = "D";
						
		internal MultiLine(bool trackViewState)
			: base(trackViewState)
		{
		}

        /// <summary>
		/// Gets or sets via one of the <see cref="ContentOverflow"/> enumeration values, what is the overw out of the 
		/// text editor in its multiline mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When WebTextEditor is rendered with multiline property the Overflow property defines what will be overwritten as the user types.
		/// If ContentOverflow.CropAndScroll, ContentOverflow.Crop or ContentOverflows.Hide are set then the TextArea element will break the text it displays using the <br/> tag.
		/// If ContentOverflow.Auto or ContentOverflow.Scroll are set vertical and horizontal scroll bars will be rendered to allow the user to scroll the text hidden from the view.
		/// </para>
		/// </remarks>
        [DefaultValue(ContentOverflow.Auto), NotifyParentProperty(true), LocalizedDescription("LD_TextEditor_MultiLine_Overflow")]
		public ContentOverflow Overflow
		{
			// The enum is stored as an int. An unset value reads back as Auto, matching the
			// DefaultValue attribute.
			get { return (ContentOverflow)GetValue(OverflowID, (int)ContentOverflow.Auto); }
			set { SetValue(OverflowID, (int)value); }
		}

		/// <summary>
		/// Gets or sets a value indicating how tall the underlying HTML TextArea element should be in rows.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In multiline mode the WebTextEditor control can be rendered bigger than the default. By default the multiline mode uses two rows (32px)
		/// but this property allows to specify a different number of rows to be used. When the Rows property is changed the TextArea element diensions
		/// is changed but the parent DIV is still sized as defined by the WebTextEditor.Width and WebTextEditor.Height properties.
		/// The isMultiline property of the client side WebTextEditor instance returns true if the WebTextEditor editor is rendered in multiline mode.
		/// (Note that WebMaskEditors do not allow render as multiline)
		/// </para>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Columns"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Wrap"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Overflow"/>
		/// </remarks>
        [NotifyParentProperty(true), LocalizedDescription("LD_TextEditor_MultiLine_Rows"), DefaultValue(2)]
		public int Rows
		{
			// The fallback of 2 must stay in line with DefaultValue(2) and with the check in
			// IsEmpty.
			get { return GetValue(RowsID, 2); }
			set { SetValue(RowsID, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating how wide the underlying HTML TextArea element should be in columns.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In multiline mode the WebTextEditor control can be rendered wider than the default. By default the multiline mode uses 20 columns
		/// (usually about 128px) but this property allows to specify a different number of columns to be used. When this property is changed the 
		/// TextArea element diensions is changed but the parent DIV is still sized as defined by the WebTextEditor.Width and WebTextEditor.Height properties.
		/// </para>
		/// </remarks>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Rows"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Wrap"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Overflow"/>
        [NotifyParentProperty(true), LocalizedDescription("LD_TextEditor_MultiLine_Columns"), DefaultValue(20)]
		public int Columns
		{
			// The fallback of 20 must stay in line with DefaultValue(20) and with the check in
			// IsEmpty.
			get { return GetValue(ColumnsID, 20); }
			set { SetValue(ColumnsID, value); }
		}
		
		/// <summary>
		/// Gets or sets a value indicating if the text exceeding the specified <see cref="Infragistics.Web.UI.EditorControls.MultiLine.Columns"/>
		/// of the TextArea element should be wrapped to the next line.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// In multiline mode the WebTextEditor control can be rendered wider than the default. By default the multiline mode uses 20 columns
		/// (usually about 128px) but this property allows to specify a different number of columns to be used. When this property is changed the 
		/// TextArea element diensions is changed but the parent DIV is still sized as defined by the WebTextEditor.
		/// </para>
		/// </remarks>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Columns"/>
		/// <seealso cref="Infragistics.Web.UI.EditorControls.MultiLine.Rows"/>
        [NotifyParentProperty(true), LocalizedDescription("LD_TextEditor_MultiLine_Wrap"), DefaultValue(true)]
		public bool Wrap
		{
			// The fallback of true must stay in line with DefaultValue(true) and with the check in
			// IsEmpty.
			get { return GetValue(WrapID, true); }
			set { SetValue(WrapID, value); }
		}
		
		/// <summary>
		/// Indicates if data is set in this instance
		/// </summary>
		public override string ToString()
		{
			// With no data set this shows as blank. Otherwise it shows the localized resource
			// text, with no fixed fallback.
			if (IsEmpty)
				return string.Empty;
			return SR.GetString("LD_HasData");
		}

		/// <summary>
		/// Indicates if this instance has no data.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// When data cannot be held, the values below are not read and the instance counts
				// as empty.
				if (!IsDataPossible)
					return true;

                // The instance counts as empty only while all four values equal their defaults.
                // For example, Rows = 3 makes it non-empty, and setting it back to 2 makes it
                // empty again. Changing a default means updating this line as well.
                return Wrap && Columns == 20 && Rows == 2 && Overflow == ContentOverflow.Auto;
			}
		}
	}
}
