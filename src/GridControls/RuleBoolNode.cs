using System.Collections;
using System.ComponentModel;
using System.Data;
using Infragistics.Web.UI;
using System.ComponentModel.Design;

  
namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
	/// Class for definition of condition information within a FilteringCondition grid
	/// </summary>	
	public class RuleBoolNode : FilteringNode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RuleBoolNode() {}

		/// <summary>
		/// Constructor that specifies the filtering rule for this node
		/// <param name="rule">
		/// The filtering rule
		/// </param>
		/// </summary>
		public RuleBoolNode(BooleanFilterRules rule)
		{
			this.Rule = rule;
		}
				
		/// <summary>
		/// Property that gets or sets the filter rule for this node
		/// </summary>
		[DefaultValue(BooleanFilterRules.All)]
		[LocalizedDescription("LD_P_ConditionRule")]
		public BooleanFilterRules Rule
		{
			get
			{
				// Slot 0 holds the rule, and it reads as All when nothing has been set.
				return (BooleanFilterRules)this.GetValue(0, BooleanFilterRules.All);
			}
			set
			{
				this.SetValue(0, value);
			}
		}

		/// <summary>
		/// Returns the SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		/// <param name="isExcelStyleFiltering">Flag to determine if Excel style</param>
		public override string GetFilterRuleString(string columnKey, bool isExcelStyleFiltering)
		{
			// The Excel-style flag is ignored; boolean rules give the same text either way.
			return GetFilterRuleString(columnKey);
		}


		/// <summary>
		/// Returns the SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public override string GetFilterRuleString(string columnKey)
		{
			// This false selects SQL column-name encoding. The entity form passes true.
			return this.GetFilterRuleStringInternal(columnKey, false);
    }

    /// <summary>
    /// Returns the SQL filter rule string for this node
    /// </summary>
    /// <param name="columnKey">The database column to apply this rule</param>
    /// <param name="isEntity">Flag for if the source is an entity</param>
    private string GetFilterRuleStringInternal(string columnKey, bool isEntity)
    {
      // Encode the column key
      columnKey = isEntity ? this.EntityEncodeColumnName(columnKey) : this.SQLEncodeColumnName(columnKey);

      // An empty string means this node adds no condition; All and any unknown rule value both end
      // up here.
      switch (this.Rule)
      {
        case BooleanFilterRules.All:
          return "";
        case BooleanFilterRules.True:
          // SQL form compares against the literals true and false. The LINQ form below uses == and
          // != instead.
          return columnKey + "=true";
        case BooleanFilterRules.False:
          return columnKey + "=false";
        case BooleanFilterRules.IsNull:
          // Null tests never depend on the column value, so they are valid whatever else the node
          // holds.
          return columnKey + " IS NULL";
        case BooleanFilterRules.IsNotNull:
          return columnKey + " IS NOT NULL";
        case BooleanFilterRules.IsNotFalse:
          return columnKey + "<>false";
        case BooleanFilterRules.IsNotTrue:
          return columnKey + "<>true";
        default:
          return "";
      }
    }

		/// <summary>
		/// Returns the LINQ filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public override string GetFilterRuleStringLQ(string columnKey)
		{
			// The column key is used as given here, with no encoding, unlike the SQL and entity
			// forms.
			switch (this.Rule)
			{
				case BooleanFilterRules.All:
					return "";
				case BooleanFilterRules.True:
					return columnKey + "== true";
				case BooleanFilterRules.False:
					return columnKey + "== false";
				case BooleanFilterRules.IsNull:
					return columnKey + "== null";
				case BooleanFilterRules.IsNotNull:
					return columnKey + "!= null";
				case BooleanFilterRules.IsNotFalse:
					return columnKey + "!= false";
				case BooleanFilterRules.IsNotTrue:
					return columnKey + "!= true";
				default:
					return "";
			}
		}
        /// <summary>
        /// Returns the LINQ to DataSet filter rule string for this node
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule</param>
		/// <param name="caseSensitive">bool value indicating case-sensitive comparison</param>
        public override string GetFilterRuleStringLQ(string columnKey, bool caseSensitive)
        {
         // When caseSensitive is true, the SQL-style text is returned instead of the LINQ text.
         if (caseSensitive) {
			  return GetFilterRuleString(columnKey);
		 }
		 else {
			  return GetFilterRuleStringLQ(columnKey);
		 }
        }

    /// <summary>
    /// Returns the Entity filter rule string for this node
    /// </summary>
    /// <param name="columnKey">The database column to apply this rule</param>
    public override string GetFilterRuleStringEntity(string columnKey)
    {
      return GetFilterRuleStringInternal(columnKey, true);
    }        
    
        // IStateManager support
		
		#region IStateManager support
			
		/// <summary>
		/// Count of properties saved seperately - gets the properties of the FilteringCondition grid.
		/// </summary>
		protected override int PropCount { get { return 1; } }


		/// <summary>
		/// Serializes this node's view state relative to its attachment point
		/// </summary>
		protected override object SaveViewState() 
		{
			// Entry order is base state, then rule. LoadViewState reads by the same indices, so
			// both must change together.
			ArrayList state = new ArrayList();
			state.Add(base.SaveViewState());
			state.Add(this.Rule);
			return state;
		}


		/// <summary>
		///  Used to set state of filtering node via an object
		/// </summary>
		/// <param name="state"> Filtering node state</param>
        protected override void LoadViewState(object state)
        {
            ArrayList stateArray = (ArrayList)state;

            base.LoadViewState(stateArray[0]);

            // A null entry leaves the rule at its current or default value.
            if (stateArray[1] != null)
                this.Rule = (BooleanFilterRules)stateArray[1];

        }


		#endregion //IStateManager support
	}
}
