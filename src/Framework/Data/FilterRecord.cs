/*
 * Turns a SQL-like row filter string into a list of field, operator and value triplets, then tests
 * data records against them. The constructor parses the filter at once. ParseRowFilter splits the
 * filter into conditions on a conjunction. It then splits each condition on the first operator
 * form that gives exactly two parts, resolves the column through the owning adapter, and decodes
 * the quoted value. CompareTo walks the stored triplets in order and returns 0 only when a
 * DataRecord meets every one, so callers read 0 as "record passes". Quote-aware splitting keeps
 * conjunctions and operators inside quoted literals or a leading bracketed column name from being
 * split.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;


namespace Infragistics.Web.UI.Framework.Data
{
	public class FilterRecord : IComparable
	{
		/// <summary>
		/// Holds one Triplet per parsed condition. First is the DataField, Second is the operator
		/// text, and Third is the parsed value, or null for IS NULL and IS NOT NULL. CompareTo
		/// requires all of them to hold.
		/// </summary>
		private System.Collections.ArrayList filterTriplets = new System.Collections.ArrayList();
		private IDataSourceAdapter owner;
		/// <summary>
		/// When false, CompareTo upper-cases string values before comparing, and ParseRowFilter may
		/// switch the conjunction to " &amp;&amp; ".
		/// </summary>
		private bool _caseSensetive;

		/// <summary>
		/// Parsing runs here, so a filter naming a column the adapter does not know throws from the
		/// constructor.
		/// </summary>
		public FilterRecord(IDataSourceAdapter adapter, string rowFilter, bool caseSensetive)
		{
			this.owner = adapter;
			this._caseSensetive = caseSensetive;
			this.ParseRowFilter(rowFilter);
		}

		public IDataSourceAdapter OwnerAdapter
		{
			get { return owner; }
		}

		public string[] ParseFilterConditions(string rowFilter, string splitter)
		{
			int apostrIndex = rowFilter.IndexOf('\'');
			int splitterIndex = rowFilter.IndexOf(splitter);
			string tempDelimiter = null;
			string columnPattern = null;
			// Only a filter that starts with a bracketed name whose closing bracket lies past the
			// first quote or splitter is masked. For example, "[A=B] = 1" with splitter "=" has
			// ']' at 4, past '=' at 2. So "[A=B]" is replaced by a control character, the split
			// yields two pieces, and the name is put back afterwards.
			if ((apostrIndex > 0) || (splitterIndex > 0))
			{
				if (rowFilter.IndexOf('[') == 0)
				{
					// rowFilter may has column name which should not be parsed
					// Query Builder can return column name which looks like [FirstName]
					int columnTrimIndex = rowFilter.IndexOf(']');
					if (((apostrIndex > 0) && (columnTrimIndex > apostrIndex)) ||
						((splitterIndex > 0) && (columnTrimIndex > splitterIndex)))
					{
						tempDelimiter = ((char)3).ToString();
						columnPattern = rowFilter.Substring(0, (columnTrimIndex + 1));
						rowFilter = rowFilter.Replace(columnPattern, tempDelimiter);
					}
				}
			}

			string[] split;
			// Without both a quote and the splitter, no literal can hide a splitter, so a plain
			// split is used. Empty pieces are dropped, so "a<>" split on "<>" gives one token.
			if (!rowFilter.Contains("'") || !rowFilter.Contains(splitter))
			{
				split = rowFilter.Split(new string[] { splitter }, StringSplitOptions.RemoveEmptyEntries);
				for (int t = 0; t < split.Length; t++)
				{
					split[t] = split[t].Trim();
				}
			}
			else
			{
				List<string> array = new List<string>();
				int i = 0;
				string split2 = rowFilter;
				// On the quote-aware path, each pass cuts at the next splitter that lies outside
				// quotes, stores the trimmed piece, and removes it plus the splitter from split2.
				// The remainder is added once no splitter is left.
				while (i != -1 && !string.IsNullOrEmpty(split2))
				{
					i = split2.IndexOf(splitter, 0);
					if (i != -1)
					{
						//check uppper quote
						if (split2.IndexOf('\'', 0, i) != -1)
						{
							i = FindEndToCondition(0, i, split2, splitter);
						}
						array.Add(split2.Substring(0, i).Trim());


						// A splitter at the very end leaves nothing more to parse, so the loop
						// ends without adding an empty piece.
						if ((i + splitter.Length) < split2.Length)
						{
							split2 = split2.Remove(0, i + splitter.Length);
						}
						else
						{
							split2 = null;
						}
					}
					else
					{
						array.Add(split2.Trim());
					}
				}
				split = array.ToArray();
			}

			// we need to restore the original column name
			for (int index = (columnPattern == null ? 0 : split.Length); index-- > 0; )
			{
				split[index] = split[index].Replace(tempDelimiter, columnPattern);
			}
			return split;
		}

		/// <summary>
		/// Splitting the prefix on quotes gives one more piece than it has quotes. An even piece
		/// count therefore means andIndex sits inside a literal, and the next occurrence of the
		/// splitter is tried recursively. For example, in "N = 'x AND y' AND A = 1" with " AND ",
		/// the prefix "N = 'x" gives 2 pieces, so the search moves on. The prefix before the second
		/// " AND " gives 3 pieces, and that index is returned. With no later splitter, text.Length
		/// is returned.
		/// </summary>
		private int FindEndToCondition(int startIndex, int andIndex, string text, string splitter)
		{
			if (andIndex == -1)
			{
				return text.Length;
			}
			string lb = text.Substring(startIndex, andIndex - startIndex);
			int count = lb.Split(new char[] { '\'' }, StringSplitOptions.None).Length;
			if (count % 2 == 0)
			{
				if ((andIndex + splitter.Length) > text.Length)
				{
					return text.Length;
				}
				return FindEndToCondition(startIndex, text.IndexOf(splitter, (andIndex + splitter.Length)), text, splitter);
			}
			else
			{
				return andIndex;
			}
		}

		/// <summary>
		/// Removes every DATETIME keyword and trims, leaving only the delimited literal.
		/// </summary>
		private string EntityDecodeDate(string date)
		{
			return date.Replace("DATETIME", string.Empty).Trim();
		}
		/// <summary>
		/// Strips the first and last characters, the delimiters of the date literal. For a
		/// DynamicDataSourceAdapter the DATETIME keyword is removed first, so the delimiters are
		/// what gets cut. A value shorter than two characters makes Substring throw.
		/// </summary>
		private string SQLDecodeDate(string date)
		{
			if (OwnerAdapter is DynamicDataSourceAdapter)
				date = EntityDecodeDate(date);

			date = date.Substring(1, date.Length - 2);

			return date;
		}

		/// <summary>
		/// Undoes SQL literal encoding: removes the enclosing quotes, turns doubled quotes into
		/// one, and unwraps bracket-escaped wildcards and brackets. For example, "'it''s [%]'"
		/// becomes "it's %".
		/// </summary>
		private string SQLDecodeString(string text)
		{
			text = text.Substring(1, text.Length - 2);
			text = text.Replace("''", "'");
			text = text.Replace("[%]", "%");
			text = text.Replace("[*]", "*");
			text = text.Replace("[[]", "[");
			text = text.Replace("[]]", "]");
			return text;
		}

		/// <summary>
		/// Splits on one character, but everything from the first quote on is kept as one final
		/// piece, so splitter characters inside the literal survive. For example, "a='x=y'" on '='
		/// gives "a", "" and "'x=y'".
		/// </summary>
		public string[] SplitPair(char splitter, string text)
		{
			if (!text.Contains("'"))
			{
				return text.Split(splitter);
			}

			int valueStart = text.IndexOf('\'');
			string value = text.Substring(valueStart);
			string col = text.Substring(0, valueStart);

			string[] vals = col.Split(splitter);

			List<string> valsList = new List<string>();
			valsList.AddRange(vals);
			valsList.Add(value);

			return valsList.ToArray();
		}

		/// <summary>
		/// Unwraps "[Name]" and "it.[Name]" and turns an escaped "\]" back into "]". For example,
		/// "[Order\]No]" becomes "Order]No".
		/// </summary>
		public string SQLDecodeColumnName(string column)
		{
			if (column.StartsWith("[") && column.EndsWith("]"))
			{
				column = column.Substring(1, column.Length - 2);
			}
			if (column.StartsWith("it.[") && column.EndsWith("]"))
			{
				column = column.Substring(4, column.Length - 5);
			}

			column = column.Replace("\\]", "]");

			return column;
		}

		public void ParseRowFilter(string rowFilter)
		{
			// A null or empty filter, or an adapter schema with no fields, leaves the triplet list
			// empty, which CompareTo treats as matching every record.
			if (string.IsNullOrEmpty(rowFilter) || OwnerAdapter.Schema.Count == 0)
				return;

			string delummy;

			delummy = " AND ";

			// Conditions are joined by " && " instead of " AND " for a case-insensitive queryable
			// adapter that does not require a filterable collection.
			if (!_caseSensetive && OwnerAdapter != null && OwnerAdapter is IQueryableDataSourceAdapter && !((DataSourceAdapter)OwnerAdapter).RequireFilterableCollection)
				delummy = " && ";

			string[] filterConditions = ParseFilterConditions(rowFilter, delummy);
			// Operators are tried most specific first: "<>" before "<" and ">", ">=" and "<="
			// before the single-character forms, and " NOT LIKE " before " LIKE ". Splitting "A >=
			// 3" on "=" would otherwise give "A >" and "3".
			for (int i = 0; i < filterConditions.Length; i++)
			{
				//conditions

				string[] tokens = ParseFilterConditions(filterConditions[i].Trim(), "<>");
				// Exactly two parts means the operator occurs once outside quotes. Any other count
				// falls through to the next operator.
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					// For "<>" and "=", string and Guid literals are unquoted. The range operators
					// below decode only dates before the field's TryParse converts the text with
					// the invariant culture.
					if (field.Type == typeof(string) || field.Type == typeof(Guid))
					{
						tokens[1] = SQLDecodeString(tokens[1]);
					}
					else if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, "<>", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}

				tokens = ParseFilterConditions(filterConditions[i].Trim(), ">=");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, ">=", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}
				tokens = ParseFilterConditions(filterConditions[i].Trim(), "<=");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, "<=", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}
				tokens = ParseFilterConditions(filterConditions[i].Trim(), " NOT LIKE ");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					// NOT LIKE is accepted only as a contains test, so the quoted value must both
					// start and end with a % or * wildcard, or the filter is rejected.
					if (field == null ||
						(!(tokens[1].EndsWith("%'") && tokens[1].StartsWith("'%")) && !(tokens[1].EndsWith("*'") && tokens[1].StartsWith("'*"))))
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					// After unquoting, the edge wildcards are cut: "'%ab%'" becomes "%ab%" and
					// then "ab".
					tokens[1] = SQLDecodeString(tokens[1]);
					tokens[1] = tokens[1].Substring(1, tokens[1].Length - 2);
					filterTriplets.Add(new Triplet(field, "NOT LIKE", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}
				tokens = ParseFilterConditions(filterConditions[i].Trim(), " LIKE ");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					// The operator name follows the wildcard position, as CompareTo reads it. Both
					// ends give "LIKE" (contains). A trailing wildcard only, as in "'ab%'", gives
					// "ab" and "%LIKE" (starts with). A leading wildcard only gives "LIKE%" (ends
					// with). A LIKE value with no edge wildcard matches none of these and falls
					// through to the comparison operators.
					if ((tokens[1].EndsWith("%'") && tokens[1].StartsWith("'%")) || (tokens[1].EndsWith("*'") && tokens[1].StartsWith("'*")))
					{
						tokens[1] = SQLDecodeString(tokens[1]);
						tokens[1] = tokens[1].Substring(1, tokens[1].Length - 2);
						filterTriplets.Add(new Triplet(field, "LIKE", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
						continue;
					}
					else if (tokens[1].EndsWith("%'") || tokens[1].EndsWith("*'"))
					{
						tokens[1] = SQLDecodeString(tokens[1]);
						tokens[1] = tokens[1].Remove(tokens[1].Length - 1, 1);
						filterTriplets.Add(new Triplet(field, "%LIKE", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
						continue;
					}
					else if (tokens[1].StartsWith("'%") || tokens[1].StartsWith("'*"))
					{
						tokens[1] = SQLDecodeString(tokens[1]);
						tokens[1] = tokens[1].Remove(0, 1);
						filterTriplets.Add(new Triplet(field, "LIKE%", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
						continue;
					}
				}
				tokens = ParseFilterConditions(filterConditions[i].Trim(), "<");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, "<", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}

				tokens = ParseFilterConditions(filterConditions[i].Trim(), ">");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, ">", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}

				tokens = ParseFilterConditions(filterConditions[i].Trim(), "=");
				if (tokens.Length == 2)
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					if (field.Type == typeof(string) || field.Type == typeof(Guid))
					{
						tokens[1] = SQLDecodeString(tokens[1]);
					}
					else if (field.Type == typeof(DateTime) || field.Type == typeof(DateTime?))
					{
						tokens[1] = SQLDecodeDate(tokens[1]);
					}
					filterTriplets.Add(new Triplet(field, "=", field.TryParse(tokens[1], CultureInfo.InvariantCulture)));
					continue;
				}

				tokens = ParseFilterConditions(filterConditions[i].Trim(), " IS NOT ");
				// IS NOT NULL is stored as "<>" with a null value. Comparer.Default then rejects
				// only a null or DBNull record value.
				if (tokens.Length == 2 && tokens[1] == "NULL")
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					filterTriplets.Add(new Triplet(field, "<>", null));
					continue;
				}
				// Checked after IS NOT, since " IS " would split "A IS NOT NULL" into "A" and "NOT
				// NULL", which is not "NULL" and so falls through.
				tokens = ParseFilterConditions(filterConditions[i].Trim(), " IS ");
				if (tokens.Length == 2 && tokens[1] == "NULL")
				{
					DataField field = OwnerAdapter.DataFieldFromName(SQLDecodeColumnName(tokens[0]));
					if (field == null)
					{
						throw new Exception(SR.GetString("FX_DR_FilterIncorrect"));
					}
					filterTriplets.Add(new Triplet(field, "=", null));
					continue;
				}
				// A condition matching none of the forms stops parsing. Triplets already added
				// stay, and later conditions are ignored.
				return;
			}
		}

		/// <summary>
		/// Returns -1 at the first unmet triplet and 0 when all pass. A non-DataRecord argument is
		/// always rejected once any triplet exists.
		/// </summary>
		public int CompareTo(object obj)
		{
			// No condition was set
			if (filterTriplets.Count == 0)
				return 0;

			DataRecord record = obj as DataRecord;
			if (record == null)
				return -1;

			for (int i = 0; i < filterTriplets.Count; i++)
			{
				Triplet triplet = (Triplet)filterTriplets[i];
				object val1 = triplet.Third;
				object val2 = (record == null ? null : record.GetValue((DataField)triplet.First));
				// DBNull becomes null so it compares like a missing value.
				if (val2 != null && val2.GetType() == typeof(DBNull))
					val2 = null;

				if (val1 != null)
				{
					if (val1.GetType() == typeof(string) || val1.GetType() == typeof(string))
					{
						// Case is folded only when the filter value is a string, upper-casing both
						// sides with the invariant culture.
						if (!_caseSensetive)
						{
							val1 = ((string)val1).ToUpperInvariant();
							if (val2 != null && val2.GetType() == typeof(string))
							{
								val2 = ((string)val2).ToUpperInvariant();
							}
						}
					}
				}

				// equal
				if (triplet.Second.ToString() == "=")
				{
					// Comparer.Default places null before any value and treats two nulls as equal,
					// which is how IS NULL, stored as "=" with null, matches.
					if (Comparer.Default.Compare(val1, val2) != 0)
						return -1;
				}
					// not == 
				else if (triplet.Second.ToString() == "<>")
				{
					if (Comparer.Default.Compare(val1, val2) == 0)
						return -1;
				}
				else if (triplet.Second.ToString() == ">")
				{
					// Range operators reject a null record value. DateTime filter values compare
					// both sides parsed from their string forms; other values compare the filter
					// value as a double with parseDouble of the record value. The test is written
					// from the filter's side: filter >= record fails ">", so filter 5 passes
					// record 6 and rejects 5.
					if (val2 == null)
						return -1;
					if (triplet.Third.GetType() == typeof(System.DateTime))
					{
						DateTime hour = DateTime.Parse(triplet.Third.ToString());
						DateTime hour2 = DateTime.Parse(val2.ToString());
						if (hour.CompareTo(hour2) > -1)
						{
							return -1;
						}
					}
					else
					{
						double hour = Double.Parse(triplet.Third.ToString());
						if (hour.CompareTo(parseDouble(val2)) > -1)
						{
							return -1;
						}
					}
				}
				else if (triplet.Second.ToString() == ">=")
				{
					if (val2 == null)
						return -1;
					if (triplet.Third.GetType() == typeof(System.DateTime))
					{
						DateTime f1 = DateTime.Parse(triplet.Third.ToString());
						DateTime f2 = DateTime.Parse(val2.ToString());
						if (f1.CompareTo(f2) > 0)
						{
							return -1;
						}
					}
					else
					{
						double f1 = Double.Parse(triplet.Third.ToString());
						if (f1.CompareTo(parseDouble(val2)) > 0)
						{
							return -1;
						}
					}
				}
				else if (triplet.Second.ToString() == "<")
				{
					// The mirror of ">": filter <= record fails, so the record must be strictly
					// less than the filter value.
					if (val2 == null)
						return -1;
					if (triplet.Third.GetType() == typeof(System.DateTime))
					{
						DateTime hour = DateTime.Parse(triplet.Third.ToString());
						DateTime hour2 = DateTime.Parse(val2.ToString());
						if (hour.CompareTo(hour2) < 1)
						{
							return -1;
						}
					}
					else
					{
						double f1 = Double.Parse(triplet.Third.ToString());
						if (f1.CompareTo(parseDouble(val2)) < 1)
						{
							return -1;
						}
					}
				}
				else if (triplet.Second.ToString() == "<=")
				{
					if (val2 == null)
						return -1;
					if (triplet.Third.GetType() == typeof(System.DateTime))
					{
						DateTime f1 = DateTime.Parse(triplet.Third.ToString());
						DateTime f2 = DateTime.Parse(val2.ToString());
						if (f1.CompareTo(f2) < 0)
						{
							return -1;
						}
					}
					else
					{
						double f1 = Double.Parse(triplet.Third.ToString());
						if (f1.CompareTo(parseDouble(val2)) < 0)
						{
							return -1;
						}
					}
				}
					// string begins by mask
				else if (triplet.Second.ToString() == "%LIKE")
				{
					// Tests run on the record's string form, and a null record value never
					// matches.
					if (val2 == null || !val2.ToString().StartsWith(val1.ToString()))
					{
						return -1;
					}
				}
					// string ends by mask
				else if (triplet.Second.ToString() == "LIKE%")
				{
					if (val2 == null || !val2.ToString().EndsWith(val1.ToString()))
					{
						return -1;
					}
				}
					// string contains mask
				else if (triplet.Second.ToString() == "LIKE")
				{
					if (val2 == null || !val2.ToString().Contains(val1.ToString()))
					{
						return -1;
					}
				}
					// string does not contain mask
				else if (triplet.Second.ToString() == "NOT LIKE")
				{
					// NOT LIKE also rejects a null record value, not only one that contains the
					// text.
					if (val2 == null || val2.ToString().Contains(val1.ToString()))
						return -1;
				}
				else
				{
					// undefined operation
					return 0;
				}
			}
			// record was satisfied to all expressions
			return 0;
		}

		/// <summary>
		/// Boxed numbers can only be unboxed to their exact type, so the switch picks the cast by
		/// runtime type name before widening to double. Other values are parsed from their string
		/// form only when it starts with a digit. Anything else, such as "-5" or "abc", yields
		/// -1.0.
		/// </summary>
		private double parseDouble(object value)
		{
			switch (value.GetType().FullName)
			{
				case "System.SByte":
					return (SByte)value;
				case "System.Int16":
					return (Int16)value;
				case "System.Int32":
					return (Int32)value;
				case "System.Int64":
					return (Int64)value;
				case "System.Byte":
					return (Byte)value;
				case "System.UInt16":
					return (UInt16)value;
				case "System.UInt32":
					return (UInt32)value;
				case "System.UInt64":
					return (UInt64)value;
				case "System.Single":
					return (Single)value;
				case "System.Double":
					return (Double)value;
				case "System.Decimal":
					return (Double)(Decimal)value;
			}

			string str = value.ToString();
			if (str.Length > 0 && Char.IsDigit(str[0]))
			{
				return Double.Parse(str);
			}

			return -1.0;
		}
	}
}
