/*
 * Holds parsed CSS font and margin/padding settings for report elements, plus the class names each
 * element's selector carries. CssFont and CssMarginPadding take a CSS attribute through
 * SetProperty, either one longhand sub-property named in prop2 or the whole shorthand when prop2
 * is empty. They route the text into their own properties by name through TypeDescriptor, write
 * the values back as tab-indented CSS declarations in ToString, and overlay another instance's set
 * values in MergeWith. CssSelector keeps inherited and direct class names in separate lists, moves
 * a name out of the inherited list when it is added directly, and builds a key from both lists.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Web;
using System.Text.RegularExpressions;

using Infragistics.Web.UI.GridControls;

namespace Infragistics.Documents.Reports
{
	internal class CssFont : ICssStyleAttribute
	{
		/// <summary>
		/// Lowercase CSS size keywords mapped to FontSize values, filled once by the static
		/// constructor; SetProperty looks up the trimmed, lowercased value here before falling back
		/// to parsing a Unit.
		/// </summary>
		private static readonly Dictionary<string, FontSize> fontSizeMap;

		private FontStyle style;
		private ArrayList family;
		/// <summary>
		/// The size is held either as a Unit (size1) or as a keyword (size2). The SizeUnit and
		/// SizeEnum setters clear the other one, so Size normally sees just one of them.
		/// </summary>
		private Unit size1;
		private FontSize size2;
		/// <summary>
		/// Numeric weight, where -1 means unset; weight2 holds the keyword form and the two setters
		/// clear each other, as with size.
		/// </summary>
		private int weight1;
		private FontWeight weight2;
		private FontVariant variant;

		/// <summary>
		/// Per-longhand !important flags that ToString reads; important is the flag for the
		/// shorthand form.
		/// </summary>
		private bool styleImportant;
		private bool familyImportant;
		private bool sizeUnitImportant;
		private bool sizeEnumImportant;
		private bool weightEnumImportant;
		private bool weightUnitImportant;
		private bool variantImportant;
		private bool important;

		public CssFont()
		{
			// -1 marks the numeric weight as unset, which Weight and IsBold rely on.
			this.weight1 = -1;
			this.family = new ArrayList();
		}

		static CssFont()
		{
			fontSizeMap = new Dictionary<string, FontSize>();
			CssFont.InitFontSizeMap();
		}

		public FontStyle Style
		{
			get { return this.style; }
			set { this.style = value; }
		}

		public bool IsItalic
		{
			get { return this.Style == FontStyle.Italic; }
		}

		public ArrayList Family
		{
			get { return this.family; }
			set { this.family = value; }
		}

		public string FamilyName
		{
			get
			{
				if (this.Family != null && this.Family.Count > 0)
					return ((string)this.Family[0]).Trim();

				return string.Empty;
			}
		}

		public object Size
		{
			get
			{
				// Returns whichever form is set, for example the Unit 12pt when SizeEnum is unset,
				// and null when neither or both are set.
				if (!size1.IsEmpty && size2 == 0)
					return size1;
				if (size1.IsEmpty && size2 != 0)
					return size2;

				return null;
			}
		}

		public float SizeResolved
		{
			get
			{
				// Absolute keywords map to fixed point sizes. Relative keywords such as smaller,
				// larger and inherit leave SizeUnit empty, so they reach the end and yield 0.
				if (this.Size is FontSize)
				{
					switch ((FontSize)this.Size)
					{
						case FontSize.XX_Small:
							return 7;
						case FontSize.X_Small:
							return 8;
						case FontSize.Small:
							return 10;
						case FontSize.Medium:
							return 12;
						case FontSize.Large:
							return 14;
						case FontSize.X_Large:
							return 17;
						case FontSize.XX_Large:
							return 24;
					}
				}

				// Pixel units are converted to points; any other unit returns its bare number, so
				// 12pt and 2em yield 12 and 2.
				if (this.SizeUnit != Unit.Empty)
				{
					if (SizeUnit.Type == UnitType.Pixel)
						return Utils.Converter.PixelsToPoints((float)SizeUnit.Value);

					return (float)SizeUnit.Value;
				}

				return 0;
			}
		}

		public FontSize SizeEnum
		{
			get { return this.size2; }
			set
			{
				// Clearing the unit keeps Size from seeing both forms and returning null.
				if (value != 0) size1 = Unit.Empty;
				this.size2 = value;
			}
		}

		public Unit SizeUnit
		{
			get { return this.size1; }
			set
			{
				if (!value.IsEmpty) size2 = FontSize.NotSet;
				this.size1 = value;
			}
		}

		public object Weight
		{
			get
			{
				if (weight1 != -1 && weight2 == 0)
					return weight1;
				if (weight1 == -1 && weight2 != 0)
					return weight2;

				return null;
			}
		}

		public bool IsBold
		{
			get
			{
				// Bold and Bolder count as bold and any other set keyword does not. Without a
				// keyword, the numeric weight must exceed 400, so 700 is bold while 400 and the
				// unset -1 are not.
				if (this.WeightEnum != 0)
				{
					switch (this.WeightEnum)
					{
						case FontWeight.Bold:
							return true;
						case FontWeight.Bolder:
							return true;
						default:
							return false;
					}
				}
				else
				{
					return this.WeightInt > 400;
				}
			}
		}

		public FontWeight WeightEnum
		{
			get { return this.weight2; }
			set
			{
				if (value != 0) weight1 = -1;

				this.weight2 = value;
			}
		}

		public int WeightInt
		{
			get { return this.weight1; }
			set
			{
				// Only a real weight (0 or more) clears the keyword; assigning -1 leaves it alone.
				if (value > -1) weight2 = FontWeight.NotSet;

				this.weight1 = value;
			}
		}

		public FontVariant Variant
		{
			get { return this.variant; }
			set { this.variant = value; }
		}

		private bool StyleImportant
		{
			get { return this.styleImportant; }
			set { this.styleImportant = value; }
		}

		private bool FamilyImportant
		{
			get { return this.familyImportant; }
			set { this.familyImportant = value; }
		}

		private bool SizeUnitImportant
		{
			get { return this.sizeUnitImportant; }
			set { this.sizeUnitImportant = value; }
		}

		private bool SizeEnumImportant
		{
			get { return this.sizeEnumImportant; }
			set { this.sizeEnumImportant = value; }
		}

		private bool WeightEnumImportant
		{
			get { return this.weightEnumImportant; }
			set { this.weightEnumImportant = value; }
		}

		private bool WeightUnitImportant
		{
			get { return weightUnitImportant; }
			set { weightUnitImportant = value; }
		}

		private bool VariantImportant
		{
			get { return this.variantImportant; }
			set { this.variantImportant = value; }
		}

		private bool Important
		{
			get { return this.important; }
			set { this.important = value; }
		}

		/// <summary>
		/// Uses SizeResolved rather than Size, so a relative keyword like smaller does not by
		/// itself make the font count as set.
		/// </summary>
		public bool HasFont
		{
			get
			{
				return style != 0
					|| variant != 0
					|| Weight != null
					|| SizeResolved > 0
					|| family.Count > 0;
			}
		}

		/// <summary>
		/// The current value o only picks the parser by its runtime type. Enum text has hyphens
		/// turned into underscores and is matched case-insensitively, so x-large matches X_Large.
		/// Unit.Parse and int.Parse throw on bad text, which SetProperty uses to move on to the
		/// next candidate. A list value is split on commas with leading spaces removed. The result
		/// is null when o matches none of the types.
		/// </summary>
		private object ResolveValueFromType(object o, string val)
		{
			object result = null;
			if (o is Enum)
			{
				result = Enum.Parse(o.GetType(), val.Replace("-", "_"), true);
			}
			else if (o is Unit)
			{
				result = Unit.Parse(val);
			}
			else if (o is int)
			{
				result = int.Parse(val);
			}
			else if (o is ArrayList)
			{
				string[] tempVal = val.Split(new char[1] { ',' });
				ArrayList list = new ArrayList();
				foreach (string temp in tempVal)
				{
					string item = temp;
					while (item.StartsWith(" ")) item = item.Remove(0, 1);
					list.Add(item);
				}
				result = list;
			}
			return result;
		}

		/// <summary>
		/// Dictionary.Add throws on a repeated key, so each keyword appears once.
		/// </summary>
		private static void InitFontSizeMap()
		{
			CssFont.fontSizeMap.Add("xx-small", FontSize.XX_Small);
			CssFont.fontSizeMap.Add("x-small", FontSize.X_Small);
			CssFont.fontSizeMap.Add("smaller", FontSize.Smaller);
			CssFont.fontSizeMap.Add("small", FontSize.Small);
			CssFont.fontSizeMap.Add("medium", FontSize.Medium);
			CssFont.fontSizeMap.Add("large", FontSize.Large);
			CssFont.fontSizeMap.Add("larger", FontSize.Larger);
			CssFont.fontSizeMap.Add("x-large", FontSize.X_Large);
			CssFont.fontSizeMap.Add("xx-large", FontSize.XX_Large);
			CssFont.fontSizeMap.Add("inherit", FontSize.Inherit);
		}

		/// <summary>
		/// prop2 is the sub-property after "font-" (for example size, weight or family), or empty
		/// for the font shorthand.
		/// </summary>
		public void SetProperty(CssAttribute attribute, string prop2, string prop3)
		{
			string val = attribute.Value;
			if (prop2.Length > 0)
			{
				// Upper-cases the first letter to match a property name, so family becomes Family.
				prop2 = prop2[0].ToString().ToUpper() + prop2.Remove(0, 1);

				// A known size keyword becomes SizeEnum; any other text, such as 12pt, is parsed
				// as SizeUnit instead.
				if (prop2 == "Size")
				{
					val = val != null ? val.Trim().ToLower() : null;
					if (!string.IsNullOrEmpty(val)
						&& fontSizeMap.ContainsKey(val))
					{
						SizeEnum = fontSizeMap[val];
						SizeEnumImportant = attribute.Important;
						return;
					}
					else
						prop2 = "SizeUnit";
				}
				else if (prop2 == "Weight")
					prop2 = "WeightEnum";

				// No property with that name means nothing is set and the attribute is ignored.
				PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[prop2];
				try
				{
					if (prop != null)
					{
						prop.SetValue(this, this.ResolveValueFromType(prop.GetValue(this), val));
						PropertyDescriptor p1 = TypeDescriptor.GetProperties(this)[prop2 + "Important"];
						if (p1 != null) p1.SetValue(this, attribute.Important);
					}
				}
				catch
				{
					// Only a weight gets a different retry target; every other property is
					// re-parsed as the same type.
					if (prop2 == "WeightEnum") prop2 = "WeightInt";

					prop = TypeDescriptor.GetProperties(this)[prop2];
					if (prop != null)
					{
						prop.SetValue(this, this.ResolveValueFromType(prop.GetValue(this), val));
					}
				}
			}
			else
			{
				// Each space-separated token is tried against the candidate properties in this
				// order, and the first one whose parse does not throw takes it. A filled slot is
				// blanked so later tokens skip it, and the enum and numeric slots for weight, and
				// likewise for size, blank each other so each takes one value. Family is never
				// blanked, and from the first token containing a comma onward, every token goes
				// into the family text. For example, "12pt Arial, Verdana" fails every candidate
				// before SizeUnit, so it sets 12pt there and collects "Arial, Verdana " as the
				// family.
				this.important = attribute.Important;
				string[] font = { "Style", "Variant", "WeightEnum", "WeightInt", "SizeEnum", "SizeUnit", "Family" };
				string[] values = val.Split(' ');
				bool multi = false;
				string multival = "";
				for (int j = 0; j < values.Length; j++)
				{
					string temp = values[j].Replace(" ", "");
					if (temp.Length > 0)
					{
						if (temp.IndexOf(',') > -1) multi = true;
						if (multi)
							multival = multival + temp + " ";
						else
						{
							bool set = true;
							for (int i = 0; i < font.Length && set != false; i++)
							{
								PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[font[i]];
								if (prop != null)
								{
									try
									{
										prop.SetValue(this, this.ResolveValueFromType(prop.GetValue(this), temp));
										if (font[i] == "Style" || font[i] == "Variant")
											font[i] = "";
										else if (font[i] == "WeightEnum" || font[i] == "SizeEnum")
										{
											font[i] = "";
											font[i + 1] = "";
										}
										else if (font[i] == "WeightInt" || font[i] == "SizeUnit")
										{
											font[i] = "";
											font[i - 1] = "";
										}
										else if (font[i] == "Family") multival = multival + temp + " ";
										set = false;
									}
									catch
									{ }
								}
							}
						}
					}
				}
				// The family is replaced only when tokens were collected; the joined text is split
				// back into a list on commas.
				if (multival.Length > 0) this.family = (ArrayList)this.ResolveValueFromType(this.family, multival);
			}
		}

		/// <summary>
		/// The one-line shorthand is written only when style, variant, weight, size and family are
		/// all set, using the overall important flag. Otherwise each set value gets its own
		/// declaration with its own flag. Underscores become hyphens, so X_Large is written as
		/// x-large.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// short hand of font:italic small-caps bold 12pt Arial, Verdana;
			if (style != 0 && variant != 0 && Weight != null && Size != null && family.Count > 0)
			{
				sb.Append("\tfont:" + this.style.ToString().ToLower()
					+ " " + this.variant.ToString().ToLower().Replace("_", "-") + " "
					+ this.Weight.ToString() + " "
					+ this.Size.ToString().Replace("_", "-").ToLower() + " ");
				foreach (string prop in this.family)
					sb.Append(prop + ", ");

				// Drops the trailing ", " after the last family name.
				sb.Remove(sb.Length - 2, 2);

				if (this.important)
					sb.Append(" !important");

				sb.Append(";\r\n");
			}
			// inline styles of font-style:italic; font-variant:small-caps; font-weight:bold; font-size:12pt; font-family:Arial, Verdana;
			else
			{
				if (this.style != 0)
				{
					sb.Append("\tfont-style:" + this.style.ToString().ToLower());
					if (StyleImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (this.variant != 0)
				{
					sb.Append("\tfont-variant:" + (this.variant.ToString().Replace("_", "-")).ToLower());
					if (variantImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (this.Weight != null)
				{
					sb.Append("\tfont-weight:" + this.Weight.ToString().ToLower());
					if (WeightEnumImportant || WeightUnitImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (this.Size != null)
				{
					sb.Append("\tfont-size:" + this.Size.ToString().Replace("_", "-").ToLower());
					if (SizeEnumImportant || SizeUnitImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (this.family.Count > 0)
				{
					sb.Append("\tfont-family:");
					foreach (string val in this.family)
						sb.Append(val + ",");

					// removes the last ","
					sb.Remove(sb.Length - 1, 1);
					if (FamilyImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Only values set on font override this one, and the family list is taken as the same
		/// ArrayList instance. The size and weight setters clear their counterparts, so the
		/// incoming form replaces the existing one. A weight of 0 and the !important flags are not
		/// carried over.
		/// </summary>
		public void MergeWith(CssFont font)
		{
			if (font.Family.Count > 0)
				this.family = font.family;
			if (font.Style != 0)
				this.Style = font.Style;
			if (font.Variant != 0)
				this.Variant = font.Variant;
			if (font.SizeEnum != 0)
				this.SizeEnum = font.SizeEnum;
			if (!font.SizeUnit.IsEmpty)
				this.SizeUnit = font.SizeUnit;
			if (font.WeightEnum != 0)
				this.WeightEnum = font.WeightEnum;
			if (font.WeightInt > 0)
				this.WeightInt = font.WeightInt;
		}
	}

	// For Margins and padding
	internal class CssMarginPadding : ICssStyleAttribute
	{
		/// <summary>
		/// The four sides, each empty when unset; cssName is the prefix written before every
		/// declaration in ToString.
		/// </summary>
		private Unit bottom;
		private Unit left;
		private Unit right;
		private Unit top;

		private bool bottomImportant;
		private bool topImportant;
		private bool rightImportant;
		private bool leftImportant;
		private bool important;
		private string cssName;

		public CssMarginPadding(string name)
		{
			this.cssName = name;
		}

		public Unit Bottom
		{
			get { return this.bottom; }
			set { this.bottom = value; }
		}

		public Unit Left
		{
			get { return this.left; }
			set { this.left = value; }
		}

		public Unit Right
		{
			get { return this.right; }
			set { this.right = value; }
		}

		public Unit Top
		{
			get { return this.top; }
			set { this.top = value; }
		}

		private bool Important
		{
			get { return this.important; }
			set { this.important = value; }
		}

		private bool TopImportant
		{
			get { return this.topImportant; }
			set { this.topImportant = value; }
		}

		private bool BottomImportant
		{
			get { return this.bottomImportant; }
			set { this.bottomImportant = value; }
		}

		private bool RightImportant
		{
			get { return this.rightImportant; }
			set { this.rightImportant = value; }
		}

		private bool LeftImportant
		{
			get { return this.leftImportant; }
			set { this.leftImportant = value; }
		}

		/// <summary>
		/// For a longhand, prop2 names a side, so top becomes Top. The value goes through
		/// Unit.Parse with no catch here, so text it rejects throws out of this method.
		/// </summary>
		public void SetProperty(CssAttribute attribute, string prop2, string prop3)
		{
			string val = attribute.Value;
			if (prop2.Length > 0)
			{
				prop2 = prop2[0].ToString().ToUpper() + prop2.Remove(0, 1);
				PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[prop2];
				if (prop != null)
				{
					prop.SetValue(this, Unit.Parse(val));
					prop = TypeDescriptor.GetProperties(this)[prop2 + "Important"];
					if (prop != null) prop.SetValue(this, attribute.Value);
				}
			}
			else
			{
				// Shorthand tokens fill top, right, bottom and left in that order, and k counts
				// the non-empty tokens. With two or three values, only the first sides in that
				// order are set and the rest keep their previous values.
				this.important = attribute.Important;
				string[] values = val.Split(' ');
				string[] marginpadding = { "Top", "Right", "Bottom", "Left" };
				int k = 0;
				for (int j = 0; j < values.Length; j++)
				{
					string temp = values[j].Replace(" ", "");
					if (temp.Length > 0)
					{
						PropertyDescriptor prop = TypeDescriptor.GetProperties(this)[marginpadding[k]];
						if (prop != null)
						{
							prop.SetValue(this, Unit.Parse(temp));
						}
						k++;
					}
				}
				// From css1 : If there is only one margin it applies to all sides
				if (k == 1)
					foreach (string prop in marginpadding)
					{
						PropertyDescriptor p1 = TypeDescriptor.GetProperties(this)[prop];
						if (p1 != null) p1.SetValue(this, top);
					}
			}
		}

		/// <summary>
		/// True once any side has been set.
		/// </summary>
		public bool IsDirty()
		{
			return top.IsEmpty && bottom.IsEmpty && left.IsEmpty && right.IsEmpty ? false : true;
		}

		/// <summary>
		/// When all four sides are set, they are written as one shorthand line, collapsed to a
		/// single value if all are equal (four 5px sides give cssName:5px). Otherwise each set side
		/// gets its own cssName-side declaration.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			if (!top.IsEmpty && !right.IsEmpty && !bottom.IsEmpty && !left.IsEmpty)
			{
				if (top == right && right == bottom && bottom == left)
					sb.Append("\t" + cssName + ":" + top.ToString());
				else
					sb.Append("\t" + cssName + ":" + top.ToString()
						+ " " + right.ToString() + " " + bottom.ToString()
						+ " " + left.ToString());
				if (Important)
					sb.Append(" !important");
				sb.Append(";\r\n");
			}
			else
			{
				if (!top.IsEmpty)
				{
					sb.Append("\t" + cssName + "-top:" + top.ToString());
					if (TopImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (!right.IsEmpty)
				{
					sb.Append("\t" + cssName + "-right:" + right.ToString());
					if (RightImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (!bottom.IsEmpty)
				{
					sb.Append("\t" + cssName + "-bottom:" + bottom.ToString());
					if (BottomImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
				if (!left.IsEmpty)
				{
					sb.Append("\t" + cssName + "-left:" + left.ToString());
					if (LeftImportant)
						sb.Append(" !important");
					sb.Append(";\r\n");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Non-empty sides in marginPadding override this one's; the !important flags are not
		/// merged.
		/// </summary>
		public void MergeWith(CssMarginPadding marginPadding)
		{
			if (!marginPadding.Bottom.IsEmpty)
				this.Bottom = marginPadding.Bottom;
			if (!marginPadding.Left.IsEmpty)
				this.Left = marginPadding.Left;
			if (!marginPadding.Right.IsEmpty)
				this.Right = marginPadding.Right;
			if (!marginPadding.Top.IsEmpty)
				this.Top = marginPadding.Top;
		}
	}

	internal class CssSelector
	{
		#region Member Variables

		private List<string> inheritedClassNames;

		private List<string> classNames;

		private Regex internalStyleExp = new Regex("^ig_[a-f0-9]{8}_");

		#endregion //Member Variables

		#region Constructor

		public CssSelector()
		{
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Copies the parent's full list (inherited, then direct) into the inherited list, moving
		/// names already present to the end so each one appears once. A null parent adds nothing.
		/// </summary>
		public void AddInheritedClasses(ReportElement parentElement)
		{
			if (parentElement == null)
				return;

			foreach (string className in parentElement.CssSelector.CompleteClassNames)
			{
				if (this.InheritedClassNames.Contains(className))
					this.InheritedClassNames.Remove(className);

				this.InheritedClassNames.Add(className);
			}
		}

		public void AddClasses(string classes)
		{
			if (!string.IsNullOrEmpty(classes))
			{
				string[] parameters = classes.Split(' ');
				this.AddClasses(parameters);
			}
		}

		/// <summary>
		/// Trims the names and drops null or empty ones. Names starting with ig_ are added before
		/// the rest, so "foo ig_a" ends with ig_a and then foo at the tail of ClassNames.
		/// </summary>
		public void AddClasses(params string[] classNames)
		{
			var exportedClasses = new List<string>();
			var igClasses = new List<string>();
			for (int k = 0; k < classNames.Length; k++)
			{
				var className = classNames[k];
				if (className != null)
				{
					className = className.Trim();
					if (!string.IsNullOrEmpty(className))
					{
						if (className.StartsWith("ig_"))
							igClasses.Add(className);
						else
							exportedClasses.Add(className);
					}
				}
			}

			foreach (var className in igClasses)
				this.AddClass(className);

			foreach (var className in exportedClasses)
				this.AddClass(className);
		}

		/// <summary>
		/// Makes every class of the parent a direct class, taking it out of the inherited list and
		/// moving any repeat to the end.
		/// </summary>
		public void AddClasses(ReportElement parentElement)
		{
			if (parentElement == null)
				return;

			foreach (string className in parentElement.CssSelector.CompleteClassNames)
			{
				if (this.InheritedClassNames.Contains(className))
					this.InheritedClassNames.Remove(className);

				if (this.ClassNames.Contains(className))
					this.ClassNames.Remove(className);

				this.ClassNames.Add(className);
			}
		}

		/// <summary>
		/// A direct class removes the same name from the inherited list, and adding it again moves
		/// it to the end.
		/// </summary>
		private void AddClass(string className)
		{
			if (this.InheritedClassNames.Contains(className))
				this.InheritedClassNames.Remove(className);

			if (this.ClassNames.Contains(className))
				this.ClassNames.Remove(className);

			this.ClassNames.Add(className);
		}

		#endregion //Methods

		#region Properties

		public List<string> InheritedClassNames
		{
			get
			{
				if (this.inheritedClassNames == null)
					this.inheritedClassNames = new List<string>();

				return this.inheritedClassNames;
			}
		}

		public List<string> ClassNames
		{
			get
			{
				if (this.classNames == null)
					this.classNames = new List<string>();

				return this.classNames;
			}
		}

		/// <summary>
		/// Builds a new list on each call, inherited names first, so changing the result does not
		/// change the selector.
		/// </summary>
		public List<string> CompleteClassNames
		{
			get
			{
				List<string> classNames = new List<string>();
				classNames.AddRange(this.InheritedClassNames);
				classNames.AddRange(this.ClassNames);

				return classNames;
			}
		}

		/// <summary>
		/// Inherited [a, b] with direct [c] gives "[inherited] .a, .b [direct] .c"; with both lists
		/// empty, the result is "[inherited] [direct] ".
		/// </summary>
		public string Key
		{
			get
			{
				string key = "[inherited] ";
				for (int i = 0; i < this.InheritedClassNames.Count; i++)
				{
					if (i != this.InheritedClassNames.Count - 1)
						key += "." + this.InheritedClassNames[i] + ", ";
					else
						key += "." + this.InheritedClassNames[i] + " ";
				}

				key += "[direct] ";
				for (int i = 0; i < this.ClassNames.Count; i++)
				{
					if (i != this.ClassNames.Count - 1)
						key += "." + this.ClassNames[i] + ", ";
					else
						key += "." + this.ClassNames[i];
				}

				return key;
			}
		}

		#endregion //Properties
	}
}
