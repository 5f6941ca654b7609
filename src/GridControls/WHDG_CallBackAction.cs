/*
 * Immutable pair of an integer action code and a band address string, set in the constructor and
 * exposed read-only.
 */
using System;

namespace Infragistics.Web.UI.GridControls
{
	#region WHDG_CallBackAction

	internal class WHDG_CallBackAction
	{
		private int _action;
		private string _bandAddress;

		public WHDG_CallBackAction(int action, string bandAddress)
		{
			this._bandAddress = bandAddress;
			this._action = action;
		}

		public int Action
		{
			get { return this._action; }
		}
		public string BandAddress
		{
			get { return this._bandAddress; }
		}
	}

	#endregion //WHDG_CallBackAction
}
