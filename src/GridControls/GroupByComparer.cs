using  System.Collections;
using  Infragistics.Web.UI.Framework.Data;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Interface that a comparer class should implement to be suitable for GroupByComparer setting of the WebDataGrid.
	/// </summary>
	public interface IGroupEqualityComparer : IEqualityComparer
	{
		/// <summary>
		/// Returns the text that will be shown for an item in the group to indicate the item's membership.
		/// </summary>
		/// <remarks>
		/// Setting this property is useful when the property being used for grouping is not sufficiently descriptive for the purposes of being the name of a group.
		/// </remarks>
		/// <seealso cref="DefaultGroupComparer.GroupName"/>
		/// <seealso cref="GridField.ItemConverter"/>
		/// <seealso cref="GridField.ItemConverterSettings"/>
		/// <seealso cref="GridField.ItemConverters"/>
		/// <seealso cref="GroupingSettings.ColumnSettings"/>
		string GroupName(object value);
	}

	/// <summary>
	/// The default group comparer used by the WebDataGrid for group mode operations.
	/// </summary>
	public class DefaultGroupComparer : IGroupEqualityComparer
	{
		/// <summary>
		/// Returns the text that will be shown for an item in the group to indicate the item's membership.
		/// </summary>
		/// <remarks>This base empty implementation returns a null string.</remarks>
		/// <seealso cref="IGroupEqualityComparer.GroupName"/>
		/// <seealso cref="GridField.ItemConverter"/>
		/// <seealso cref="GridField.ItemConverterSettings"/>
		/// <seealso cref="GridField.ItemConverters"/>
		/// <seealso cref="GroupingSettings.ColumnSettings"/>
		public virtual string GroupName(object value)
		{
			return null;
		}

		/// <summary>
		/// Compares 2 objects for equality.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns>True if equal</returns>
		public virtual bool Equals(object x, object y)
		{
			// Equality uses the data layer's ordering comparison, so values that compare as 0 land
			// in the same group.
			return DataBot.Compare(x, y) == 0;
		}

		/// <summary>
		/// Returns the hashcode of an object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>The hashcode</returns>
		public virtual int GetHashCode(object obj)
		{
			// A null object throws here. Values counted equal by Compare but with different hash
			// codes can land in separate hashed groups.
			return obj.GetHashCode();
		}
	}
}
