using System.ComponentModel;
using System.Web.UI;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	#region SortingColumnSetting
	/// <summary>
	/// The sorting settings of one column.
	/// </summary>
	public class SortingColumnSetting : ColumnSetting
	{
		private enum Prop
		{
			Sortable = 0,
			MergeCells = 1,
			Count = 2
		}

		/// <summary>
		/// Initializes a new instance of the SortingColumnSetting class.
		/// </summary>
		/// <param name="grid">The grid of the column.</param>
		public SortingColumnSetting(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SortingColumnSetting class.
		/// </summary>
		public SortingColumnSetting()
		{
		}

		/// <summary>
		/// Gets or sets whether the column can be sorted.
		/// </summary>
		[DefaultValue(true)]
		[NotifyParentProperty(true)]
		public bool Sortable
		{
			get { return this.GetValue((int)Prop.Sortable, true); }
			set { this.SetValue((int)Prop.Sortable, value); }
		}

		/// <summary>
		/// Gets or sets whether equal neighbouring values of the sorted column are shown merged into one cell.
		/// </summary>
		[DefaultValue(false)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_P_MergeCells")]
		public bool MergeCells
		{
			get { return this.GetValue((int)Prop.MergeCells, false); }
			set { this.SetValue((int)Prop.MergeCells, value); }
		}

		/// <summary>
		/// The number of positional properties.
		/// </summary>
		protected override int PropCount
		{
			get { return (int)Prop.Count; }
		}
	}
	#endregion //SortingColumnSetting

	#region SortingColumnSettings
	/// <summary>
	/// A collection of <see cref="SortingColumnSetting"/> objects.
	/// </summary>
	public class SortingColumnSettings : ColumnSettingCollection
	{
		/// <summary>
		/// Initializes a new instance of the SortingColumnSettings class.
		/// </summary>
		/// <param name="grid">The grid of the columns.</param>
		public SortingColumnSettings(WebDataGrid grid)
			: base(grid)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SortingColumnSettings class.
		/// </summary>
		public SortingColumnSettings()
		{
		}

		/// <summary>
		/// Creates the objects of the collection.
		/// </summary>
		protected internal override ICollectionObject CreateCollectionObject(string objectType)
		{
			return new SortingColumnSetting(this.Grid);
		}

		/// <summary>
		/// Adds a setting to the collection.
		/// </summary>
		public void Add(SortingColumnSetting setting)
		{
			this.InternalAdd(setting);
			if (((IStateManager)this).IsTrackingViewState)
				this.SetDirty();
		}

		/// <summary>
		/// Gets the setting of a column, or null.
		/// </summary>
		public new SortingColumnSetting this[string columnKey]
		{
			get { return base[columnKey] as SortingColumnSetting; }
		}

		/// <summary>
		/// Gets the setting at an index.
		/// </summary>
		public new SortingColumnSetting this[int index]
		{
			get { return (SortingColumnSetting)this.List[index]; }
			set { this.List[index] = value; }
		}
	}
	#endregion //SortingColumnSettings
}
