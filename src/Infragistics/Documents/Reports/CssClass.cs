/*
 * Holds one style sheet rule: a selector name, the CssStyle for its declarations, and an index
 * giving the rule's position so collections can keep source order. The style starts empty and is
 * filled by callers. ToString writes the name, an opening brace, the style's own text and a
 * closing brace, with each brace on its own line.
 */
using System;
using System.Text;
using System.Web;

namespace Infragistics.Documents.Reports
{
    #region CssClass
    internal class CssClass
    {
        #region Member Variables

        private string			className;
        private CssStyle        style;

        /// <summary>
        /// The constructor replaces these null initial values with empty strings.
        /// </summary>
        private string			comment		= null;
        private string			atBlock		= null;
        /// <summary>
        /// Ordering position; CssClassCollection overwrites it with the collection's count when the
        /// class is added.
        /// </summary>
        private int				index;

        #endregion //Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CssClass class.
        /// </summary>
        /// <param name="name">The name of the style sheet class to add.</param>
        public CssClass(string name, int index)
        {
            className  = name;
            style      = new CssStyle();
            this.index = index;
            this.atBlock = "";
            this.comment = "";
        }

        #endregion //Constructor

        #region Properties

        #region ClassName
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                className = value;
            }
        }
        #endregion //ClassName

        #region Item

        /// <summary>
        /// Gets/sets the CSS style of this class.
        /// </summary>
        public CssStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;
            }
        }

        #endregion //Item

        #region Index

        /// <summary>
        /// Gets/sets the index of this CssClass within the CssClassCollection.
        /// </summary>
        public int Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        #endregion //Index

        #region Comments

        /// <summary>
        /// Gets/sets the comments associated with this CSS class.
        /// </summary>
        public string Comments
        {
            get
            {
                return this.comment;
            }
            set
            {
                this.comment = value;
            }
        }

        #endregion //Comments

        #region AtBlock

        public string AtBlock
        {
            get
            {
                return this.atBlock;
            }
            set
            {
                this.atBlock = value;
            }
        }

        #endregion //AtBlock

        #endregion //Properties

        #region Methods

        #region ToString
        /// <summary>
        /// Overrides ToString.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(this.ClassName);
            sb.AppendLine("{");
            // No line break is added after the style text, so the closing brace follows directly
            // whatever the style writes.
            sb.Append(this.Style.ToString());
            sb.AppendLine("}");
            return sb.ToString();
        }
        #endregion //ToString

        #endregion //Methods
    }

    #endregion //CssClass
}
