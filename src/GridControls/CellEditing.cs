/*
 * Makes cell editing a grid behavior. It creates a column-settings collection of editing settings,
 * the client-event object and the client script the behavior needs. The ColumnSettings property
 * returns that same collection, read through the IColumnSettings interface. On postback,
 * LoadClientCollections looks up each setting by column key and passes it the values the client
 * sent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web.UI.NavigationControls;
using Infragistics.Web.UI.EditorControls;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Infragistics.Web.UI.ListControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Editing behaviors
	/// </summary>
	[LocalizedDescription("BHVRD_CellEditing")]
	[ParentObjectType(typeof(EditingCore))]
	[LocalizedDisplayName("BHVR_CellEditing")]
	public class CellEditing : EditableBehaviorBase
	{
		internal const string BehaviorName = "CellEditing";



		#region Overrides

		#region OnLoad
		/// <summary>
		/// Raises the Load event.
		/// </summary>
		protected override void OnLoad()
		{
			base.OnLoad();
		}
		#endregion //OnLoad

		#region OnUnload
		/// <summary>
		/// Raises the Unload event
		/// </summary>
		protected override void OnUnload()
		{
			base.OnUnload();
		}
		#endregion // OnUnload

		#region Name
		/// <summary>
		/// Name of the behavior.
		/// </summary>
		public override string Name
		{
			get { return CellEditing.BehaviorName; }
		}
		#endregion // Name

		#region PropCount
		protected override int PropCount
		{
			get { return 1; }
		}
		#endregion // PropCount

		#region CreateColumnSettings
		/// <summary>
		/// Creates the column settings object.
		/// </summary>
		/// <returns></returns>
		public override ColumnSettingCollection CreateColumnSettings()
		{
			EditingColumnSettings collection = new EditingColumnSettings(this.Grid);

			// A collection created after view-state tracking has begun must start tracking itself.
			// Otherwise changes made to it during this request would not be recorded in view
			// state.
			if (((IStateManager)this).IsTrackingViewState)
				((IStateManager)collection).TrackViewState();

			return collection;
		}
		#endregion //CreateColumnSettings

		#endregion // Overrides

		#region Props

		#region ShouldSerializeColumnSettings
		/// <summary>
		/// Determines whether the collection should be serialized.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeColumnSettings()
		{
			return true;
		}
		#endregion //ShouldSerializeColumnSettings

		#region ColumnSettings
		/// <summary>
		/// Accessor to the ColumnSettings collection.
		/// </summary>
		[LocalizedDescription("LD_P_ColumnEditors")]
		[Editor("Infragistics.Web.UI.Design.ColumnSettingCollectionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[NotifyParentProperty(true)]
		[PersistenceMode( PersistenceMode.InnerProperty )]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public EditingColumnSettings ColumnSettings
		{
			get
			{
				// The as cast returns null when the collection held by the base is not an
				// EditingColumnSettings. Normally it is, because CreateColumnSettings builds one.
				return ((IColumnSettings)this).ColumnSettings as EditingColumnSettings;
			}
		}
		#endregion //ColumnSettings

		#endregion // Props

		#region Internal

		#region LoadClientCollections
		/// <summary>
		/// Processes the property bag of client values and sets objects' state.
		/// </summary>
		protected override void LoadClientCollections(Object[] data)
		{
			// The first slot of data is expected to hold a dictionary. Each key is a column key,
			// and each value is that column's client property array.
			Dictionary<String, Object> columnSettings = data[0] as Dictionary<string, object>;
			foreach (KeyValuePair<string, object> viewStates in columnSettings)
			{
				// A setting is looked up by column key, so keys from the client that match no
				// column setting are passed over.
				EditingColumnSetting columnSetting = this.ColumnSettings[viewStates.Key];

				if (columnSetting != null)
					((IClientState)columnSetting).LoadClientProperties(viewStates.Value as Object[]);
			}
		}
		#endregion //LoadClientCollections

		#region RegisterScripts
		/// <summary>
		/// Registers the scripts for the behavior.
		/// </summary>
		protected override void RegisterScripts(List<System.Web.UI.ScriptReference> scriptReferences)
		{
			// The base scripts are added before the cell-editing script, so the list keeps the
			// base behavior's references ahead of this one.
			base.RegisterScripts(scriptReferences);
			scriptReferences.Add(ControlRunBot.ResolveScriptReference(
			"Infragistics.Web.UI.GridControls.WebDataGrid.js",
			"Infragistics.Web.UI.GridControls.WebDataGrid.js_obf",
			"igWebDataGridCellEditing.js"));
		}
		#endregion //RegisterScripts

		#endregion // Internal

		#region External
		#region CellEditingClientEvents
		/// <summary>
		/// Object containing the client events for CellEditing.
		/// </summary>
		[LocalizedDescription("LD_P_ClientEvents")]
		[LocalizedCategory("LC_Behavior")]
		[NotifyParentProperty(true)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CellEditingClientEvents CellEditingClientEvents
		{
			// Returns null when the base holds any other client-events type. CreateClientEvents
			// below supplies the expected type.
			get { return (base.ClientEvents as CellEditingClientEvents); }
		}
		#endregion //CellEditingClientEvents

		#region CreateClientEvents
		/// <summary>
		/// Returns new EditableClientEvents.
		/// </summary>
		/// <returns></returns>
		protected override ClientEventsBase CreateClientEvents()
		{
			// Passing true makes the new client-events object track view state from the start, so
			// later changes to it are saved.
			CellEditingClientEvents clientEvents =
				new CellEditingClientEvents(this.Grid, true);
			return clientEvents;
		}
		#endregion // CreateClientEvents

		#endregion // External
	}
}
