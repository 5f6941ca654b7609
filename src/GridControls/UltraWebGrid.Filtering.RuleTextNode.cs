/*
 * Holds a single text filter rule and its value, and turns them into filter expression text. Both
 * properties live in indexed slots through the base GetValue and SetValue.
 * GetFilterRuleStringInternal builds SQL-style strings, with the column key encoded either as SQL
 * or as an entity name. GetFilterRuleStringLQ builds LINQ-style expressions. Both builders return
 * an empty string when no filter applies. View state is saved and restored as a three-item list
 * whose order must match in both methods.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using WC = System.Web.UI.WebControls;
using Infragistics.Web.UI.Framework;
using Infragistics.Web;
using Infragistics.Web.UI;
using Infragistics.Web.UI.GridControls;

namespace Infragistics.Web.UI.GridControls
{
	/// <summary>
    /// Defines a Single condition object to permit providing a custom UI for defining filter conditions.
	/// </summary>
	public class RuleTextNode : FilteringNode
	{
		/// <summary>
		/// Slot indexes passed to GetValue and SetValue; PropCount reports 2 to match these two
		/// slots.
		/// </summary>
		private const int RULE = 0;
		private const int VALUE = 1;

		public RuleTextNode()
		{

		}

		public RuleTextNode(TextFilterRules rule, string value)
		{
			this.Rule = rule;
			this.Value = value;
		}


	
        /// <summary>
        /// Gets or sets the rule to be used when filtering.
        /// </summary>
		[LocalizedDescription("LD_P_ConditionRule")]
        [DefaultValue(TextFilterRules.All)]
		public TextFilterRules Rule
		{			
			get
			{
				// An unset slot reads as TextFilterRules.All, which makes both builders return an
				// empty string.
				return (TextFilterRules)GetValue(RULE, TextFilterRules.All);
			}
			set
			{
				SetValue(RULE, value);				
			}
		}

        /// <summary>
        /// Gets or sets the value to be used when filtering.
        /// </summary>
        [DefaultValue("")]
		[LocalizedDescription("LD_P_ConditionValue")]
		public string Value
		{			
			get
			{
				return GetValue(VALUE, String.Empty);
			}
			set
			{              
				SetValue(VALUE, value);				
			}
		}

        /// <summary>
        /// Returns a string representation of the filter Condition.
        /// </summary>
        /// <param name="columnKey">Name of the column associated with this condition</param>
        /// <param name="isExcelStyleFiltering">A bool noting that the filter condition exists as part of an Excel style filter. If the filter is an Excel style filter, condition values can be empty.</param>
        public override string GetFilterRuleString(string columnKey, bool isExcelStyleFiltering)
		{
			return GetFilterRuleStringInternal(columnKey, false, isExcelStyleFiltering);
		}

		public override string GetFilterRuleString(string columnKey)
		{
			return GetFilterRuleStringInternal(columnKey, false, false);
		}

		private string GetFilterRuleStringInternal(string columnKey, bool isEntity, bool allowEmptyVals)
		{
			// An empty value with a comparison rule means no filter, unless allowEmptyVals is set,
			// which only the Excel-style overload can pass. IsNull and IsNotNull need no value.
			// For example, Rule=Equals, Value="" and isExcelStyleFiltering=true gives the encoded
			// key followed by =''.
			if (String.IsNullOrEmpty(this.Value) && !allowEmptyVals &&
				this.Rule != TextFilterRules.IsNull && this.Rule != TextFilterRules.IsNotNull)
			{
				return "";
			}

			// isEntity is true only when called from GetFilterRuleStringEntity.
			columnKey = (isEntity ? EntityEncodeColumnName(columnKey) : SQLEncodeColumnName(columnKey));

			

			switch (Rule)
			{
				case TextFilterRules.All:
					return "";

				case TextFilterRules.BeginsWith:
					return  columnKey + " LIKE '" + SQLEncode(Value) + "%'";

				case TextFilterRules.Contains:
					return  columnKey + " LIKE '%" + SQLEncode(Value) + "%'";

				case TextFilterRules.DoesNotContain:
					return  columnKey + " NOT LIKE '%" + SQLEncode(Value) + "%'";

				case TextFilterRules.DoesNotEqual:
					// Equality tests only HTML-decode the value and double its quotes. The bracket
					// escapes that SQLEncode adds have meaning only inside LIKE patterns.
					return columnKey + "<>'" + HttpUtility.HtmlDecode(Value).Replace("'", "''") + "'";

				case TextFilterRules.EndsWith:
					return  columnKey + " LIKE '%" + SQLEncode(Value) + "'";

				case TextFilterRules.Equals:
					return  columnKey + "='" + HttpUtility.HtmlDecode(Value).Replace("'", "''") + "'";
				
				case TextFilterRules.IsNull:
					// Null tests clear any stored value before building the expression.
					if (this.Value != null)
						this.Value = null;
					return  columnKey + " IS NULL";
				
				case TextFilterRules.IsNotNull:
					if (this.Value != null)
						this.Value = null;
					return columnKey + " IS NOT NULL";

				default:
					return "";
			}
		}

		public override string GetFilterRuleStringLQ(string columnKey, bool caseSensitive)
		{
			// A case-sensitive request falls back to the SQL-style string; otherwise the
			// LINQ-style form is built.
			if (caseSensitive)
				return this.GetFilterRuleString(columnKey);
			return this.GetFilterRuleStringLQ(columnKey);
		}

		public override string GetFilterRuleStringLQ(string columnKey)
		{
			// Unlike the SQL path, this has no allow-empty option, and the column key is used as
			// given, without encoding.
			if (String.IsNullOrEmpty(this.Value) &&
				this.Rule != TextFilterRules.IsNull && this.Rule != TextFilterRules.IsNotNull)
			{
				return "";
			}

			switch (Rule)
			{
				case TextFilterRules.All:
					return "";

				case TextFilterRules.BeginsWith:
					return columnKey + ".StartsWith(\"" + LQEncode(Value) + "\")";

				case TextFilterRules.Contains:
					return columnKey + ".Contains(\"" + LQEncode(Value) + "\")";

				case TextFilterRules.DoesNotContain:
					return "!(" + columnKey + ".Contains(\"" + LQEncode(Value) + "\"))";

				case TextFilterRules.DoesNotEqual:
					return "!(" + columnKey + ".Equals(\"" + LQEncode(Value) + "\"))";

				case TextFilterRules.EndsWith:
					return columnKey + ".EndsWith(\"" + LQEncode(Value) + "\")";

				case TextFilterRules.Equals:
					return columnKey + ".Equals(\"" + LQEncode(Value) + "\")";

				case TextFilterRules.IsNotNull:
					if (this.Value != null)
						this.Value = null;
					return columnKey + "!= null";

				case TextFilterRules.IsNull:
					if (this.Value != null)
						this.Value = null;
					return columnKey + "== null";

				default:
					return "";
			}
		}


		public override string GetFilterRuleStringEntity(string columnKey)
		{
			return GetFilterRuleStringInternal(columnKey, true, false);
		}

		private static string LQEncode(string text)
		{
			// Null passes through unchanged.
			if (text == null)
				return text;
			// string literals in the expression are double-quoted; a quote inside is written twice
			return text.Replace("\"", "\"\"");
		}

		/// <summary>
		/// Builds text for a LIKE pattern in four steps: HTML-decode, wrap each [ and ] in
		/// brackets, double the quotes, then bracket % and *. The brackets must be handled first,
		/// or the [%] and [*] escapes added later would be escaped again. Example: a[b% becomes
		/// a[[]b and then a[[]b[%].
		/// </summary>
		private string SQLEncode(string text)
		{
			//first decode any html;
			text = HttpUtility.HtmlDecode(text);

			if (text.Contains("[") || text.Contains("]"))
			{

				string col = String.Empty;

				for (int i = 0; i < text.Length; i++)
				{
					if (text[i] == '[')
					{
						col = col + "[[]";
					}
					else if (text[i] == ']')
					{
						col += "[]]";
					}
					else
					{
						col += text[i];
					}
				}

				text = col;
			}

			//now encode any SQL
			text = text.Replace("'","''");
			text = text.Replace("%", "[%]");
			text = text.Replace("*", "[*]");
			return text;
		}




		protected override int PropCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Items go in as base state, Value, then Rule, at indexes 0, 1 and 2, which LoadViewState
		/// reads in the same order.
		/// </summary>
		protected override object SaveViewState()
		{
			ArrayList list = new ArrayList();
			list.Add(base.SaveViewState());
			list.Add(this.Value);
			list.Add(this.Rule);

			return list;
		}

		protected override void LoadViewState(object state)
		{
			ArrayList list = (ArrayList)state;
			base.LoadViewState(list[0]);

			// A null entry is skipped, leaving that property at its current value.
			if (list[1] != null)
			{
				this.Value = (string)list[1];
			}
			if (list[2] != null)
			{
				this.Rule = (TextFilterRules)list[2];
			}

		}



	}
}
