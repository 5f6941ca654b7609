using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Design-time editor of a <see cref="GroupedRecordCollection"/>. Grouped rows come from the
	/// grouping of the grid, so the editor lists them and neither adds nor removes any.
	/// </summary>
	public class GroupedRecordCollectionEditor : CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of the GroupedRecordCollectionEditor class.
		/// </summary>
		/// <param name="type">The type of the collection.</param>
		public GroupedRecordCollectionEditor(Type type)
			: base(type)
		{
		}

		/// <summary>
		/// No grouped row can be created in the editor.
		/// </summary>
		protected override Type[] CreateNewItemTypes()
		{
			return new Type[0];
		}

		/// <summary>
		/// No grouped row can be removed in the editor.
		/// </summary>
		protected override bool CanRemoveInstance(object value)
		{
			return false;
		}
	}

	/// <summary>
	/// Property grid editor of a <see cref="GroupedRecordCollection"/>: the collection is shown and not edited.
	/// </summary>
	public class GroupedRecordCollectionWebPropertyEditor : UITypeEditor
	{
		/// <summary>
		/// The collection has no edit style.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
