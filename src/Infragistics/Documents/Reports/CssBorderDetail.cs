using System.Drawing;
using System.Web.UI.WebControls;

namespace Infragistics.Documents.Reports
{
    #region CssBorderDetail
    /// <summary>
    /// Summary description for CssBorderDetail.
    /// </summary>
    internal class CssBorderDetail 
	{
		#region Member Variables

		private BorderStyle	style				= BorderStyle.NotSet;
		private Color color						= Color.Empty;
		private Unit width						= Unit.Empty;

		private bool important					= false;
		private bool colorImportant				= false;
		private bool styleImportant				= false;
		private bool widthImportant				= false;

		private bool styleDirty					= false;
		private bool colorDirty					= false;
		private bool widthDirty					= false;

        private CssBorder _parent;
		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// The CssBorderDetail Constructor.
		/// </summary>
		public CssBorderDetail( CssBorder parent )
		{
            _parent = parent;
		}

		#endregion //Constructor

		#region Properties
		
		#region Style

		/// <summary>
		/// Gets/sets the border style for the CssBorderDetail object.
		/// </summary>
		public BorderStyle Style
		{
			// An unset side value falls back to the parent border, so reading a side always gives
			// the effective value. Parent must not be null.
			get
			{
				if(this.style != BorderStyle.NotSet)
					return this.style;
				else
					return this.Parent.Style;
			}
			set
			{
				this.style = value;
			}
		}

		#endregion //Style

		#region Color

		/// <summary>
		/// Gets/sets the border color for the CssBorderDetail object.
		/// </summary>
		public Color Color
		{
			get
			{
				if(!this.color.IsEmpty)
					return this.color;
				else
					return this.Parent.Color;
			}
			set
			{
				this.color = value;
			}
		}

		#endregion //Color

		#region Width

		/// <summary>
		/// Gets/sets the border width for the CssBorderDetail object.
		/// </summary>
		public Unit Width
		{
			get
			{
				if(!this.width.IsEmpty)
					return this.width;
				else
					return this.Parent.Width;
			}
			set
			{
				this.width = value;
			}
		}

		#endregion //Width

		#region StyleDirty

		/// <summary>
		/// Gets/sets the styleDirty flag
		/// </summary>
		public bool StyleDirty
		{
			get
			{
				return this.styleDirty;
			}
			set
			{
				this.styleDirty = value;
			}
		}

		#endregion //StyleDirty

		#region WidthDirty

		/// <summary>
		/// Gets/sets the widthDirty flag
		/// </summary>
		public bool WidthDirty
		{
			get
			{
				return this.widthDirty;
			}
			set
			{
				this.widthDirty = value;
			}
		}

		#endregion //WidthDirty	
		
		#region ColorDirty

		/// <summary>
		/// Gets/sets the colorDirty flag
		/// </summary>
		public bool ColorDirty
		{
			get
			{
				return this.colorDirty;
			}
			set
			{
				this.colorDirty = value;
			}
		}

		#endregion //ColorDirty

		#region AllDirty

		/// <summary>
		/// Checks the object's color, width, and style properties against those
		/// of its parent. If all 3 are different, it returns true.
		/// </summary>
		public bool AllDirty
		{
			// The dirty flags are kept up to date only by EnsureDirtyFlags; they are not updated
			// when a value changes.
			get
			{
				return this.colorDirty && this.styleDirty && this.widthDirty;
			}
		}

		#endregion //AllDirty

		#region BorderImportant

		/// <summary>
		/// Indicates whether the Border has been marked with the "!important" addendum.
		/// </summary>
		public bool Important
		{
			get
			{
				return this.important;
			}
			set
			{
				this.important = value;
			}
		}

		#endregion //BorderImportant

		#region ColorImportant

		/// <summary>
		/// Indicates whether the Color has been marked with the "!important" addendum.
		/// </summary>
		public bool ColorImportant
		{
			get
			{
				return this.colorImportant;
			}
			set
			{
				this.colorImportant = value;
			}
		}

		#endregion //ColorImportant

		#region StyleImportant

		/// <summary>
		/// Indicates whether the Style has been marked with the "!important" addendum.
		/// </summary>
		public bool StyleImportant
		{
			get
			{
				return this.styleImportant;
			}
			set
			{
				this.styleImportant = value;
			}
		}

		#endregion //StyleImportant

		#region WidthImportant

		/// <summary>
		/// Indicates whether the Width has been marked with the "!important" addendum.
		/// </summary>
		public bool WidthImportant
		{
			get
			{
				return this.widthImportant;
			}
			set
			{
				this.widthImportant = value;
			}
		}

		#endregion //WidthImportant

        #region Parent

        public CssBorder Parent
        {
            get
            {
                return _parent;
            }
        }

        #endregion

        #region HasBorder

        public bool HasBorder
        {
            get
            {
                // A visible border needs a color that is not transparent, a style other than None,
                // and a positive width. All three values may be inherited from the parent.
                if (this.Color != Color.Empty && this.Color != Color.Transparent && this.Style != BorderStyle.NotSet && this.Style != BorderStyle.None)
                {
                    if (this.Width != Unit.Empty)
                        return (this.Width.Value > 0);
                    else
                        return false;
                }
                else
                {
                    return false;
                }

            }

        }

        #endregion HasBorder

		#endregion //Properties
		
		#region Methods
		
		#region ResetDirtyFlags
		/// <summary>
		/// Resets the three dirty flags to false.
		/// </summary>
		public void	ResetDirtyFlags()
		{
			// Chained assignment sets all three flags to false.
			this.ColorDirty = 
				this.WidthDirty = 
				this.StyleDirty = false;
		}
		#endregion //ResetDirtyFlags

		#region EnsureDirtyFlags
		/// <summary>
		/// Called before a check of the dirty flag is made
		/// in order to ensure its accuracy
		/// </summary>
		public void EnsureDirtyFlags( CssBorder rootBorder )
		{
			// whenever AllDirty is checked, we need to make sure it's accurate
			this.ResetDirtyFlags();

			if( this.Color != Color.Empty )
			{
				if( this.Color != rootBorder.Color )
					this.ColorDirty = true;
			}

			if( this.Width != Unit.Empty )
			{
				if( this.Width != rootBorder.Width )
					this.WidthDirty = true;
			}

			if( this.Style != BorderStyle.NotSet )
			{
				if( this.Style != rootBorder.Style )
					this.StyleDirty = true;
			}
		}
		#endregion //EnsureDirtyFlags

		#region MergeWith

		/// <summary>
		/// Merges only values set on border, read through its getters, so values that border itself
		/// inherits are copied as this side's own values.
		/// </summary>
		public void MergeWith( CssBorderDetail border )
		{
			if( !(border.Color.IsEmpty) )
				this.Color = border.Color;

			if( !(border.Width.IsEmpty) )
				this.Width = border.Width;

			if( border.Style != BorderStyle.NotSet )
				this.Style = border.Style;
		}

		#endregion //MergeWith

		#endregion //Methods
	
	}
    #endregion //CssBorderDetail
}
