/*
 * Accumulates CSS declarations as text, one per line, for output through ToString. The typed
 * AddStyle overloads turn colours, enums, units and other objects into CSS text and skip empty or
 * unset values. Each of them ends in the name/value overload, which writes a tab-indented 'name:
 * value;' line. AddBorder chooses between one shorthand declaration and separate style, colour and
 * width entries.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Reports
{
    internal class StyleBuilder
    {
        #region Instance Fields

        private StringBuilder styles = new StringBuilder();

        #endregion Instance Fields
        #region Instance Methods

            #region Public

        /// <summary>
        /// Raw style text is appended as given, adding a semicolon only when the trimmed text lacks
        /// one; for example, 'color: red' is written as 'color: red;' followed by a newline.
        /// </summary>
        public void AddStyle(string style)
        {
            if (!string.IsNullOrEmpty(style))
            {
                this.styles.Append(style);
                if (!style.TrimEnd().EndsWith(";"))
                    this.styles.Append(";");
                this.styles.Append(Environment.NewLine);
            }
        }

        public void AddStyle(string name, string value)
        {
            this.styles.Append("\t" + name + ": " + value + ";" + Environment.NewLine);
        }

        public void AddStyle(string name, System.Drawing.Color value)
        {
            if (!value.IsEmpty)
                this.AddStyle(name, this.GetColorValue(value));
        }

        /// <summary>
        /// Enum names become CSS keywords by replacing underscores with hyphens and lowering the
        /// case, so Line_Through gives 'line-through'. A NotSet name, or an undefined value for
        /// which Enum.GetName returns null, writes nothing.
        /// </summary>
        public void AddStyle(string name, Enum value)
        {
			string valueString = this.GetEnumValue(value);

			if (value != null && !string.IsNullOrEmpty(valueString) && "NotSet" != valueString)
			{
				string newValue = valueString.Replace("_", "-").ToLower();
				this.AddStyle(name, newValue);
			}
        }

        public void AddStyle(string name, System.Web.UI.WebControls.Unit value)
        {
            if (!value.IsEmpty)
                this.AddStyle(name, value.ToString());
        }

        /// <summary>
        /// A null object still writes the property, with an empty value: 'name: ;'.
        /// </summary>
        public void AddStyle(string name, object value)
        {
            if (value != null)
                this.AddStyle(name, value.ToString());
            else
                this.AddStyle(name, string.Empty);
        }

        /// <summary>
        /// When the style, width and colour are all set, one shorthand is written: the enum name,
        /// then Unit.ToString(), then the ColorTranslator.ToHtml text. Otherwise each part that is
        /// set gets its own -style, -color or -width entry. A style whose numeric value is 0 counts
        /// as unset.
        /// </summary>
        public void AddBorder(string borderName, BorderStyle borderStyle, System.Web.UI.WebControls.Unit width, System.Drawing.Color color)
        {
            string borderStyleName = this.GetEnumValue(borderStyle);
            string colorName = this.GetColorValue(color);

            if ((int)borderStyle != 0 && !width.IsEmpty && !color.IsEmpty)
            {
                this.AddStyle(borderName, borderStyleName + " " + width.ToString() + " " + colorName);
                return;
            }

            if ((int)borderStyle != 0)
            {
                this.AddStyle(borderName + "-style", borderStyleName);
            }

            if(!color.IsEmpty)
                this.AddStyle(borderName + "-color", colorName);

            // The width goes through the Unit overload, which writes Unit.ToString().
            if(!width.IsEmpty)
                this.AddStyle(borderName + "-width", width);
        }

        #endregion Public

            #region Private

        private string GetEnumValue(Enum value)
        {
            return Enum.GetName(value.GetType(), value);
        }

        private string GetColorValue(System.Drawing.Color value)
        {
            return System.Drawing.ColorTranslator.ToHtml(value);
        }

        #endregion Private

        #endregion Instance Methods

        #region Instance Properties

        public bool HasStyles
        {
            get
            {
                return this.styles.Length > 0;
            }
        }

        #endregion Instance Properties

        #region Overrides

        public override string ToString()
        {
            return this.styles.ToString();
        }

        #endregion Overrides
    }
}
