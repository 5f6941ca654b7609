// Stand-in for the report engine's text element that the report builder names: runs of styled text, links and inline images.
using System.Collections.Generic;
using Infragistics.Documents.Reports.Graphics;

namespace Infragistics.Documents.Reports.Report.Text
{
	/// <summary>
	/// The font and brush that text is written with.
	/// </summary>
	public class Style
	{
		public Font Font { get; set; }

		public Brush Brush { get; set; }
	}

	/// <summary>
	/// A link from text to a web address.
	/// </summary>
	public class Hyperlink
	{
		public Hyperlink(string url)
		{
			this.Url = url;
		}

		public string Url { get; private set; }
	}

	/// <summary>
	/// A block of text made of runs, wrapped to its width.
	/// </summary>
	public interface IText
	{
		/// <summary>
		/// The style of the text; runs added with it follow later changes to it.
		/// </summary>
		Style Style { get; set; }

		Width Width { get; set; }

		Height Height { get; set; }

		Borders Borders { get; set; }

		TextAlignment Alignment { get; set; }

		void AddContent(string text);

		void AddContent(string text, Style style);

		void AddContent(string text, Style style, Hyperlink hyperlink);

		void AddContent(Image image);
	}

	/// <summary>
	/// One run of a text: a string with its style and link, or an image.
	/// </summary>
	internal class TextRun
	{
		public string Text;
		public Style Style;
		public Hyperlink Hyperlink;
		public Image Image;
	}

	internal class TextElement : IText
	{
		public TextElement()
		{
			this.Style = new Style();
			this.Borders = new Borders();
			this.Runs = new List<TextRun>();
		}

		public Style Style { get; set; }

		public Width Width { get; set; }

		public Height Height { get; set; }

		public Borders Borders { get; set; }

		public TextAlignment Alignment { get; set; }

		public List<TextRun> Runs { get; private set; }

		/// <summary>
		/// Adds text in the text's own style.
		/// </summary>
		public void AddContent(string text)
		{
			this.AddContent(text, null, null);
		}

		public void AddContent(string text, Style style)
		{
			this.AddContent(text, style, null);
		}

		public void AddContent(string text, Style style, Hyperlink hyperlink)
		{
			this.Runs.Add(new TextRun { Text = text ?? string.Empty, Style = style, Hyperlink = hyperlink });
		}

		public void AddContent(Image image)
		{
			this.Runs.Add(new TextRun { Image = image });
		}
	}
}
