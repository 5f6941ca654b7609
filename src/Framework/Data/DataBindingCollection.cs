using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Web.UI.Framework.Data
{
	/// <summary>
	/// A general purpose class that is used to store a collection of <see cref="DataBinding"/> objects.
	/// </summary>
	public class DataBindingCollection : CollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataBindingCollection"/> class.
		/// </summary>
		public DataBindingCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DataBindingCollection"/> class
		/// that has an initial capacity.
		/// </summary>
		/// <param name="capacity">The initial number of elements that the <see cref="DataBindingCollection"/> can contain.</param>
		public DataBindingCollection(int capacity) : base(capacity)
		{
		}

		#region Base class overrides

		/// <summary>
		/// Gets the <see cref="DataBinding"/> object from the collection.
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public DataBinding this[string key]
		{
			get
			{
				// Linear search that returns the first binding whose KeyField matches the key, or
				// null if none does.
				foreach (DataBinding action in InnerList)
				{
					if (action.KeyField == key)
					{
						return action;
					}
				}

				return null;
			}
			set
			{
				// Replaces every binding with a matching key, not only the first. If nothing
				// matches, the collection is left unchanged and the value is not added.
				for (int i = 0; i < this.Count; i++)
				{
					if (this[i].KeyField == key)
					{
						this[i] = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="DataBinding"/> object from the collection.
		/// </summary>
		public DataBinding this[int index]
		{
			get { return (DataBinding)InnerList[index]; }
			set { InnerList[index] = value; }
		}

		/// <summary>
		/// Adds a <see cref="DataBinding"/> object to the collection.
		/// </summary>
		/// <param name="binding"></param>
		public virtual void Add(DataBinding binding)
		{
			// Writes straight to InnerList, so the CollectionBase insert and remove hooks do not
			// run.
			InnerList.Add(binding);
		}

		/// <summary>
		/// Removes a specific <see cref="Infragistics.Web.UI.Framework.Data.DataBinding"/> object 
		/// from the collection.
		/// </summary>
		public virtual void Remove(DataBinding binding)
		{
			InnerList.Remove(binding);
		}

		#endregion
	}
}
