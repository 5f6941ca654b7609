using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	#region EditingColumnSetting
	/// <summary>
	/// The cell editing settings of one column: its editor, validator and read-only state.
	/// </summary>
	public class EditingColumnSetting : ColumnEditSetting
	{
		/// <summary>
		/// Initializes a new instance of the EditingColumnSetting class.
		/// </summary>
		/// <param name="grid">The grid of the column.</param>
		public EditingColumnSetting(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the EditingColumnSetting class.
		/// </summary>
		public EditingColumnSetting()
		{
		}
	}
	#endregion //EditingColumnSetting

	#region EditingColumnSettings
	/// <summary>
	/// A collection of <see cref="EditingColumnSetting"/> objects.
	/// </summary>
	public class EditingColumnSettings : ColumnSettingCollection
	{
		/// <summary>
		/// Initializes a new instance of the EditingColumnSettings class.
		/// </summary>
		/// <param name="grid">The grid of the columns.</param>
		public EditingColumnSettings(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the EditingColumnSettings class.
		/// </summary>
		public EditingColumnSettings()
		{
		}

		/// <summary>
		/// Creates the objects of the collection.
		/// </summary>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			return new EditingColumnSetting(this.Grid);
		}

		/// <summary>
		/// Adds a setting to the collection.
		/// </summary>
		public void Add(EditingColumnSetting setting)
		{
			this.InternalAdd(setting);
			if (((IStateManager)this).IsTrackingViewState)
				this.SetDirty();
		}

		/// <summary>
		/// Gets the setting of a column, or null.
		/// </summary>
		public new EditingColumnSetting this[string columnKey]
		{
			get { return base[columnKey] as EditingColumnSetting; }
		}

		/// <summary>
		/// Gets the setting at an index.
		/// </summary>
		public new EditingColumnSetting this[int index]
		{
			get { return (EditingColumnSetting)this.List[index]; }
			set { this.List[index] = value; }
		}
	}
	#endregion //EditingColumnSettings
}
