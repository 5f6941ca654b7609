using System;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Represents an exception which is raised when a record that the client edits or deletes is not among the grid's records.
    /// </summary>
    [Serializable()]
    public class MissingRecordException : System.Exception
    {
        private object[] _key;

        /// <summary>
        /// Initializes an instance of the <see cref="MissingRecordException"/> class from an error and the key of the record.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="key">The data key of the missing record.</param>
        public MissingRecordException(string message, object[] key)
            : base(message)
        {
            _key = key;
        }

        /// <summary>
        /// Gets the data key of the missing record.
        /// </summary>
        public object[] Key
        {
            get { return _key; }
        }
    }
}
