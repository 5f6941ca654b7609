using System.Web.UI;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Web;

namespace Infragistics.Web.UI
{
	/// <summary>
	/// The InfragisticsCDN exposes two properties to manipulate the underlying CDN settings.
	/// </summary>
	public class InfragisticsCDN
	{
		#region Public methods
		/// <summary>
		/// Determines the string that should display in the collection editor when this object is collapsed.
		/// </summary>
		/// <returns>a empty string</returns>
		public override string ToString() 
		{
			// Returns empty so the collapsed entry in the designer's collection editor shows no
			// text.
			return string.Empty;
		}
		#endregion //Public methods

		#region Properties
		/// <summary>
		/// Both fields start as the enum's default value; per the DefaultValue attributes below
		/// this is expected to be NotSet, which leaves the decision to whatever reads these
		/// settings.
		/// </summary>
		DefaultableBoolean _enableCDN;
		DefaultableBoolean _enableCombining;

		/// <summary>
		/// Sets or gets if the Infragistics CDN is enabled for static resources.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WSM_IC_P_EnableCDN")]
		[System.ComponentModel.DefaultValue(DefaultableBoolean.NotSet)]
		public DefaultableBoolean EnableCDN
		{
			get
			{
				return _enableCDN;
			}
			set
			{
				_enableCDN = value;
			}
		}

		/// <summary>
		/// Sets or gets if the Infragistics CSS/Script combining is enabled for static resources.
		/// </summary>
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_WSM_IC_P_EnableCombining")]
		[System.ComponentModel.DefaultValue(DefaultableBoolean.NotSet)]
		public DefaultableBoolean EnableCombining
		{
			get
			{
				return _enableCombining;
			}
			set
			{
				_enableCombining = value;
			}
		}
		#endregion //Properties
	}
}
