using System;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Identifies the type of the elements held by the decorated member.
	/// </summary>
    public class ElementTypeAttribute : Attribute
    {
        #region Member variables

        private Type _elementType;

        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ElementTypeAttribute"/>
        /// </summary>
        /// <param name="elementType">The type of the elements.</param>
        public ElementTypeAttribute(Type elementType)
        {
            this._elementType = elementType;
        }

        #endregion // Constructor

        #region ElementType

        /// <summary>
        /// Gets the type of the elements.
        /// </summary>
        public Type ElementType
        {
            get { return this._elementType; }
        }

        #endregion //ElementType
    }
}
