// Stand-in for the word-processing document engine's paragraphs that the Word exporter names: text runs, line breaks and inline pictures, written as .docx paragraphs.
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = DocumentFormat.OpenXml.Drawing.Pictures;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Infragistics.Documents.Word
{
	/// <summary>
	/// The horizontal alignment of a paragraph or table.
	/// </summary>
	public enum ParagraphAlignment
	{
		Left,
		Center,
		Right,
		/// <summary>
		/// Justified on both sides.
		/// </summary>
		Both
	}

	/// <summary>
	/// The layout of a paragraph; lengths are in the document's unit.
	/// </summary>
	public class ParagraphProperties
	{
		public ParagraphAlignment Alignment { get; set; }

		public float LeftIndent { get; set; }

		public float RightIndent { get; set; }

		public float SpacingBefore { get; set; }

		public float SpacingAfter { get; set; }
	}

	/// <summary>
	/// The runs of a paragraph: text, line breaks and pictures, in order.
	/// </summary>
	public class ContentRunCollection
	{
		private readonly List<OpenXmlRunSource> runs = new List<OpenXmlRunSource>();

		internal ContentRunCollection()
		{
		}

		public void AddTextRun(string text, Font font)
		{
			this.runs.Add(new OpenXmlRunSource { Text = text ?? string.Empty, Font = font });
		}

		public void AddNewLine()
		{
			this.runs.Add(new OpenXmlRunSource { NewLine = true });
		}

		public void AddInlinePicture(InlinePicture picture)
		{
			this.runs.Add(new OpenXmlRunSource { Picture = picture });
		}

		internal IEnumerable<OpenXmlRunSource> Runs
		{
			get { return this.runs; }
		}
	}

	/// <summary>
	/// One run of a paragraph before it is written.
	/// </summary>
	internal sealed class OpenXmlRunSource
	{
		public string Text;
		public Font Font;
		public bool NewLine;
		public InlinePicture Picture;

		public W.Run ToOpenXml(DocxWriter writer)
		{
			if (this.NewLine)
			{
				return new W.Run(new W.Break());
			}
			if (this.Picture != null)
			{
				return new W.Run(Drawing(writer, this.Picture));
			}
			W.Run run = new W.Run();
			if (this.Font != null)
			{
				run.Append(Properties(writer, this.Font));
			}
			run.Append(new W.Text(this.Text) { Space = SpaceProcessingModeValues.Preserve });
			return run;
		}

		private static W.RunProperties Properties(DocxWriter writer, Font font)
		{
			W.RunProperties properties = new W.RunProperties();
			if (!string.IsNullOrEmpty(font.Name))
			{
				properties.Append(new W.RunFonts { Ascii = font.Name, HighAnsi = font.NameHighAnsi ?? font.Name });
			}
			if (font.Bold)
			{
				properties.Append(new W.Bold());
			}
			if (font.Italic)
			{
				properties.Append(new W.Italic());
			}
			if (!font.ForeColor.IsEmpty)
			{
				properties.Append(new W.Color { Val = DocxWriter.Hex(font.ForeColor) });
			}
			if (font.Size > 0)
			{
				// Font sizes are in half-points.
				int halfPoints = (int)System.Math.Round(writer.Twips(font.Size) / 10.0);
				properties.Append(new W.FontSize { Val = System.Math.Max(1, halfPoints).ToString() });
			}
			if (font.Underline == Underline.Single)
			{
				properties.Append(new W.Underline { Val = W.UnderlineValues.Single });
			}
			return properties;
		}

		private static W.Drawing Drawing(DocxWriter writer, InlinePicture picture)
		{
			ImagePart part = writer.Main.AddImagePart(ImagePartType.Png);
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream(picture.Png))
			{
				part.FeedData(stream);
			}
			string relationship = writer.Main.GetIdOfPart(part);
			uint id = writer.NextPictureId();
			// 9525 EMUs per pixel at 96 pixels per inch.
			long cx = picture.WidthPixels * 9525L;
			long cy = picture.HeightPixels * 9525L;
			return new W.Drawing(
				new DW.Inline(
					new DW.Extent { Cx = cx, Cy = cy },
					new DW.EffectExtent { LeftEdge = 0L, TopEdge = 0L, RightEdge = 0L, BottomEdge = 0L },
					new DW.DocProperties { Id = id, Name = "Picture " + id },
					new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
					new A.Graphic(
						new A.GraphicData(
							new PIC.Picture(
								new PIC.NonVisualPictureProperties(
									new PIC.NonVisualDrawingProperties { Id = 0U, Name = "picture" + id + ".png" },
									new PIC.NonVisualPictureDrawingProperties()),
								new PIC.BlipFill(
									new A.Blip { Embed = relationship },
									new A.Stretch(new A.FillRectangle())),
								new PIC.ShapeProperties(
									new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }),
									new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle })))
						{ Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
				{ DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U });
		}
	}

	/// <summary>
	/// A paragraph of a document or table cell.
	/// </summary>
	public class Paragraph : ContentBlock
	{
		public Paragraph(Document document)
		{
			this.Properties = new ParagraphProperties();
			this.ContentRuns = new ContentRunCollection();
		}

		public ParagraphProperties Properties { get; private set; }

		public ContentRunCollection ContentRuns { get; private set; }

		internal override OpenXmlElement ToOpenXml(DocxWriter writer)
		{
			W.ParagraphProperties properties = new W.ParagraphProperties();
			if (this.Properties.SpacingBefore != 0 || this.Properties.SpacingAfter != 0)
			{
				properties.Append(new W.SpacingBetweenLines
				{
					Before = writer.Twips(this.Properties.SpacingBefore).ToString(),
					After = writer.Twips(this.Properties.SpacingAfter).ToString()
				});
			}
			if (this.Properties.LeftIndent != 0 || this.Properties.RightIndent != 0)
			{
				properties.Append(new W.Indentation
				{
					Left = writer.Twips(this.Properties.LeftIndent).ToString(),
					Right = writer.Twips(this.Properties.RightIndent).ToString()
				});
			}
			properties.Append(new W.Justification { Val = Justification(this.Properties.Alignment) });

			W.Paragraph paragraph = new W.Paragraph(properties);
			foreach (OpenXmlRunSource run in this.ContentRuns.Runs)
			{
				paragraph.Append(run.ToOpenXml(writer));
			}
			return paragraph;
		}

		internal static W.JustificationValues Justification(ParagraphAlignment alignment)
		{
			switch (alignment)
			{
				case ParagraphAlignment.Center:
					return W.JustificationValues.Center;
				case ParagraphAlignment.Right:
					return W.JustificationValues.Right;
				case ParagraphAlignment.Both:
					return W.JustificationValues.Both;
				default:
					return W.JustificationValues.Left;
			}
		}
	}
}
