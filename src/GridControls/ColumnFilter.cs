#region Using directives
using System;
using System.Collections;
using Infragistics.Web.UI.Framework;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web.UI;
using System.ComponentModel.Design;
using System.Web.UI.Design;
#endregion //Using directives

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Property object that is used for configuring individual column filters.
	/// </summary>
	public class ColumnFilter : ObjectBase, ICollectionObject
	{

        #region Constructors

			#region ColumnFilter
		/// <summary>
		/// Default constructor. Initializes an intance of <see cref="ColumnFilter"/>
		/// </summary>
		public ColumnFilter()
			: base()
		{
			
		}
			#endregion //ColumnFilter

			#region ColumnFilter - OM
		/// <summary>
		/// Initializes an instance of ColumnFilter class
		/// </summary>
		/// <param name="grid"></param>
		public ColumnFilter(WebDataGrid grid)
		{
			this._grid = grid;
		}
			#endregion //ColumnFilter - OM

			#region ColumnFilter - Om
		/// <summary>
		/// Initializes an instance of ColumnFilter class
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="columnKey"></param>
		public ColumnFilter(WebDataGrid grid, string columnKey)
		{
			this._grid = grid;
			this.ColumnKey = columnKey;
		}
			#endregion //ColumnFilter - Om

		#endregion //Constructors

		#region Fields
		/// <summary>
		/// ID of the ViewState that hold the <see cref="ColumnType"/> property.
		/// </summary>
		private const string TYPE_ID = "P0";
		
		/// <summary>
		/// ID to the ViewState that hold <see cref="ColumnKey"/> property.
		/// </summary>
		private const string COLUMN_KEY_ID = "P1";

		/// <summary>
		/// Reference to the Grid that owns this <see cref="ColumnFilter"/>.
		/// </summary>
		private WebDataGrid _grid;

		/// <summary>
		/// Referecence to <see cref="ColumnFilters"/> collection. This is the owner collection of this <see cref="ColumnFilter"/>.
		/// </summary>
		private ColumnFilters _ownerCollection;

		/// <summary>
		/// Contains rule filter definition. 
		/// </summary>
		private List<FilteringNode> _nodes = new List<FilteringNode>(1);

		#endregion //Fields

		#region Methods

		#region Infragistics.Web.UI.Framework.ICollectionObject Implementation	
	

		#region GetObjectType
		/// <summary>
		/// Gets a unique identifier of the object that is managed by a given collection.
		/// </summary>
		/// <returns></returns>
		string ICollectionObject.GetObjectType()
		{
			// Dots are replaced with '~' to form the collection type token, for example
			// "A.B.ColumnFilter" becomes "A~B~ColumnFilter".
			return this.GetType().FullName.Replace('.', '~');
		}
		#endregion //GetObjectType

		#region OnRemovedFromCollection
		/// <summary>
		/// Invoked when the ColumnFilter has been removed from a ColumnFilters collection.
		/// </summary>
		/// <param name="owner"></param>
		void ICollectionObject.OnRemovedFromCollection(Infragistics.Web.UI.Framework.ObjectCollection owner)
		{
			// Only the collection that currently owns the filter can clear the back reference.
			if (this._ownerCollection == owner)
			{
				this._ownerCollection = null;
			}
		}
		#endregion //OnRemovedFromCollection

		#region OnInsertedIntoCollection
		/// <summary>
		/// Invoked when the ColumnFilter has been inserted in a ColumnFilters collection.
		/// </summary>
		/// <param name="collection"></param>
		void ICollectionObject.OnAddedToCollection(Infragistics.Web.UI.Framework.ObjectCollection collection)
		{
			// The first owner is kept; adding the filter to a second collection does not change
			// its owner.
			if (this._ownerCollection == null)
				this._ownerCollection = collection as Infragistics.Web.UI.GridControls.ColumnFilters;

			// Joining a tracking collection marks every key dirty so the full state is saved, not
			// just later changes.
			if (((IStateManager)collection).IsTrackingViewState)
			{
				this.TrackViewState();
				((ICollectionObject)this).SetDirty();
			}
		}
		#endregion //OnAddedToCollection

		#region SetDirty
		/// <summary>
		/// Mark the ColumnFilters object as dirty.
		/// </summary>
		void ICollectionObject.SetDirty()
		{
			ICollection keys = this.ViewState.Keys;
			foreach (string key in keys)
				this.ViewState.SetItemDirty(key, true);
		}
		#endregion //SetDirty

		#region Infragistics.Web.UI.Framework.ICollectionObject.Index Implementation
		///<summary>
		///Gets the index of this item in the collection.
		///</summary>
		int ICollectionObject.Index
		{
			get
			{
				// Returns -1 when the filter belongs to no collection.
				if (this._ownerCollection != null)
					return this._ownerCollection.IndexOf(this);

				return -1;
			}
		}
		#endregion

		#endregion //Infragistics.Web.UI.Framework.ICollectionObject Implementation

		#endregion //Methods

		#region Properties

			#region Public

				#region Public


				#region ColumnKey
		/// <summary>
		/// Returns/sets the ColumnKey property.
		/// </summary>
		[LocalizedDescription("LD_P_ColumnKey")]
		[DefaultValue("")]
		[Editor("Infragistics.Web.UI.Design.ColumnFilterColumnKeyEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		public string ColumnKey
		{
			get
			{
				return this.GetValue(COLUMN_KEY_ID, "");
			}
			set
			{
                // Renaming to a key that another filter in the same owner already uses throws;
                // setting the same key again is allowed.
                if ( !this.GetValue( COLUMN_KEY_ID, "" ).Equals( value ) && this._ownerCollection != null && this._ownerCollection.Contains( value ) )
					throw new Exception(string.Format(SR.GetString("WDG_F_CF_SetKey"), this.GetValue(COLUMN_KEY_ID, value)));

				this.SetValue(COLUMN_KEY_ID, value);

				// The type and default condition are set only when a grid is reachable and has a
				// field with this key; otherwise only the key is stored.
				if (this.Grid != null)
                {
                    ControlDataField controlDataField = this.Grid.Fields.FromKey(value);

                    if (controlDataField != null)
					{
						// Use a helper class to convert from the clr type to the jstype
						JsTypeResolver helper = new JsTypeResolver();
                        this.SetValue(TYPE_ID, helper.ResolveTypeId(controlDataField.Type));

						// An existing condition is kept; a new one is created only when none
						// exists.
						this.initializeRuleFilterCondition();

					}
				}
			}
		}
				#endregion //ColumnKey

				#region ColumnType
		///<summary>
		///Returns the data type of the column.
		///</summary>
		[Browsable(false)]
		[LocalizedDescription("LD_P_CF_ColumnType")]
		public string ColumnType
		{
			get
			{
				return this.GetValue(TYPE_ID, "");
			}
			internal set
			{
				this.SetValue(TYPE_ID, value);
			}
		}
				#endregion //ColumnType

				#region Condition

		/// <summary>
		/// Returns/sets the Condition property.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[LocalizedDescription("LD_CF_Condition")]
		[Editor("Infragistics.Web.UI.Design.FilteringConditionTypeEditor,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FilteringNode Condition
		{
			get
			{
                // Condition is the first entry of ConditionWrapper, and null when the list is
                // empty.
                if (this.ConditionWrapper != null && this.ConditionWrapper.Count > 0)
                    return this.ConditionWrapper[0];

                return null;
			}
			set
			{
                // The setter replaces the whole list, so afterwards it holds exactly the one
                // value, even if that value is null.
                this.ConditionWrapper.Clear();
                this.ConditionWrapper.Add(value);
			}
		}
				#endregion //Condition

				#region ConditionWrapper
		/// <summary>
		/// Underlying collection object of <see cref="ColumnFilter.Condition"/>
		/// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
		[EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public List<FilteringNode> ConditionWrapper
		{
			get
			{				
				if (this._nodes == null)
					this._nodes = new List<FilteringNode>(1);

				return this._nodes;
			}
		}
		#endregion //ConditionWrapper
				#endregion //Public

				#region Methods
		/// <summary>
		/// Gets the RuleFitering query string
		/// </summary>
		/// <returns>Returns Rule Filter query string</returns>
		public string GetDatabaseCondition()
		{
			if (this.Condition != null)
			{
                // With no fields yet, the grid is data-bound first so the column key can be
                // resolved to a data field name.
                if ( this.Grid != null && this.Grid.Fields.Count == 0 )
                {
                    this.Grid.EnsureDataBoundInternal();
                }

                // If the fields are still empty, the lookup falls back to the grid's columns.
                ControlDataField dataField = this.Grid == null ? null : (this.Grid.Fields.Count > 0 ? this.Grid.Fields.FromKey(this.ColumnKey) : this.Grid.FindColumn(this.ColumnKey));
				// The column key is the fallback name when no bound field gives a DataFieldName.
				String strColumnName = this.ColumnKey;

				if (dataField != null)
				{

					// Exact type checks are used, so subclasses of these field types keep the
					// column key.
					if (dataField.GetType() == typeof(BoundDataField))
					{
						strColumnName = ((BoundDataField)dataField).DataFieldName;
					}
					else if (dataField.GetType() == typeof(AutoGeneratedDataField))
					{
						strColumnName = ((AutoGeneratedDataField)dataField).DataFieldName;
					}
					else if (dataField.GetType() == typeof(BoundCheckBoxField))
					{
						strColumnName = ((BoundCheckBoxField)dataField).DataFieldName;
					}
				}

				// Queryable adapters that do not need a filterable collection get the LINQ form,
				// which honours case sensitivity.
				if (this.Grid != null && this.Grid.GetDataView().DataAdapter.RequireFilterableCollection == false && this.Grid.GetDataView().DataAdapter is Infragistics.Web.UI.Framework.Data.IQueryableDataSourceAdapter)
				{
					return this.Condition.GetFilterRuleStringLQ(strColumnName, this.Grid.Behaviors.Filtering.CaseSensitive);
				}
				else
				{
					// The entity form is used only for dynamic adapters when filtering is
					// case-insensitive.
					if (this.Grid != null && this.Grid.GetDataView().DataAdapter.RequireFilterableCollection == false && this.Grid.GetDataView().DataAdapter is Infragistics.Web.UI.Framework.Data.DynamicDataSourceAdapter && this.Grid.Behaviors.Filtering.CaseSensitive == false)
					{
						return this.Condition.GetFilterRuleStringEntity(strColumnName);
					}

                    return this.Condition.GetFilterRuleString(strColumnName,this.Grid != null && this.Grid.Behaviors.Filtering.FilterType == FilteringType.ExcelStyleFilter);
				}
			}
				// Returns an empty string when there is no condition.
				return "";
		}

		/// <summary>
		/// Initialize filter rule condition for this column.
		/// </summary>
		private void initializeRuleFilterCondition()
		{
			// An existing condition is never replaced, even if the column type has changed.
			if (this.Condition == null)
			{
				switch (this.ColumnType)
				{
					case "number":
						this.Condition = new RuleNumberNode();
						break;
					case "date":
						this.Condition = new RuleDateNode();
						break;
					case "boolean":
						this.Condition = new RuleBoolNode();
						break;
					// Any type other than number, date or boolean, including an empty type, gets a
					// text rule.
					default:
						this.Condition = new RuleTextNode();
						break;
				}
			}
		}

				#endregion //Methods

			#endregion //Public

			#region Protected

				#region Protected

				#region Grid
		/// <summary>
		/// Returns the Grid that owns this ColumnFilter.
		/// </summary>
		protected WebDataGrid Grid
		{
			get
			{
				// The owner collection's grid takes precedence over the grid passed to the
				// constructor.
				if (this.OwnerCollection != null)
					return this.OwnerCollection.Grid;
				else
					return this._grid;
			}
		}
				#endregion //Grid

				#region OwnerCollection
		/// <summary>
		/// Returns a reference to the ColumnFiltes collection
		/// </summary>
		protected internal ColumnFilters OwnerCollection
		{
			get
			{
				return this._ownerCollection;
			}
		}
				#endregion //OwnerCollection

				#endregion Protected
			
			#endregion //Protected

			#region Private
			
				#region Private

				#region PropCount
		/// <summary>
		/// PropCount.
		/// </summary>
		protected override int PropCount
		{
			get
			{
				// Two slots, P0 for the type and P1 for the column key.
				return 2;
			}
		}
				#endregion //PropCount
				#endregion //Private
			
			#endregion //Private

		#endregion //Properties

		#region Base Class Overrides

			#region Protected

				#region SaveClientObjects
		/// <summary>
		/// Saves client side objects.
		/// </summary>
		/// <param name="propertyObjectList"></param>
		protected override void SaveClientObjects(ArrayList propertyObjectList)
		{
			// The condition is added first, matching LoadClientObjects, which reads objects[0].
			propertyObjectList.Add(this.Condition);
			base.SaveClientCollections(propertyObjectList);
		}
				#endregion //SaveClientObjects

				#region LoadClientObjects
		/// <summary>
		/// Invoked during client postback on the server to load client side property objects.
		/// </summary>
		/// <param name="objects"></param>
		/// <returns></returns>
		protected override int LoadClientObjects(object[] objects)
		{			
			// The return value of 1 reports that one slot was used, even when there is no
			// condition to load into.
			if (this.Condition != null)
			{
				IClientState rowCollectionClientState = (IClientState)this.Condition;
				rowCollectionClientState.LoadClientState(objects[0] as object[]);
			}
			return 1;
		}
				#endregion //LoadClientObjects

				#region LoadClientObjectsTransactionList
		/// <summary>
		/// Loads the client objects transaction list.
		/// </summary>
		protected override void LoadClientObjectsTransactionList()
		{
			// A null Condition here makes the call throw.
			IClientState rowCollectionClientState = (IClientState)this.Condition;
			rowCollectionClientState.LoadTransationList(false);
		}
				#endregion //LoadClientObjectsTransactionList

				#region SaveViewState
		/// <summary>
		/// Saves changes to the view state. 
		/// </summary>
		/// <returns>Returns the state object.</returns>
		protected override object SaveViewState()
		{
			// ensure condition type is set & condition is instantiated
			this.initializeRuleFilterCondition();

			// Layout: [base state, condition type full name, condition state]; LoadViewState reads
			// it back by the same positions.
			ArrayList values = new ArrayList();
			values.Add(base.SaveViewState());
			if (this.Condition != null)
			{
				values.Add(this.Condition.GetType().FullName);
				values.Add(((IStateManager)this.Condition).SaveViewState());
			}
			return values;
		}
				#endregion //SaveViewState

				#region LoadViewState
		/// <summary>
		/// Loads any saved view state information to the ColumnFilter instance.
		/// </summary>
		/// <param name="savedState">The saved view state for the ColumnFilter</param>	
		protected override void LoadViewState(object savedState)
		{
			ArrayList state = (ArrayList)savedState;
			base.LoadViewState(state[0]);

			// With only one entry, no condition was saved, and the current one is kept.
			if (state.Count > 1)
			{
				// The type is resolved only from FilteringNode's assembly; a node type defined
				// elsewhere would fail to resolve.
				string type = (string)state[1];
				// get the assembly that FilteringNode is defined in, then get the type by name
				this.Condition = Activator.CreateInstance(typeof(FilteringNode).Assembly.GetType(type)) as FilteringNode;
				((IStateManager)this.Condition).LoadViewState(state[2]);
			}
		}
				#endregion //LoadViewState
				#region SaveClientProperties
		/// <summary>
		/// Ovveride of the base class's private method that returns the names and values of the client side properties that this object exposes.
		/// </summary>
		protected override void SaveClientProperties()
		{
			// The key and type are written before the base properties; the client reads them as
			// "cfk" and "cft".
			this.WriteClientOnlyProperty("cfk", this.ColumnKey);
			this.WriteClientOnlyProperty("cft", this.ColumnType);

			base.SaveClientProperties();
		}
				#endregion //SaveClientProperties

				#region Clone
		/// <summary>
		/// Creates a clone of the ColumnFilter instance.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			// The condition is deep-cloned so the copy and the original do not share a node.
			string key = this.ColumnKey;
			ColumnFilter filter = (ColumnFilter)base.Clone();

            if (this.Condition != null)
                filter.Condition = (FilteringNode)this.Condition.Clone();            

			return filter;
		}
				#endregion //Clone

			#endregion //Protected

		#endregion //Base Class Overrides

	}
}
