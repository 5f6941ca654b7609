using System;

namespace Infragistics.Web.UI.ListControls
{
    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ValueChanged" />.
    /// </summary>
    public class DropDownValueChangedEventArgs : EventArgs
    {
        private object _newValue;
        private object _oldValue;

        /// <summary>
        /// Only the control's assembly can create these arguments; the values are untyped and may
        /// be null.
        /// </summary>
        internal DropDownValueChangedEventArgs(object newValue, object oldValue )
        {
            _newValue = newValue;
            _oldValue = oldValue;
        }
        
        /// <summary>
        /// Gets the old value of the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" />
        /// </summary>
        public object OldValue { get { return _oldValue; } }

        /// <summary>
        /// Gets the new value of the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" />           
        /// </summary>
        public object NewValue { get { return _newValue; } }        
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.SelectionChanged" />.
    /// </summary>
    public class DropDownSelectionChangedEventArgs : EventArgs
    {
        private object _newValue;
        private object _oldValue;

        /// <summary>
        /// The selection values are stored as given, and the old selection is exposed as
        /// OldSelection.
        /// </summary>
        internal DropDownSelectionChangedEventArgs(object newValue, object oldValue)
        {
            _newValue = newValue;
            _oldValue = oldValue;
        }

        /// <summary>
        /// Gets the old selection of the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" />
        /// </summary>
        public object OldSelection { get { return _oldValue; } }

        /// <summary>
        /// Gets the new selection of the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" />           
        /// </summary>
        public object NewSelection { get { return _newValue; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ValueDoesNotExist" />.
    /// </summary>
    public class DropDownValueDoesNotExistEventArgs : EventArgs
    {
        private object _value;
        /// <summary>
        /// Holds the value that had no matching item.
        /// </summary>
        internal DropDownValueDoesNotExistEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.AutoCompleteStart" />.
    /// </summary>
    public class DropDownAutoCompleteStartEventArgs : EventArgs
    {
        private object _value;
        internal DropDownAutoCompleteStartEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemsRequested" />.
    /// </summary>
    public class DropDownItemsRequestedEventArgs : EventArgs
    {
        private object _value;
        internal DropDownItemsRequestedEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemAdded" />.
    /// </summary>
    public class DropDownItemAddedEventArgs : EventArgs
    {
        private object _value;
        internal DropDownItemAddedEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemRemoved" />.
    /// </summary>
    public class DropDownItemRemovedEventArgs : EventArgs
    {
        private object _value;
        internal DropDownItemRemovedEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }
    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemInserted" />.
    /// </summary>
    public class DropDownItemInsertedEventArgs : EventArgs
    {
        private object _value;
        private int _index;

        /// <summary>
        /// The index is stored as an int but exposed as object, so readers must unbox it.
        /// </summary>
        internal DropDownItemInsertedEventArgs(object value, int index)
        {
            _value = value;
            _index = index;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }

        /// <summary>
        /// Gets the index where the item was inserted.
        /// </summary>
        public object Index { get { return _index; } }
    }
    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.ItemDataBound" />.
    /// </summary>
    public class DropDownItemBoundEventArgs : EventArgs
    {
        private object _value;
        internal DropDownItemBoundEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }

    /// <summary>
    /// Provides data for the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown.DataBound" />.
    /// </summary>
    public class DropDownItemsBoundEventArgs : EventArgs
    {
        private object _value;
        internal DropDownItemsBoundEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Gets the value that the <seealso cref="Infragistics.Web.UI.ListControls.WebDropDown" /> attempted to find.
        /// </summary>
        public object Value { get { return _value; } }
    }
}
