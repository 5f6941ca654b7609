namespace Infragistics.Web.UI.GridControls
{
	// Helper enum type for the sorted cells aggregation behavior.
	internal enum Merged
	{
		// An aggregation of sorted cells is not in progress
		None = 0,
		// A top aggregated cell was not yet reached
		Top = 1,
		// A null cells represent the middle of an aggregation
		Middle = 2,
		// A bottom aggregated cell was reached
		Bottom = 3
	}

}
