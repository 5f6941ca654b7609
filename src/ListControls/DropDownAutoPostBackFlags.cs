/*
 * Keeps the drop-down's auto-postback settings for value and selection changes in the base
 * object's keyed store, and each setting reads as Off until it is set.
 */
using System;
using System.Text;
using System.ComponentModel;

namespace Infragistics.Web.UI.ListControls
{
    public class DropDownAutoPostBackFlags : Infragistics.Web.UI.Framework.ObjectBase
    {
        /// <summary>
        /// Each one-letter ID is the key under which GetValue and SetValue keep a setting, so
        /// changing an ID changes which stored value a property reads.
        /// </summary>
        private const string ValueChangedID = "A";
        private const string SelectionChangedID = "B";
        private const string ValueDoesNotExistID = "C";
        private const string AutoCompleteStartID = "D";
        private const string ItemsRequestedID = "E";
        private const string ItemBoundID = "F";
        private const string ItemsBoundID = "G";

        public DropDownAutoPostBackFlags( bool trackViewState )
			: base( trackViewState )
		{ }

        public DropDownAutoPostBackFlags()
		{ }

        [ System.ComponentModel.NotifyParentProperty( true )]
        [ DefaultValue( AutoPostBackFlag.Off ) ]
        [ LocalizedDescription( "LD_DD_P_ValueChanged" ) ]
        public AutoPostBackFlag ValueChanged
        {
            get
            {
                // An unset entry reads as Off; the enum is stored as its int value and cast back
                // here.
                return ( AutoPostBackFlag )GetValue( ValueChangedID, ( int )AutoPostBackFlag.Off );
            }
            set
            {
                SetValue( ValueChangedID, ( int )value );
            }
        }

        [System.ComponentModel.NotifyParentProperty( true )]
        [ DefaultValue( AutoPostBackFlag.Off ) ]
        [ LocalizedDescription( "LD_DD_P_SelectionChanged" ) ]
        public AutoPostBackFlag SelectionChanged
        {
            get
            {
                return ( AutoPostBackFlag )GetValue( SelectionChangedID, ( int )AutoPostBackFlag.Off );
            }
            set
            {
                SetValue( SelectionChangedID, ( int )value );
            }
        }

        /// <summary>
        /// The object is empty only when both settings are Off, so one non-Off setting makes it
        /// non-empty.
        /// </summary>
        public override bool IsEmpty
        {
            get
            {
                return ValueChanged == AutoPostBackFlag.Off && SelectionChanged == AutoPostBackFlag.Off;
            }
        }

        /// <summary>
        /// Summary text: empty gives an empty string, otherwise the localized LD_HasData text, or
        /// the literal "(Has Data)" when that lookup returns null or empty.
        /// </summary>
        public override string ToString()
        {
            if ( IsEmpty )
                return String.Empty;

            string hasData = SR.GetString( "LD_HasData" );
            if ( !string.IsNullOrEmpty( hasData ) )
                return hasData;
            return "(Has Data)";
        }
    }
}
