/*
 * Grouping settings for a hierarchical grid. Values are kept in the base GroupingSettings store,
 * some under string keys and some under numbered slots, with defaults returned when unset. The
 * group area is visible by default. Client collections are loaded from CollectionData after the
 * view state is restored. The empty-area text is sent to the client as hgsEmtTxt.
 */
namespace Infragistics.Web.UI.GridControls
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Xml.Serialization;

	using System.Xml.XPath;
	using System.Data.SqlTypes;


	using Infragistics.Web.UI;
	using Framework = Infragistics.Web.UI.Framework;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using Infragistics.Web.UI.EditorControls;
	using System.Security.Permissions;


	public class HierarchicalGridGroupingSettings : GroupingSettings
	{
		public HierarchicalGridGroupingSettings ( IBand band )
			: base(band)
		{

			// Visible is stored explicitly here as well as being the getter's default.
			this.GroupAreaVisibility = Visibility.Visible;
		}

		#region Properties

		#region prop names

		/// <summary>
		/// String keys under which some of the values below are stored.
		/// </summary>
		private const string EMPTY_GROUP_AREA_TEXT = "HP0";
		private const string GROUP_BY_AREA_LOCATION = "HP1";
		private const string GROUP_AREA_CSS_CLASS = "HP2";
		private const string ENABLE_COLUMN_GROUPING = "HP3";

		#endregion // prop names

		#region EnableColumnGrouping

		[DefaultValue(DefaultableBoolean.False)]
		[NotifyParentProperty(true)]
		public override DefaultableBoolean EnableColumnGrouping
		{
			get
			{
				return this.GetValue<DefaultableBoolean>(ENABLE_COLUMN_GROUPING, DefaultableBoolean.False);
			}
			set
			{
				this.SetValue(ENABLE_COLUMN_GROUPING, value);
			}
		}

		#endregion // EnableColumnGrouping

		#region EmptyGroupAreaText

		[LocalizedDescription("LD_HGS_P_EmptyGroupAreaText")]
		[NotifyParentProperty(true)]
		[DefaultValue("Drag a column here to group by.")]
		public string EmptyGroupAreaText
		{
			get
			{
				// Unset text falls back to a localized resource string rather than the text in the
				// DefaultValue attribute.
				return this.GetValue<string>(1, SR.GetString("WHDG_EmptyGroupAreaText"));
			}
			set
			{
				this.SetValue(1, value);
			}
		}

		#endregion // EmptyGroupAreaText

		#region GroupAreaVisibility

		[DefaultValue(Visibility.Visible)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_HGS_GroupAreaVisibility")]
		public Visibility GroupAreaVisibility
		{
			get
			{
				// GroupAreaVisibility uses numbered slot 0 rather than a string key.
				return this.GetValue<Visibility>(0, Visibility.Visible);
			}
			set
			{
				this.SetValue(0, value);
			}
		}

		#endregion // GroupAreaVisibility

		#region GroupAreaCssClass

		[DefaultValue("")]
		[LocalizedDescription("LD_HGS_GroupAreaCssClass")]
		[NotifyParentProperty(true)]
		public String GroupAreaCssClass
		{
			get
			{
				return this.GetValue<String>(GROUP_AREA_CSS_CLASS, String.Empty);
			}
			set
			{
				this.SetValue(GROUP_AREA_CSS_CLASS, value);
			}
		}

		#endregion // GroupAreaCssClass

		[NotifyParentProperty(true)]
		[DefaultValue(GroupByAreaLocation.Top)]
		[LocalizedDescription("LD_HGS_P_GroupByAreaLocation")]
		public GroupByAreaLocation GroupByAreaLocation
		{
			get
			{
				return this.GetValue<GroupByAreaLocation>(GROUP_BY_AREA_LOCATION, GroupByAreaLocation.Top);
			}
			set
			{
				this.SetValue(GROUP_BY_AREA_LOCATION, value);
			}
		}
		#endregion // Properties

		protected override int PropCount
		{
			get { return 2; }
		}

		/// <summary>
		/// Gets a value that indicates whether the state object should be serialized in a delayed manner.
		/// </summary>
		protected override bool DelayLoadingClientCollections
		{
			get { return true; }
		}

		/// <summary>
		/// Loads the client state information previously saved with <see cref="M:System.Web.UI.IStateManager.LoadViewState(System.Object)"/> if the object allows viewstate fallback
		/// </summary>
		/// <param name="state">An object that represents the client state to restore.</param>
		protected override void LoadViewState(object state)
		{
			base.LoadViewState(state);
			// Collections are loaded only when the base left collection data behind, after the
			// rest of the view state is in place.
			if (this.CollectionData != null)
			{
				this.LoadClientCollections(this.CollectionData);
			}
		}

		protected override void SaveClientProperties()
		{
			// The empty-area text is written before the base properties.
			this.WriteClientOnlyProperty("hgsEmtTxt", this.EmptyGroupAreaText);
			base.SaveClientProperties();
		}
	}
}
