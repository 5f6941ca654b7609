using System;



namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Defines an attribute used to store the type that defines a members parent object.
    /// </summary>
    public class ParentObjectTypeAttribute : Attribute
    {
        #region Members

        private Type _type;

        #endregion // Members

        #region Constructor

        /// <summary>
        /// Constructs an instance of the attribute.
        /// </summary>
        /// <param name="parentType">The parents type.</param>
        public ParentObjectTypeAttribute(Type parentType)
        {
            // The parent type is stored as given; a null argument is kept and returned by Type.
            this._type = parentType;
        }
        #endregion // Constructor
        
        #region Ineritance Members

        /// <summary>
        /// Gets the parent object Type.
        /// </summary>
        public Type Type { get { return this._type; } }
        #endregion Ineritance Members
    }
}
