/*
 * Holds one parsed CSS entry. It is either a declaration with a keyword, value, known-keyword flag
 * and important flag, or a comment whose text is kept as the value. Each entry carries an index
 * given by the caller, and all fields are read-only after construction.
 */
using System;

namespace Infragistics.Documents.Reports
{
    internal class CssAttribute
    {
        #region Instance Fields

        private string keyword;
        private string val;
        private AttributeType type;
        /// <summary>
        /// Position of the entry as supplied by the caller; neither constructor checks or adjusts
        /// it.
        /// </summary>
        private int index;
        private bool knownKeyword;
        private bool important;

        #endregion Instance Fields

        #region Constructors

        public CssAttribute(string keyword, string val, int index, bool important, bool known)
        {
            this.keyword = keyword;
            this.val = val;
            this.index = index;
            this.type = AttributeType.Normal;
            this.knownKeyword = known;
            this.important = important;
        }

        /// <summary>
        /// A comment entry leaves the keyword null and both flags false, so code reading attributes
        /// should check Type before using Keyword.
        /// </summary>
        public CssAttribute(string comment, int index)
        {
            this.val = comment;
            this.index = index;
            this.type = AttributeType.Comment;
        }

        #endregion Constructors

        #region Instance Properties

        public string Keyword
        {
            get
            {
                return this.keyword;
            }
        }

        public string Value
        {
            get
            {
                return this.val;
            }
        }

        public int Index
        {
            get
            {
                return this.index;
            }
        }

        public AttributeType Type
        {
            get
            {
                return this.type;
            }
        }

        public bool KnownKeyword
        {
            get
            {
                return this.knownKeyword;
            }
        }

        public bool Important
        {
            get
            {
                return this.important;
            }
        }

        #endregion Instance Properties
    }
}
