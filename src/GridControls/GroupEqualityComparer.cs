using System;
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.GridControls
{
    /// <summary>
    /// Strongly typed helper class used to group column values with different formatting, preferences, sorting, etc. by rendering the values as a common group name.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class GroupEqualityComparer<T> : IGroupEqualityComparer, IEqualityComparer
    {
        /// <summary>
        /// Provides a means to perform a comparison of values in a grid and determine whether they group together.
        /// </summary>
        /// <param name="x">The first value</param>
        /// <param name="y">The second value</param>
        /// <returns></returns>
        public abstract bool Equals(T x, T y);

        /// <summary>
        /// Provides a means for determining the group name of the specified value.
        /// </summary>
        /// <param name="value">The grid value</param>
        /// <returns>The group name (formatted value for the group)</returns>
        public abstract string GroupName(T value);

        /// <summary>
        /// A null value becomes default(T), so the group name for null comes from GroupName with
        /// default(T).
        /// </summary>
        string IGroupEqualityComparer.GroupName(object value)
        {
            if (value == null)
                return GroupName(default(T));
            
            // A value that is not a T throws InvalidCastException here.
            return GroupName((T)value);
        }

        bool IEqualityComparer.Equals(object x, object y)
        {
            if (x == null && y == null)
                return true;

            // Nulls equal only each other and never reach the typed Equals.
            if (x == null || y == null)
                return false;

            return Equals((T)x, (T)y);
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            if (obj == null)
                return 0;

            // Hashing uses the group name, so values that share a group hash alike.
            string name = GroupName((T)obj);
            return name == null ? 0 : name.GetHashCode();
        }
    }
}
