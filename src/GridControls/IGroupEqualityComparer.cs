/*
 * Non-generic equality comparer that also returns a group name for a value.
 */
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.GridControls
{
    public interface IGroupEqualityComparer : IEqualityComparer
    {
        string GroupName(object value);
    }
}
