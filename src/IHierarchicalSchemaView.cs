using System.Collections.Generic;
using Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI
{
    /// <summary>
    /// Summary description for IHierarchicalSchemaView
    /// </summary>
    public interface IHierarchicalSchemaView
    {
        /// <summary>
        /// gets a value that identifies the name of the DataMember or View this schema view represents.
        /// </summary>
        string DataMember { get; }

        /// <summary>
        /// Returns the data fields which make up the primary key for the data represented by this view..
        /// </summary>
        DataField[] PrimaryKey { get; }

        /// <summary>
        /// Returns the DataField instances defined by this view.
        /// </summary>
        DataFieldCollection Fields { get; }

        /// <summary>
        /// Gets whether this IHierarchicalSchemaView instance is defining a self-reference
        /// </summary>
        bool IsSelfReference { get; }
        
        /// <summary>
        /// Gets a List of IHierarchicalSchemaViews instances representing the children of this view.
        /// </summary>
        List<IHierarchicalSchemaView> ChildViews { get; }
    }
}
