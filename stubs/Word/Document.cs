// Stand-in for the word-processing document engine that the Word exporter names: a document of paragraphs and tables, saved as a real .docx through DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Infragistics.Documents.Word
{
	/// <summary>
	/// The unit in which the lengths and font sizes of a document are given.
	/// </summary>
	public enum UnitOfMeasurement
	{
		Point,
		Cm,
		Inch,
		Twip
	}

	/// <summary>
	/// The orientation of a page.
	/// </summary>
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}

	/// <summary>
	/// Four lengths, left, top, right and bottom, in the document's unit.
	/// </summary>
	public class Padding
	{
		public Padding(float left, float top, float right, float bottom)
		{
			this.Left = left;
			this.Top = top;
			this.Right = right;
			this.Bottom = bottom;
		}

		public float Left { get; set; }

		public float Top { get; set; }

		public float Right { get; set; }

		public float Bottom { get; set; }
	}

	/// <summary>
	/// A paragraph or a table: the blocks a document or a table cell is made of.
	/// </summary>
	public abstract class ContentBlock
	{
		internal abstract OpenXmlElement ToOpenXml(DocxWriter writer);
	}

	/// <summary>
	/// The blocks of a document or table cell, in order.
	/// </summary>
	public class ContentBlockCollection : IEnumerable<ContentBlock>
	{
		private readonly Document document;
		private readonly List<ContentBlock> blocks = new List<ContentBlock>();

		internal ContentBlockCollection(Document document)
		{
			this.document = document;
		}

		public int Count
		{
			get { return this.blocks.Count; }
		}

		public void Add(ContentBlock block)
		{
			this.blocks.Add(block);
		}

		/// <summary>
		/// Adds a new empty paragraph and returns it.
		/// </summary>
		public Paragraph AddParagraph()
		{
			Paragraph paragraph = new Paragraph(this.document);
			this.blocks.Add(paragraph);
			return paragraph;
		}

		public IEnumerator<ContentBlock> GetEnumerator()
		{
			return this.blocks.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// The blocks as document elements; a table cell must end with a paragraph.
		/// </summary>
		internal void AppendTo(OpenXmlElement parent, DocxWriter writer, bool endWithParagraph)
		{
			ContentBlock last = null;
			foreach (ContentBlock block in this.blocks)
			{
				parent.Append(block.ToOpenXml(writer));
				last = block;
			}
			if (endWithParagraph && !(last is Paragraph))
			{
				parent.Append(new W.Paragraph());
			}
		}
	}

	/// <summary>
	/// The font of a text run. Size is in the document's unit; an unset name or size keeps the
	/// document default.
	/// </summary>
	public class Font
	{
		internal Font()
		{
		}

		public string Name { get; set; }

		/// <summary>
		/// The font used for characters outside the basic Latin range.
		/// </summary>
		public string NameHighAnsi { get; set; }

		public Color ForeColor { get; set; }

		public bool Bold { get; set; }

		public bool Italic { get; set; }

		public Underline Underline { get; set; }

		public float Size { get; set; }
	}

	/// <summary>
	/// The underline of a text run.
	/// </summary>
	public enum Underline
	{
		None,
		Single
	}

	/// <summary>
	/// A picture placed in the text of a paragraph.
	/// </summary>
	public class InlinePicture
	{
		internal InlinePicture(System.Drawing.Image image)
		{
			this.WidthPixels = image.Width;
			this.HeightPixels = image.Height;
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				this.Png = stream.ToArray();
			}
		}

		internal byte[] Png { get; private set; }

		internal int WidthPixels { get; private set; }

		internal int HeightPixels { get; private set; }
	}

	/// <summary>
	/// The page setup of a section.
	/// </summary>
	public class SectionProperties
	{
		/// <summary>
		/// Page width and height in the document's unit; unset means Letter.
		/// </summary>
		public SizeF PageSize { get; set; }

		public PageOrientation PageOrientation { get; set; }

		/// <summary>
		/// Page margins in the document's unit; unset means one inch.
		/// </summary>
		public Padding PageMargins { get; set; }
	}

	/// <summary>
	/// A section of a document: a run of pages with one page setup.
	/// </summary>
	public class DocumentSection
	{
		internal DocumentSection()
		{
			this.Properties = new SectionProperties();
		}

		public SectionProperties Properties { get; private set; }

		internal W.SectionProperties ToOpenXml(DocxWriter writer)
		{
			int width = 12240, height = 15840;
			if (!this.Properties.PageSize.IsEmpty)
			{
				width = writer.Twips(this.Properties.PageSize.Width);
				height = writer.Twips(this.Properties.PageSize.Height);
			}
			bool landscape = this.Properties.PageOrientation == PageOrientation.Landscape;
			if (landscape && width < height)
			{
				int swap = width;
				width = height;
				height = swap;
			}
			W.PageSize size = new W.PageSize { Width = (UInt32Value)(uint)width, Height = (UInt32Value)(uint)height };
			if (landscape)
			{
				size.Orient = W.PageOrientationValues.Landscape;
			}
			Padding margins = this.Properties.PageMargins;
			int left = 1440, top = 1440, right = 1440, bottom = 1440;
			if (margins != null)
			{
				left = writer.Twips(margins.Left);
				top = writer.Twips(margins.Top);
				right = writer.Twips(margins.Right);
				bottom = writer.Twips(margins.Bottom);
			}
			return new W.SectionProperties(
				size,
				new W.PageMargin { Left = (UInt32Value)(uint)left, Top = top, Right = (UInt32Value)(uint)right, Bottom = bottom });
		}

		internal int ContentWidthTwips(DocxWriter writer)
		{
			W.SectionProperties properties = this.ToOpenXml(writer);
			W.PageSize size = properties.GetFirstChild<W.PageSize>();
			W.PageMargin margin = properties.GetFirstChild<W.PageMargin>();
			return Math.Max(720, (int)size.Width.Value - (int)margin.Left.Value - (int)margin.Right.Value);
		}
	}

	/// <summary>
	/// A word-processing document: blocks of content in one final section, saved as .docx.
	/// </summary>
	public class Document
	{
		public Document()
		{
			this.Unit = UnitOfMeasurement.Point;
			this.ContentBlocks = new ContentBlockCollection(this);
			this.FinalSection = new DocumentSection();
		}

		/// <summary>
		/// The unit of the document's lengths and font sizes; points unless set.
		/// </summary>
		public UnitOfMeasurement Unit { get; set; }

		public ContentBlockCollection ContentBlocks { get; private set; }

		/// <summary>
		/// The last (here the only) section, whose page setup applies to the document.
		/// </summary>
		public DocumentSection FinalSection { get; private set; }

		public Font CreateFont()
		{
			return new Font();
		}

		public InlinePicture CreateInlinePicture(System.Drawing.Image image)
		{
			return new InlinePicture(image);
		}

		/// <summary>
		/// Writes the document to the stream as a .docx package; the stream stays open.
		/// </summary>
		public void Save(Stream stream)
		{
			using (WordprocessingDocument package = WordprocessingDocument.Create(stream, WordprocessingDocumentType.Document))
			{
				MainDocumentPart main = package.AddMainDocumentPart();
				DocxWriter writer = new DocxWriter(this, main);
				W.Body body = new W.Body();
				this.ContentBlocks.AppendTo(body, writer, true);
				body.Append(this.FinalSection.ToOpenXml(writer));
				main.Document = new W.Document(body);
				main.Document.Save();
			}
		}
	}

	/// <summary>
	/// What the blocks need while they are written: unit conversion, the page's text width and the
	/// package part that pictures are stored in.
	/// </summary>
	internal sealed class DocxWriter
	{
		private readonly Document document;
		private uint pictureId;

		public DocxWriter(Document document, MainDocumentPart main)
		{
			this.document = document;
			this.Main = main;
			this.ContentWidth = document.FinalSection.ContentWidthTwips(this);
		}

		public MainDocumentPart Main { get; private set; }

		/// <summary>
		/// The width between the page margins, in twips.
		/// </summary>
		public int ContentWidth { get; private set; }

		public uint NextPictureId()
		{
			return ++this.pictureId;
		}

		/// <summary>
		/// A length in the document's unit as twips (1/1440 inch).
		/// </summary>
		public int Twips(float value)
		{
			double twips;
			switch (this.document.Unit)
			{
				case UnitOfMeasurement.Cm:
					twips = value * 1440.0 / 2.54;
					break;
				case UnitOfMeasurement.Inch:
					twips = value * 1440.0;
					break;
				case UnitOfMeasurement.Twip:
					twips = value;
					break;
				default:
					twips = value * 20.0;
					break;
			}
			return (int)Math.Round(twips);
		}

		/// <summary>
		/// A colour as the six hex digits a document uses, or "auto" for an empty colour.
		/// </summary>
		public static string Hex(Color color)
		{
			if (color.IsEmpty)
			{
				return "auto";
			}
			return string.Format("{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
		}

		/// <summary>
		/// A preferred width: a share given as a fraction (0.25) or a percentage (25) of the
		/// available width, or a fixed length.
		/// </summary>
		public static string Percent50ths(float share)
		{
			float percent = share <= 1f ? share * 100f : share;
			return ((int)Math.Round(percent * 50f)).ToString();
		}
	}
}
