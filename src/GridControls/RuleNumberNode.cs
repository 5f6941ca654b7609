using System;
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
	public class RuleNumberNode : FilteringNode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public RuleNumberNode() {}

		/// <summary>
		/// Constructor that specifies the filtering rule for this node
		/// <param name="rule">
		/// The filtering rule
		/// </param>
		/// <param name="value">
		///  Value with which to compare the values in the column
		/// </param>
		/// </summary>
		public RuleNumberNode(NumericFilterRules rule, double value)
		{
			this.Rule = rule;
			this.Value = value;
		}


		/// <summary>
		/// Value with which to filter the the dataset
		/// </summary>
		[LocalizedDescription("LD_P_ConditionRule")]
		[DefaultValue(NumericFilterRules.All)]
		public NumericFilterRules Rule
		{
			get
			{
				return (NumericFilterRules)this.GetValue(0, NumericFilterRules.All);
			}
			set
			{
				this.SetValue(0, value);
			}
		}

		/// <summary>
		/// Value with which to filter the values in the column
		/// </summary>
		[LocalizedDescription("LD_P_ConditionValue")]
		[DefaultValue(Double.NaN)]
		public double Value
		{
			get
			{
				// Slot 1 holds the number, and it reads as NaN when nothing has been set.
				return this.GetValue(1, Double.NaN);
			}
			set
			{
				this.SetValue(1, value);
			}
		}
		/// <summary>
		/// Returns the SQL filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		/// <param name="isExcelStyleFiltering">bool value indicating if the filtering is excel style</param>
		public override string GetFilterRuleString(string columnKey, bool isExcelStyleFiltering)
		{
            return GetFilterRuleString(columnKey);
		}

        /// <summary>
        /// Returns the SQL filter rule string for this node
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule</param>
        public override string GetFilterRuleString(string columnKey)
        {
            return GetFilterRuleStringInternal(columnKey, false);
        }

        /// <summary>
        /// Returns the SQL filter rule string for this node
        /// </summary>
        /// <param name="columnKey">The database column to apply this rule</param>
        /// <param name="isEntity">Flag for if the source is an entity</param>
        private string GetFilterRuleStringInternal(string columnKey, bool isEntity)
        {
            // NaN means no value has been entered. Every rule except IsNull and IsNotNull then
            // yields no condition, so All with NaN also returns empty.
            if (double.IsNaN(this.Value) && this.Rule != NumericFilterRules.IsNull && this.Rule != NumericFilterRules.IsNotNull)
                return "";
            string comparison = "";
            // The invariant culture keeps '.' as the decimal separator. For example, 1234.5 is
            // written as "1234.5" whatever the request culture.
            string dataset = this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

            switch (this.Rule)
            {
                case NumericFilterRules.All:
                    return "";
                case NumericFilterRules.DoesNotEqual:
                    comparison = "<>";
                    break;
                case NumericFilterRules.Equals:
                    comparison = "=";
                    break;
                case NumericFilterRules.GreaterThan:
                    comparison = ">";
                    break;
                case NumericFilterRules.GreaterThanOrEqualTo:
                    comparison = ">=";
                    break;
                case NumericFilterRules.LessThan:
                    comparison = "<";
                    break;
                case NumericFilterRules.LessThanOrEqualTo:
                    comparison = "<=";
                    break;
                case NumericFilterRules.IsNull:
                    // The SQL path replaces NaN with 0 for null tests. This changes the stored
                    // Value, so it persists in view state.
                    if (double.IsNaN(this.Value))
                        this.Value = 0;
                    // The spaces around IS are needed because the column key and NULL are joined
                    // with no separator. The result is "col IS NULL".
                    comparison = " IS ";
                    dataset = "NULL";
                    break;
                case NumericFilterRules.IsNotNull:
                    if (double.IsNaN(this.Value))
                        this.Value = 0;
                    comparison = " IS NOT ";
                    dataset = "NULL";
                    break;
            }

            // Encode the column key
            columnKey = isEntity ? this.EntityEncodeColumnName(columnKey) : this.SQLEncodeColumnName(columnKey);

            return columnKey + comparison + dataset;
 		}

		/// <summary>
		/// Returns the LINQ filter rule string for this node
		/// </summary>
		/// <param name="columnKey">The database column to apply this rule</param>
		public override string GetFilterRuleStringLQ(string columnKey)
		{
			if (double.IsNaN(this.Value) && this.Rule != NumericFilterRules.IsNull && this.Rule != NumericFilterRules.IsNotNull)
				return "";

			switch (this.Rule)
			{
				case NumericFilterRules.All:
					return "";
				case NumericFilterRules.DoesNotEqual:
					// The column key is not encoded in LINQ text; the number uses the invariant
					// format, as in the SQL form.
					return columnKey + "!=" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.Equals:
					return columnKey + "==" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.GreaterThan:
					return columnKey + ">" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.GreaterThanOrEqualTo:
					return columnKey + ">=" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.LessThan:
					return columnKey + "<" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.LessThanOrEqualTo:
					return columnKey + "<=" + this.Value.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
				case NumericFilterRules.IsNotNull:
					// The LINQ path does the opposite of the SQL path and resets Value to NaN for
					// null tests. Which form ran last decides the stored Value.
					if (!Double.IsNaN(this.Value))
						this.Value = Double.NaN;
					return columnKey + "!= null";
				case NumericFilterRules.IsNull:
					if (!Double.IsNaN(this.Value))
						this.Value = Double.NaN;
					return columnKey + "== null";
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
		protected override int PropCount { get { return 2; } }


		/// <summary>
		/// Serializes this node's view state relative to its attachment point
		/// </summary>
		protected override object SaveViewState() 
		{			
			// The entry order is base, Value, Rule. LoadViewState reads the same indices.
			ArrayList state = new ArrayList();
			state.Add(base.SaveViewState());			
			state.Add(this.Value);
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
			
			// Value is a boxed double, so it can only be null when the saved list was built
			// another way.
			if (stateArray[1] != null)
				this.Value = (double)stateArray[1];
			
			// A null rule entry leaves the current rule in place.
			if (stateArray[2] != null )
				this.Rule = (NumericFilterRules)stateArray[2];
		}


		#endregion //IStateManager support
	}

}
