/*
 * Adapts UIObject client-state saving and loading to an optional IClientState control. When a
 * control is given, each object and collection hook goes to it instead of the base. Positional and
 * occasional properties go to the control first and then to the base. Static helpers store only
 * the dirty StateBag entries as key/value pairs. They also pack bool and DefaultableBoolean values
 * into an int as one or two bits per flag. RenderProperty writes a value as a JavaScript literal
 * followed by a comma.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;

namespace Infragistics.Web.UI.Framework
{
    /// <summary>
    /// Class used to control state saving/loadin for modular widgets
    /// </summary>
    public class StateBot : UIObject
    {
        public const string CLIENTADDRESS = "adr";

        /// <summary>
        /// These are text fragments for client script. RenderProperty ends the output of every
        /// branch with comma and wraps Unit values in quotes.
        /// </summary>
        protected internal const string newLine = "\r\n";
        protected const string quotes = "\"";
        protected const string quotecomma = "\",";
        protected const string comma = ",";
		protected const string openBracket = "[";
        protected const string closeBracket = "]";

        /// <summary>
        /// Backs the PropCount override, so the count given to the constructor is what UIObject
        /// sees.
        /// </summary>
        private int _propCount;
        private IClientState _control;

        public StateBot() 
        {
			// With no control, the count falls back to the base implementation's own count. Every
			// hook below then runs only the base behaviour.
			_propCount = base.PropCount;			
        }

        public StateBot(IClientState control, int propCount, bool trackViewState)
            : base(propCount, trackViewState)
        {
			_propCount = propCount;
            // When the control is not null, it takes over SaveClientObjects,
            // SaveClientCollections, LoadClientCollections and LoadClientObjects entirely.
            _control = control;
        }

        /// <summary>
        /// The count of the number of properties supported by this client state.
        /// </summary>
        protected override int PropCount
        {
            get
            {
                return _propCount;
            }
        }

        protected override void SaveClientObjects(System.Collections.ArrayList propertyObjectList)
        {
            if (_control != null)
            {
                _control.SaveClientObjects(propertyObjectList);
            }
            else
            {
                base.SaveClientObjects(propertyObjectList);
            }
        }

        protected override void SaveClientCollections(System.Collections.ArrayList collectionList)
        {
            if (_control != null)
            {
                _control.SaveClientCollections(collectionList);
            }
            else
            {
                base.SaveClientCollections(collectionList);
            }
        }

        protected override void LoadClientCollections(object[] collections)
        {
            if (_control != null)
            {
                _control.LoadClientCollections(collections);
            }
            else
            {
                base.LoadClientCollections(collections);
            }
        }

        protected override int LoadClientObjects(object[] objects)
        {
            if (_control != null)
            {
                // The control's result is returned as is, and the base loader is not called.
                return _control.LoadClientObjects(objects);
            }
                
            return base.LoadClientObjects(objects);
        }

        protected override void LoadPositionalProperties(object[] values)
        {            
            // Null values are skipped entirely. With a control, the control reads the array before
            // the base does, so both see the same values in that order.
            if (values != null)
            {
                if (_control != null)
                {
                    _control.LoadPositionalProperties(values);
                    base.LoadPositionalProperties(values);
                }
                else
                {
                    base.LoadPositionalProperties(values);
                }                
            }                            
        }

        protected override void LoadOccasionalProperties(Dictionary<string, object> props)
        {
            // Uses the same rule as positional properties: nothing happens for null, and otherwise
            // the control reads the values before the base.
            if (props != null)
            {
                if (_control != null)
                {
                    _control.LoadOccasionalProperties(props);
                    base.LoadOccasionalProperties(props);
                }
                else
                {
                    base.LoadOccasionalProperties(props);
                }
            }            
        }

		#region Static state helpers

		/// <summary>
		/// Returns null when the bag is null, empty or has no dirty item, so an unchanged bag
		/// contributes nothing. Each dirty item adds two entries in the bag's enumeration order: an
		/// IndexedString key, then the value. For example, dirty A=1 and B=2 give [IndexedString A,
		/// 1, IndexedString B, 2].
		/// </summary>
		internal static object SaveViewState(StateBag viewState)
		{
			if (viewState == null)
				return null;

			ArrayList changedAttributes = null;

			if (viewState.Count != 0)
			{
				IDictionaryEnumerator viewStateEnum = viewState.GetEnumerator();
				while (viewStateEnum.MoveNext())
				{
					StateItem sitem = (StateItem) viewStateEnum.Value;
					if (sitem.IsDirty)
					{
						if (changedAttributes == null)
						{
							changedAttributes = new ArrayList();
						}
						changedAttributes.Add(new IndexedString((string) viewStateEnum.Key));
						changedAttributes.Add(sitem.Value);
					}
				}
			}

			return changedAttributes;
		}

        internal static void LoadViewState(StateBag viewState, object state)
		{
            if (state != null)
            {
                ArrayList attr = (ArrayList)state;
                // Steps by two because SaveViewState writes a key entry followed by its value.
                for (int i = 0; i < attr.Count; i += 2)
                {
                    string key = ((IndexedString)attr[i]).Value;
                    object val = attr[i + 1];

                    viewState.Add(key, val);
                }
            }
		}

		/// <summary>
		/// Adds each flag's contribution from the two CalculateFlag overloads. The sum behaves like
		/// a bitwise OR only while the contributions occupy distinct bits.
		/// </summary>
		internal static int CalculateFlags(DefaultableBoolean visible, 
			DefaultableBoolean enabled, DefaultableBoolean selectable, bool selected, DefaultableBoolean hoverable, bool hovered,
			DefaultableBoolean editable, DefaultableBoolean focusable, bool focused, DefaultableBoolean draggable, 
			DefaultableBoolean droppable, DefaultableBoolean kbNav)
		{
			int retVal = 0;

			// Visible
			retVal += CalculateFlag(ClientUIFlags.Visible, visible);

			// Enabled
			retVal += CalculateFlag(ClientUIFlags.Enabled, enabled);

			// Selectable
			retVal += CalculateFlag(ClientUIFlags.Selectable, selectable);

			// Selected
			retVal += CalculateFlag(ClientUIFlags.Selected, selected);

			// Hoverable
			retVal += CalculateFlag(ClientUIFlags.Hoverable, hoverable);

			// hovered
			retVal += CalculateFlag(ClientUIFlags.Hovered, hovered);

			// editable
			retVal += CalculateFlag(ClientUIFlags.Editable, editable);

			// focusable
			retVal += CalculateFlag(ClientUIFlags.Focusable, focusable);

			// Focused
			retVal += CalculateFlag(ClientUIFlags.Focused, focused);

			// Draggable
			retVal += CalculateFlag(ClientUIFlags.Draggable, draggable);

			// Droppable
			retVal += CalculateFlag(ClientUIFlags.Droppable, droppable);

			// KBNav
			retVal += CalculateFlag(ClientUIFlags.KBNavigable, kbNav);

			return retVal;
		}

		internal static int CalculateFlag(ClientUIFlags flag, DefaultableBoolean val)
		{              
			// Uses the flag's half value scaled by the enum's integer value. With a flag of 4, a
			// multiplier of 1 gives 2 and a multiplier of 2 gives 4; these are the two bits
			// CheckFlag reads back.
			return (int)(((int)flag * 0.5) * (int)val);
		}

		internal static int CalculateFlag(ClientUIFlags flag, bool val)
		{
			// A bool uses only the full flag bit: it sets the bit when true and adds 0 when false.
			if (!val)
				return 0;
			return (int)flag;
		}

		internal static DefaultableBoolean CheckFlag(int flags, ClientUIFlags flag)
		{
			DefaultableBoolean retVal = DefaultableBoolean.NotSet;

			int intFlag = (int)flag;

			// val tests the half bit and onVal tests the full bit. The full bit wins and yields
			// False; the half bit alone yields True; neither yields NotSet. With a flag of 4,
			// flags 2 give True, flags 4 or 6 give False, and flags 0 give NotSet.
			int val = flags & (int)(intFlag * 0.5);
			int onVal = flags & intFlag;

			if (val != 0 && onVal == 0)
				retVal = DefaultableBoolean.True;
			else if (onVal != 0)
				retVal = DefaultableBoolean.False;

			return retVal;
		}

		internal static bool CheckBoolFlag(int flags, ClientUIFlags flag)
		{
			DefaultableBoolean retVal = CheckFlag(flags, flag);

			// A true bool stored by CalculateFlag sets the full bit, which CheckFlag reports as
			// False. Comparing with False therefore recovers the original true.
			return retVal == DefaultableBoolean.False;
		}

		internal static DefaultableBoolean CheckDBFlag(int flags, ClientUIFlags flag)
		{
			return CheckFlag(flags, flag);
		}

		internal static int CheckFlagValueBool(int flags, ClientUIFlags flag)
		{
			return flags & (int)flag;
		}

		internal static int CheckFlagValueDB(int flags, ClientUIFlags flag)
		{
			// Masks the half bit and the full bit separately and adds them. With a flag of 4 and
			// flags 6, this gives 2 + 4 = 6.
			int retVal = flags & (int)((int)flag * 0.5);
			retVal += flags & (int)flag;
			return retVal;
		}

		#endregion //Static state helpers

        /// <summary>
        /// This is the origin for JavaScript Date values; RenderProperty measures DateTime offsets
        /// from it.
        /// </summary>
        protected static DateTime jsDefaultDate = new DateTime(1970, 1, 1);

        /// <summary>
        /// The branch order matters: bool, DateTime and Unit are caught before the null check and
        /// the general serializer. A bool is written as 1 or 0, not as true or false.
        /// </summary>
        public static void RenderProperty(object prop, StringBuilder buffer, bool renderNulls)
        {
            if (prop is bool)
            {
                buffer.Append((bool)prop ? "1" : "0");
                buffer.Append(comma);
            }
            else if (prop is DateTime)
            {
                // The value is converted to UTC first, and the millisecond offset from
                // jsDefaultDate becomes the Date argument. A UTC value 1.5 seconds after the
                // origin renders as new Date(1500),.
                DateTime utcDate = ((DateTime)prop).ToUniversalTime();
                TimeSpan span = new TimeSpan(utcDate.Ticks - StateBot.jsDefaultDate.Ticks);
                buffer.Append("new Date(").Append(span.TotalMilliseconds).Append(")").Append(comma);
            }
            else if (prop is System.Web.UI.WebControls.Unit)
            {
                // A Unit is written as its string form between quotes, for example "10px", with no
                // escaping.
                buffer.Append(quotes);
                buffer.Append(prop.ToString());
                buffer.Append(quotes);
                buffer.Append(comma);
            }
            else if (prop == null)
            {
                // When renderNulls is false, only the comma is written, leaving an empty slot
                // between two commas.
                if (renderNulls)
                    buffer.Append("null");

                buffer.Append(comma);
            }
            else
            {
                JavaScriptSerializer ser = new JavaScriptSerializer();
                // Raising the limit lets long serialized output through rather than being rejected
                // by the default maximum.
                ser.MaxJsonLength = int.MaxValue;
                buffer.Append(ser.Serialize(prop));
                buffer.Append(comma);
            }
        }
    }
}
