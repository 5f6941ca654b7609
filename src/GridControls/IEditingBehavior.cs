/*
 * Editing behavior contract that pairs each row event (adding, added, deleting, deleted, updating,
 * updated) with a matching Has...Handled flag, plus a settable BatchUpdating switch.
 */
namespace Infragistics.Web.UI.GridControls
{
	public interface IEditingBehavior : IBehaviorInterface
	{
        event RowAddingHandler RowAdding;
		bool HasRowAddingHandled { get; }

        event RowAddedHandler RowAdded;
		bool HasRowAddedHandled { get; }

		event RowDeletingHandler RowsDeleting;
		bool HasRowsDeletingHandled { get; }

		event RowDeletedHandler RowDeleted;
		bool HasRowDeletedHandled { get; }

		event RowUpdatingHandler RowUpdating;
		bool HasRowUpdatingHandled { get; }

		event RowUpdatedHandler RowUpdated;
		bool HasRowUpdatedHandled { get; }

		bool BatchUpdating { get; set;}
	}
}
