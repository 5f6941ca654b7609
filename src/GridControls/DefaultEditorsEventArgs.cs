using System;
using Infragistics.Web.UI.EditorControls;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Event arguments that expose the default editors used by the grid.
    /// </summary>
    public class DefaultEditorsEventArgs : EventArgs
    {
        /// <summary>
        /// Both editors are fixed at construction and exposed read-only, so handlers can configure
        /// the instances but not replace them.
        /// </summary>
        private WebNumericEditor _numericEditor;
        private WebDateTimeEditor _dateEditor;

        /// <summary>
        /// Internal so that only the grid assembly raises this event with its own editor instances.
        /// </summary>
        internal DefaultEditorsEventArgs(WebNumericEditor numericEditor, WebDateTimeEditor dateEditor)
        {
            _numericEditor = numericEditor;
            _dateEditor = dateEditor;
        }

        /// <summary>
        /// Returns the default numeric editor.
        /// </summary>
        public WebNumericEditor NumericEditor
        {
            get { return _numericEditor; }
        }

        /// <summary>
        /// Returns the default date time editor.
        /// </summary>
        public WebDateTimeEditor DateTimeEditor
        {
            get { return _dateEditor; }
        }
    }
}
