#region Using directives

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.EditorControls;
using Infragistics.Web.UI.ListControls;
using Infragistics.Web.UI.Framework;

using Infragistics.Web.UI.Framework.Data;



#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
    /// Provider for the cell WebDropDown control class.
	/// </summary>
	public class DropDownProvider : EditorProvider< Infragistics.Web.UI.ListControls.WebDropDown >
	{
		#region Base class overrides

			#region CanEditType

		/// <summary>
		/// Indicates whether an editor can edit a field of the specified Type.
		/// </summary>
		/// <param name="t">The type.</param>
		/// <returns>True if the editor can edit this type false if it cannot.</returns>
		protected override bool CanEditType( System.Type t )
		{
			// Any field type is accepted, because the cell value is matched against item values
			// rather than parsed.
			return true;
		}

			#endregion //CanEditType

			#region CanRenderType
		/// <summary>
		/// Determines whether the editor can be used for rendering values from a specific type
		/// </summary>
		/// <param name="t"></param>
		/// <returns></returns>
		protected override bool CanRenderType( Type t )
		{
			return true;
		}
			#endregion //CanRenderType

			#region RenderValue
        /// <summary>
        /// Renders the specified objeect value in this editor.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override string RenderValue( object obj )
        {
            // ValueType always returns null here, so this conversion block never runs and values
            // are compared as they are.
            if ( obj != null && ValueType != null )
            {
                try
                {
                    // A failed cast leaves obj unchanged, and matching goes on by string form.
                    obj = Convert.ChangeType( obj, ValueType );
                }
                catch ( InvalidCastException ) { }
            }

            Type tObj = null;
            if ( obj != null )
            {
                tObj = obj.GetType();
            }
            
            // The first matching item wins, so if two items share a value, the earlier text is
            // shown.
            foreach( DropDownItem item in this.EditorControl.Items )
			{
                // A null cell value matches only an item whose Value is also null.
                if ( obj == null && item.Value == null )
                {
                    return item.Text;
                }
                else if( obj != null && item.Value != null )
                {
					// When the types agree, Equals is used; otherwise both sides are compared by
					// ToString, so the number 5 matches the item value "5".
					if ( tObj == this.ValueType )
					{
						if ( obj.Equals( item.Value ) )
							return item.Text;
					}
                    else if( obj.ToString() == item.Value.ToString() )
                        return item.Text;
                }
			}

            // When no item matches, the raw value's string is shown, and null stays null.
            if ( obj == null )
                return null;

            return obj.ToString();
        }
			#endregion //RenderValue

			#region ClientObjectClassName

		/// <summary>
		/// Gets the name of client object class.
		/// </summary>
		protected override string ClientObjectClassName
		{
			get
			{
				return "Infragistics.Web.UI.DropDownProvider";
			}
		}
			#endregion //ClientObjectClassName

			#region SaveClientProperties
		/// <summary>
		/// Saves the client only properties.
		/// </summary>
		protected override void SaveClientProperties()
		{
			base.SaveClientProperties();
			// These client keys must stay in step with the client DropDownProvider script.
			this.WriteClientOnlyProperty("sh", this.StretchHeight);
			this.WriteClientOnlyProperty("va", (int)this.VerticalAlign);
		}
			#endregion //SaveClientProperties

			#region InitializeEditor
		/// <summary>
		/// Initializes provided editor
		/// </summary>
		protected override void InitializeEditor()
		{
			base.InitializeEditor();

			// Base initialization runs first so these grid-specific settings override whatever it
			// sets.
			this.EditorControl.EnableDropDownAsChild = false;
			// Caps the drop-down list at 200 pixels tall so long lists scroll.
			this.EditorControl.DropDownContainerMaxHeight = Unit.Pixel( 200 );

			// disable animations for better performance if the dropdown is expanded at once
			this.EditorControl.EnableAnimations = false;
		}
			#endregion //InitializeEditor

			#region CreateEditor
		/// <summary>
		/// Instantiates and initializes the editor.
		/// </summary>
		/// <returns>The instantiated editor</returns>
		protected override WebDropDown CreateEditor()
		{
			WebDropDown editor = base.CreateEditor();
			// Marks the drop-down as hosted by the grid; the flag is set before the editor is
			// handed back.
			editor.IsGridEditor = true;
			
			return editor;
		}
			#endregion //CreateEditor

		#endregion //Base class overrides

		#region Properties
			#region Public
				#region StretchHeight
		/// <summary>
		/// Gets/sets a value indicating whether the editor should stretch its height to fill-out the entire line in edit row mode.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		[LocalizedDescription("WDG_EP_WDD_StretchHeight")]
		public bool StretchHeight
		{
			get { return this.GetValue( StretchHeightValueField, false ); }
			set { this.SetValue( StretchHeightValueField, value ); }
		}
				#endregion //StretchHeight

				#region VerticalAlign
		/// <summary>
		/// Gets/sets a value indicating how the editor should vertically align if it is shorter than the cell.
		/// </summary>
		[NotifyParentProperty(true)]
		[DefaultValue(typeof(VerticalAlign), "Middle")]
		[LocalizedDescription("WDG_EP_WDD_VerticalAlign")]
		public VerticalAlign VerticalAlign
		{
			// The enum is stored as an int, so the default and the value written are cast the same
			// way.
			get { return (VerticalAlign)this.GetValue( VerticalAlignValueField, (int)VerticalAlign.Middle ); }
			set { this.SetValue( VerticalAlignValueField, (int)value ); }
		}
				#endregion //VerticalAlign
			#endregion //Public

			#region Internal
				#region ValueType
		/// <summary>
		/// Gets the type that rendered values are converted to before being matched with the items.
		/// </summary>
		private Type ValueType
		{
			get
			{
				return null;
			}
		}
				#endregion //ValueType
			#endregion //Internal


			#region Private/Internal

		/// <summary>
		/// ArrayList Index of the property that holds the 'StretchHeight' value.
		/// </summary>
		private const string StretchHeightValueField = "DDP0";

		/// <summary>
		/// ArrayList Index of the property that holds the 'VerticalAlign' value
		/// </summary>
		private const string VerticalAlignValueField = "DDP1";


			#endregion //private/Internal
		#endregion //Properties
	}
}
