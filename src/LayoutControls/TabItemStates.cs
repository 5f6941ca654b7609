#region Using directives
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
#endregion

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Custom class to allow setting properties to show different behaviors based on the state of the <see cref="ContentTabItem"/>
	/// </summary>
	public class TabItemStates
	{
		#region Members

		/// <summary>
		/// The digit in each key must match the loop index in Reset and IsEmpty, which build "TIS0"
		/// to "TIS3" by number; a new option needs the next digit and a larger NumberOfProps.
		/// </summary>
		private const string EnableHoverID="TIS0";
		private const string EnableSelectedID="TIS1";
		private const string EnableDisabledID="TIS2";
		private const string EnableActiveID="TIS3";

		private WebTab _owner;
		private const int NumberOfProps=4;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Creates an instance of the <see cref="TabItemStates"/> class
		/// </summary>
		/// <param name="owner">The <see cref="WebTab"/> object that owns the <see cref="TabItemStates"/> object.</param>
		internal TabItemStates( WebTab owner)
		{
			this._owner = owner;
		}
		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Overrides the framework ToString method and returns a string containing information about the state of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Shown in the designer property grid: empty when nothing is set, else a localized
			// "has data" marker.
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
		/// Gets or sets whether the tab header has a different appearance when hovering with the mouse.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabItemStates_P_EnableHover")]
		[DefaultValue(true)]
		public bool EnableHover
		{
			// Inverted storage: empty means true, "1" means false, so the default true takes no
			// state and a reset restores it.
			get { return GetValue(EnableHoverID).Length == 0; }
			set { SetValue(EnableHoverID, value ? string.Empty : "1"); }
		}

		/// <summary>
		/// Gets or sets whether the selected <see cref="ContentTabItem"/> header has a different appearance.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabItemStates_P_EnableSelected")]
		[DefaultValue(true)]
		public bool EnableSelected
		{
			get { return GetValue(EnableSelectedID).Length == 0; }
			set { SetValue(EnableSelectedID, value ? string.Empty : "1"); }
		}

		/// <summary>
		/// Gets or sets whether the disabled <see cref="ContentTabItem"/> header has a different appearance.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabItemStates_P_EnableDisabled")]
		[DefaultValue(true)]
		public bool EnableDisabled
		{
			get { return GetValue(EnableDisabledID).Length == 0; }
			set { SetValue(EnableDisabledID, value ? string.Empty : "1"); }
		}

		/// <summary>
		/// Gets or sets whether the active <see cref="ContentTabItem"/> header has a different appearance.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabItemStates_P_EnableActive")]
		[DefaultValue(true)]
		public bool EnableActive
		{
			get { return GetValue(EnableActiveID).Length == 0; }
			set { SetValue(EnableActiveID, value ? string.Empty : "1"); }
		}

		#endregion //Public Properties

		#region Internal Properties
		internal string GetValue(string id)
		{
			// Without an owner, reads return defaults and writes are dropped.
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
		/// Resets the TabItemStates class to the default values.
		/// </summary>
		public void Reset()
		{
			if (this._owner == null)
				return;
			for (int i = 0; i < NumberOfProps; i++)
			{
				// Writes only keys that hold a value, so untouched keys are not added to state.
				if (this.GetValue("TIS" + i).Length > 0)
					this.SetValue("TIS" + i, string.Empty);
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
					if (this.GetValue("TIS" + i).Length > 0)
						return false;
				}
				return true;
			}
		}
		#endregion //Internal Properties

		#endregion //Properties
	}

}
