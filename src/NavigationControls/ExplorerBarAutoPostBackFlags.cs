using Infragistics.Web.UI.Framework;
using System.ComponentModel;

namespace Infragistics.Web.UI.NavigationControls
{
	/// <summary>
	/// Provides properties for setting automatic postback to the server per client event.
	/// </summary>
	public class ExplorerBarAutoPostBackFlags : ObjectBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarAutoPostBackFlags"/> class.
		/// </summary>
		public ExplorerBarAutoPostBackFlags( bool trackViewState )
			: base( trackViewState )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarAutoPostBackFlags"/> class.
		/// </summary>
		public ExplorerBarAutoPostBackFlags( )
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExplorerBarAutoPostBackFlags"/> class.
		/// </summary>
		public ExplorerBarAutoPostBackFlags( AutoPostBackFlag itemClick, AutoPostBackFlag itemSelected )
		{
			// Each setter also forwards its value to the owner's internal tree when an owner is
			// set, so assigning here before an owner exists only stores the flag locally.
			this.ItemClick = itemClick;
			this.ItemSelected = itemSelected;
		}

		#region Members

		/// <summary>
		/// Single-letter keys under which the two flags are stored; they must stay distinct from
		/// each other.
		/// </summary>
		private const string ItemClickID = "A"; private const string ItemSelectedID = "B";

		#endregion

		#region Public

		#region Properties

		#region Public Properties
		#region Behavior

		#region ItemClick
		/// <summary>
		/// Gets or sets a value indicating whether server-side postback will be performed when
		/// an item is clicked.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue( AutoPostBackFlag.Off )]
		[LocalizedDescription( "LD_EB_APF_P_ItemClick" )]
		public AutoPostBackFlag ItemClick
        {
            // Stored as an int; when nothing has been set the getter falls back to Off.
            get { return (AutoPostBackFlag)this.GetValue(ExplorerBarAutoPostBackFlags.ItemClickID, (int)AutoPostBackFlag.Off); }
            
            set
            {
                // The value is stored first and then mirrored to the internal tree's NodeClick
                // flag, so both stay equal after any assignment made while Owner is set.
                this.SetValue(ItemClickID, (int)value);

                // Without an owner there is no tree to mirror to; a value set before Owner is
                // assigned is not pushed to the tree by this setter.
                if (this.Owner != null)
                    this.Owner.InternalTree.AutoPostBackFlags.NodeClick = value;
            }
		}
		#endregion ItemClick

		#region ItemSelected
		/// <summary>
		/// Gets or sets a value indicating whether server-side postback will be performed when
		/// an item is selected.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue( AutoPostBackFlag.Off )]
		[LocalizedDescription( "LD_EB_APF_P_ItemSelected" )]
        public AutoPostBackFlag ItemSelected
        {
            // Defaults to Off when no value has been stored.
            get { return (AutoPostBackFlag)this.GetValue(ExplorerBarAutoPostBackFlags.ItemSelectedID, (int)AutoPostBackFlag.Off); }
            
            set
            {
                // Mirrored to the tree's SelectionChanged flag, which is how item selection maps
                // onto the tree's own postback setting.
                this.SetValue(ItemSelectedID, (int)value);

                if (this.Owner != null)
                    this.Owner.InternalTree.AutoPostBackFlags.SelectionChanged = value;
            }
		}
		#endregion ItemSelected

		#endregion

		#region Internal Properties

		/// <summary>
		/// True only when both flags are Off, for example ItemClick Off and ItemSelected Off;
		/// setting either one to another value makes the object non-empty.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				return this.ItemClick == AutoPostBackFlag.Off
					&& ItemSelected == AutoPostBackFlag.Off;
			}
		}

        /// <summary>
        /// Set by the owning control; while null, the setters above only update local state.
        /// </summary>
        internal WebExplorerBar Owner { get; set; }
		#endregion //Internal Properties

		#endregion //Public Properties
		#endregion //Public
		#endregion //Properties
	}
}
