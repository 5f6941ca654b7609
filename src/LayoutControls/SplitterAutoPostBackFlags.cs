using System.Text;
using System.ComponentModel;

using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.LayoutControls
{
	/// <summary>
	/// Represents AutoPostBack flags.
	/// </summary>
	public class SplitterAutoPostBackFlags : ObjectBase
	{
		/// <summary>
		/// These short keys are the names that go into the serialized client state. Changing one
		/// breaks matching with the client script and with saved view state.
		/// </summary>
		private const string CollapsedID = "C";
		private const string ExpandedID = "E";
		private const string SplitterBarPositionChangedID = "P";

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="trackViewState">Indicates whether to track the view state.</param>
		public SplitterAutoPostBackFlags (bool trackViewState) : base(trackViewState) {}

		#endregion //Constructors

		#region Properties

			#region Collapsed

			/// <summary>
			/// Gets or sets a value indicating whether the action will cause automatic sending of a pre-defined equivalent ASP.NET 
			/// server event, which is raised during postback processing via a RaisePostBackData Event method.        
			/// </summary>
            /// <remarks>
            /// <para class="body">
            /// Internally, when a postback is triggered from client the serialized property
            /// values will be specified as part of the clientstate string and on the server this
            /// value will be examined to determine which event of the splitter to fire.
            /// </para>
            /// </remarks>
			[DefaultValue(AutoPostBackFlag.Off)]
			[NotifyParentProperty(true)]
			[LocalizedDescription("LD_SplitterAutoPostBackFlags_P_Collapsed")]
			public AutoPostBackFlag Collapsed
			{
				// The flag is stored as an int, and the default 0 must equal AutoPostBackFlag.Off,
				// as the DefaultValue attribute asserts.
				get { return (AutoPostBackFlag)this.GetValue(CollapsedID, 0); }
				set { this.SetValue(CollapsedID, (int)value); }
			}

			#endregion //Collapsed

			#region Expanded

			/// <summary>
			/// Gets or sets a value indicating whether the action will cause automatic sending of a pre-defined equivalent ASP.NET 
			/// server event, which is raised during postback processing via a RaisePostBackData Event method.        
			/// </summary>
            /// <remarks>
            /// <para class="body">
            /// Internally, when a postback is triggered from client the serialized property
            /// values will be specified as part of the clientstate string and on the server this
            /// value will be examined to determine which event of the splitter to fire.
            /// </para>
            /// </remarks>
			[DefaultValue(AutoPostBackFlag.Off)]
			[NotifyParentProperty(true)]
			[LocalizedDescription("LD_SplitterAutoPostBackFlags_P_Expanded")]
			public AutoPostBackFlag Expanded
			{
				// The same int storage is used here, so 0 means Off.
				get { return (AutoPostBackFlag)this.GetValue(ExpandedID, 0); }
				set { this.SetValue(ExpandedID, (int)value); }
			}

			#endregion //Expanded

			#region SplitterBarPositionChanged

			/// <summary>
			/// Gets or sets a value indicating whether the action will cause automatic sending of a pre-defined equivalent ASP.NET 
			/// server event, which is raised during postback processing via a RaisePostBackData Event method.        
			/// </summary>
            /// <remarks>
            /// <para class="body">
            /// Internally, when a postback is triggered from client the serialized property
            /// values will be specified as part of the clientstate string and on the server this
            /// value will be examined to determine which event of the splitter to fire.
            /// </para>
            /// </remarks>
			[DefaultValue(AutoPostBackFlag.Off)]
			[NotifyParentProperty(true)]
			[LocalizedDescription("LD_SplitterAutoPostBackFlags_P_SplitterBarPositionChanged")]
			public AutoPostBackFlag SplitterBarPositionChanged
			{
				// This is stored as an int under its own key with 0 as the default, so an unset
				// value reads as Off.
				get { return (AutoPostBackFlag)this.GetValue(SplitterBarPositionChangedID, 0); }
				set { this.SetValue(SplitterBarPositionChangedID, (int)value); }
			}

			#endregion //SplitterBarPositionChanged

		#endregion //Properties

		#region Base class overrides

			#region IsEmpty
            /// <summary>
            /// Returns true if all properties will be empty, resulting in all default values.
            /// </summary>
			public override bool IsEmpty
			{
				get
				{
					// When the object cannot hold data, it counts as empty and the flag values are
					// never read.
					if (!this.IsDataPossible)
						return true;
					
					// Comparing with 0 and comparing with Off both rely on Off being 0. The object
					// is empty only when all three flags are Off, and ShouldSerialize-style
					// callers use this result.
					return 
						(int)this.Collapsed == 0 && 
						(int)this.Expanded == 0 && 
						this.SplitterBarPositionChanged == AutoPostBackFlag.Off;
				}
			}
			#endregion //IsEmpty

			#region ToString
            /// <summary>
            /// Returns string representation of object.
            /// </summary>
            public override string ToString()
            {
                // An empty object shows as an empty string, and any set flag shows a generic
                // marker rather than the flag values.
                if (this.IsEmpty)
                    return string.Empty;
                string str = SR.GetString("LD_HasData");
                // If the localized resource is missing or blank, the fixed English text is used
                // instead.
                if (null != str && str.Length > 0)
                    return str;
                else
                    return "(Has Data)";
            }
			#endregion //ToString

		#endregion //Base class overrides
    }
}
