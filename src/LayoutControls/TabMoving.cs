#region Using directives
using System.Web.UI;
using System.ComponentModel;
using Infragistics.Web.UI.Framework;
#endregion

namespace Infragistics.Web.UI.LayoutControls
{
    /// <summary>
    /// Custom class used to set behaviors and CSS styles of the tab drag and drop.
    /// </summary>
	public class TabMoving
	{
		#region Members

		/// <summary>
		/// Reset and IsEmpty rebuild these keys as "TM" plus 0 to 2; keep the numbering contiguous
		/// and NumberOfProps in step.
		/// </summary>
		private const string EnabledID="TM0";
		private const string CssClassID="TM1";
		private const string MarkUpCssClassID = "TM2";

		private WebTab _owner;
		private const int NumberOfProps=3;
		#endregion //Members

		#region Constructors

		/// <summary>
		/// Creates an instance of the <see cref="TabMoving"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="WebTab"/> object that owns the <see cref="TabMoving"/> object.</param>
		internal TabMoving(WebTab owner)
		{
			this._owner = owner;
		}
		#endregion //Constructors

		#region Methods

		/// <summary>
		/// Overrides the framework ToString method and returns a string containing information about the properties have been changed.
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
		/// Gets or sets if the tabs are moveable.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("LD_TabMoving_P_Enabled")]
		public bool Enabled
		{
			// Empty means false and "1" means true, so the default false costs no state.
			get { return GetValue(EnabledID).Length > 0; }
			set { SetValue(EnabledID, value ? "1" :""); }
		}

		/// <summary>
		/// Gets or sets the cascading stylesheet (CSS) class to use when rendering the tabs.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabMoving_P_CssClass")]
		[DefaultValue("")]
		public string CssClass
		{
			get { return GetValue(CssClassID); }
			set { SetValue(CssClassID, value); }
		}

		/// <summary>
		/// Gets or sets the cascading stylesheet (CSS) class that determines the style of the indicator.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_TabMoving_P_MarkUpCssClass")]
		[DefaultValue("")]
		public string MarkUpCssClass
		{
			get { return GetValue(MarkUpCssClassID); }
			set { SetValue(MarkUpCssClassID, value); }
		}
		#endregion //Public Properties

		#region Internal Properties
		internal string GetValue(string id)
		{
			// Without an owner, reads return empty and writes are dropped.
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
		/// Resets the TabMoving class to the default values.
		/// </summary>
		public void Reset()
		{
			if (this._owner == null)
				return;
			for (int i = 0; i < NumberOfProps; i++)
			{
				if (this.GetValue("TM" + i).Length > 0)
					this.SetValue("TM" + i, string.Empty);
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
					if (this.GetValue("TM" + i).Length > 0)
						return false;
				}
				return true;
			}
		}
		#endregion //Internal Properties

		#endregion //Properties
	}

}
