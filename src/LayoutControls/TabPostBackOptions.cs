#region Using directives
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
#endregion

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Custom class for setting AJAX properties.
	/// </summary>
	public class TabPostBackOptions
	{
		#region Members

		/// <summary>
		/// Reset and IsEmpty rebuild these as "AO" plus 0 to 7; numbering must stay contiguous and
		/// match NumberOfProps.
		/// </summary>
		private const string EnableAjaxID="AO0";
		private const string EnableDynamicUpdatePanelsID="AO1";
		private const string EnableAsyncUpdateAllTabsID="AO2";
		private const string EnableReloadingUnselectedTabID="AO3";
		private const string EnableReloadingOnTabClickID="AO4";
		private const string EnableLoadOnDemandID="AO5";
		private const string EnableLoadOnDemandUrlID="AO6";
		private const string EnableLoadOnDemandViewStateID="AO7";

		private WebTab _owner;
		private const int NumberOfProps=8;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Creates an instance of the <see cref="TabPostBackOptions"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="WebTab"/> object that owns the <see cref="TabPostBackOptions"/> object.</param>
		internal TabPostBackOptions(WebTab owner)
		{
			this._owner = owner;
		}
		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Overrides the framework ToString method and returns a string containing information about the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if (this.IsEmpty)
				return string.Empty;
			string hasData = SR.GetString("LD_HasData");
			if (hasData != null && hasData.Length > 0)
				return hasData;
			return "(Has Data)";
		}
		#endregion //Methods

		#region Properties

		#region Public Properties

		/// <summary>
		/// Gets or sets whether the control enables AJAX. Each tab is bound to a separate <see cref="UpdatePanel"/> control.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableAjax")]
		public bool EnableAjax
		{
			get { return GetValue(EnableAjaxID).Length > 0; }
			set 
			{
				// Only a real change stores the value and makes the owner recheck its templates,
				// avoiding rebuilds on repeated sets.
				if (this.EnableAjax != value)
				{
					SetValue(EnableAjaxID, value ? "1" :"");
					if (this._owner != null )
						this._owner.CheckTemplates();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the dynamic update panels are enabled.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableDynamicUpdatePanels")]
		public bool EnableDynamicUpdatePanels
		{
			// Inverted storage: empty means true, so the default true needs no state and Reset
			// turns it back on.
			get { return GetValue(EnableDynamicUpdatePanelsID).Length == 0; }
			set 
			{
				if (this.EnableDynamicUpdatePanels != value)
				{
					SetValue(EnableDynamicUpdatePanelsID, value ? "" :"1");
					if (this._owner != null )
						this._owner.CheckTemplates();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to update all tabs when AJAX is enabled.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableAsyncUpdateAllTabs")]
		public bool EnableAsyncUpdateAllTabs
		{
			get { return GetValue(EnableAsyncUpdateAllTabsID).Length > 0; }
			// Unlike the options nearby, changing this does not make the owner recheck templates.
			set { SetValue(EnableAsyncUpdateAllTabsID, value ? "1" :""); }
		}

		/// <summary>
		/// Gets or sets whether the unselected tab always load when selected.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableReloadingUnselectedTab")]
		public bool EnableReloadingUnselectedTab
		{
			get { return GetValue(EnableReloadingUnselectedTabID).Length > 0; }
			set 
			{
				if (this.EnableReloadingUnselectedTab != value)
				{
					SetValue(EnableReloadingUnselectedTabID, value ? "1" :"");
					if (this._owner != null )
						this._owner.CheckTemplates();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the tab always loads when selected by clicking it with the mouse.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableReloadingOnTabClick")]
		public bool EnableReloadingOnTabClick
		{
			get { return GetValue(EnableReloadingOnTabClickID).Length > 0; }
			set { SetValue(EnableReloadingOnTabClickID, value ? "1" :""); }
		}

		/// <summary>
		/// Gets or sets whether the tab content loads on demand (Deprecated, use the <see cref="ContentTabItem.EnableLoadOnDemandUrl"/> property).
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableLoadOnDemand")]
		public bool EnableLoadOnDemand
		{
			get { return GetValue(EnableLoadOnDemandID).Length > 0; }
			set 
			{
				if (this.EnableLoadOnDemand != value)
				{
					SetValue(EnableLoadOnDemandID, value ? "1" :"");
					if (this._owner != null )
						this._owner.CheckTemplates();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether all <see cref="ContentTabItem"/> objects are rendered on demand. (Deprecated, use the <see cref="ContentTabItem.EnableLoadOnDemandUrl"/> property).
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableLoadOnDemandUrl")]
		public bool EnableLoadOnDemandUrl
		{
			get { return GetValue(EnableLoadOnDemandUrlID).Length > 0; }
			set { SetValue(EnableLoadOnDemandUrlID, value ? "1" :""); }
		}

		/// <summary>
		/// Gets or sets whether the view state is enabled during load on demand.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(true)]
		[LocalizedDescription("LD_TabPostBackOptions_P_EnableLoadOnDemandViewState")]
		public bool EnableLoadOnDemandViewState
		{
			// Inverted like EnableDynamicUpdatePanels: empty means enabled.
			get { return GetValue(EnableLoadOnDemandViewStateID).Length == 0; }
			set { SetValue(EnableLoadOnDemandViewStateID, value ? "" :"1"); }
		}
		#endregion //Public Properties

		#region Internal Properties
		internal string GetValue(string id)
		{
			if (this._owner == null)
				return string.Empty;
			return this._owner.GetSubValue(id, string.Empty);
		}
		internal void SetValue(string id, string val)
		{
            if (this._owner == null)
                return;
			this._owner.SetSubValue(id, val);
		}
		#endregion //Internal Properties

		#region Public Methods
		/// <summary>
		/// Resets the TabPostBackOptions class to the default values.
		/// </summary>
		public void Reset()
		{
			if (this._owner == null)
				return;
			for (int i = 0; i < NumberOfProps; i++)
			{
				// Reset writes the stored values directly and so never calls CheckTemplates,
				// unlike the property setters.
				if (this.GetValue("AO" + i).Length > 0)
					this.SetValue("AO" + i, string.Empty);
			}
		}

		#endregion //Public Methods

		#region Internal Properties

		/// <summary>
		/// Used internally to determine if the section data is empty.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEmpty
		{
			get
			{
				if (this._owner == null)
					return true;
				for (int i = 0; i < NumberOfProps; i++)
				{
					if (this.GetValue("AO" + i).Length > 0)
						return false;
				}
				return true;
			}
		}
		#endregion //Internal Properties

		#endregion //Properties
	}

}
