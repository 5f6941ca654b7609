/*
 * Extends the view state journal so "t" entries for a ContainerGrid also record its DataMember and
 * Key, and replay can rebuild the grid from them. Dots and underscores are written as ~ and ^,
 * because "." also separates the appended fields, and restored on read.
 */
using System;
using Infragistics.Web.UI.Framework;

namespace Infragistics.Web.UI.GridControls
{
	public class ContainerGridViewStateJournal : ViewStateJournal
	{
		public override void AddRecord(int index, string Flag, ICollectionObject collectionObject)
		{
			base.AddRecord(index, Flag, collectionObject);

			if (Flag == "t")
			{
				ContainerGrid grid = collectionObject as ContainerGrid;

				this.Actions.Append(".");
				this.Actions.Append(grid.DataMember.Replace('.', '~').Replace('_', '^'));
				this.Actions.Append(".");
				this.Actions.Append(grid.Key.Replace('.', '~').Replace('_', '^'));
			}
		}

		protected override ICollectionObject CreateCollectionObject(ObjectCollection objectCollection, string[] units, string objectType)
		{
			// Units 3 and 4 carry the data member and key appended by AddRecord; shorter entries
			// use the base behavior.
			if (units.Length > 4)
			{
				return ((ContainerGridCollection)objectCollection).CreateCollectionObject(objectType, units[3].Replace('~', '.').Replace('^', '_'), units[4].Replace('~', '.').Replace('^', '_'));
			}

			return base.CreateCollectionObject(objectCollection, units, objectType);
		}
	}
}
