using System.ComponentModel;
using Infragistics.Web.UI.Framework;
namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Provides settings for the DialogWindow AutoPostBack property flags.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The AutoPostBack flags enable server-based events to fire when the associated client-side event of DialogWindow occurs. When the flag is set to On, the page is posted back to the server and the event raised. For information on DialogWindow's server-side events, see <see cref="WebDialogWindow" />.
	/// </para>
	/// </remarks>
	public class DialogWindowAutoPostBackFlags : ObjectBase
	{
		#region Constructor

		/// <summary>
		/// Constructs a new instance of <see cref="DialogWindowAutoPostBackFlags" />. 
		/// </summary>
		public DialogWindowAutoPostBackFlags( bool trackViewState ) : base( trackViewState )
		{
		}

		#endregion // Constructor

		#region Properties

			#region Public

				#region Moved

		/// <summary>
		/// Single-letter key under which the Moved flag is stored in the base object's state. Each
		/// flag in this class needs its own distinct key, since a shared key would make two flags
		/// read and write the same slot.
		/// </summary>
		private const string MovedID = "M";

		/// <summary>
		/// Posts back to the server when the <see cref="WebDialogWindow.Moved">Moved</see> event occurs on the client.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>This property is not generally set directly.</b> It is reflected in the HTML Markup as a result of 
		/// modifying the DialogWindow.AutoPostBackFlags.Moved property or through designtime.
		/// </para>
		/// </remarks>
		[NotifyParentProperty( true )]
		[LocalizedDescription("LD_DialogWindowAutoPostBackFlags_P_Moved")]
		[DefaultValue( AutoPostBackFlag.Off )]
        public AutoPostBackFlag Moved
		{
			get
			{
				// An unset key reads back as Off. This matches the DefaultValue attribute, so a
				// flag left at its default stays out of the markup.
				return (AutoPostBackFlag)base.GetValue( MovedID, (int)AutoPostBackFlag.Off );
			}
			set
			{
				base.SetValue( MovedID, (int)value );
			}
		}

				#endregion

				#region Resized

		/// <summary>
		/// Storage key for the Resized flag. It must differ from "M" and "W".
		/// </summary>
		private const string ResizedID = "R";

		/// <summary>
		/// Posts back to the server when the <see cref="WebDialogWindow.Resized">Resized</see> event occurs on the client.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>This property is not generally set directly.</b> It is reflected in the HTML Markup as a result of 
		/// modifying the DialogWindow.AutoPostBackFlags.Resized property or through designtime.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowAutoPostBackFlags_P_Resized")]
		[DefaultValue( AutoPostBackFlag.Off )]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag Resized
		{
			get
			{
				return (AutoPostBackFlag)base.GetValue( ResizedID, (int)AutoPostBackFlag.Off );
			}
			set
			{
				base.SetValue( ResizedID, (int)value );
			}
		}
				
				#endregion

				#region WindowStateChange

		/// <summary>
		/// Storage key for the WindowStateChange flag. It must differ from "M" and "R".
		/// </summary>
		private const string WindowStateChangeID = "W";

		/// <summary>
		/// Posts back to the server when the <see cref="WebDialogWindow.WindowStateChanged">WindowStateChanged</see> event occurs on the client.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// <b>This property is not generally set directly.</b> It is reflected in the HTML Markup as a result of 
		/// modifying the DialogWindow.AutoPostBackFlags.WindowStateChange property or through designtime.
		/// </para>
		/// </remarks>
		[LocalizedDescription("LD_DialogWindowAutoPostBackFlags_P_WindowStateChange")]
		[DefaultValue( AutoPostBackFlag.Off )]
		[NotifyParentProperty(true)]
		public AutoPostBackFlag WindowStateChange
		{
			get
			{
				return (AutoPostBackFlag)base.GetValue( WindowStateChangeID, (int)AutoPostBackFlag.Off );
			}
			set
			{
				base.SetValue( WindowStateChangeID, (int)value );
			}
		}
				
				#endregion // WindowStateChange
				
			#endregion // Public
		
			#region Base class overrides

				#region IsEmpty

		public override bool IsEmpty
		{
			get
			{
				// When the object cannot hold data at all, it counts as empty no matter what the
				// flags report.
				if ( !this.IsDataPossible )
					return true;

				// Empty only when all three flags are Off. A new flag added to this class must
				// also be added here, or it will be treated as empty while it is set.
				return	( this.Moved == AutoPostBackFlag.Off ) &&
						( this.Resized == AutoPostBackFlag.Off ) &&
						( this.WindowStateChange == AutoPostBackFlag.Off );
			}
		} 

				#endregion // IsEmpty
				
				#region ToString

		/// <summary>
		/// Returns an empty string or "(Has Data)"
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An empty object shows as a blank string.
			if ( this.IsEmpty )
				return string.Empty;

			// The localized text is used when it is present. If the lookup returns null or an
			// empty string, the fixed English text below is returned instead.
			string hasData = SR.GetString( "LD_HasData" );
			if ( hasData != null && hasData.Length != 0 )
				return hasData;

			return "(Has Data)";
		}

				#endregion // ToString

			#endregion // Base class overrides

		#endregion //Properties
	}
}
