/*
 * A field collection that adds nothing of its own; each constructor passes its grid and group
 * arguments straight to the FieldCollection base.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;

namespace Infragistics.Web.UI.GridControls
{
    public class GroupFieldCollection : FieldCollection
    {
        #region Constructors
        public GroupFieldCollection() : base()
        {

        }
        public GroupFieldCollection(BaseGrid ownerGrid)
            : base(ownerGrid)
        {

        }
        public GroupFieldCollection(GroupField grpField) : base(grpField)
        {
        }

        public GroupFieldCollection(GroupField grpField, BaseGrid ownerGrid)
            : base(grpField, ownerGrid)
        {

        }
        #endregion
    }
}
