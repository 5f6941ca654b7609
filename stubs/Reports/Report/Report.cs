// Stand-in for the report engine's report document that the document exporter names: sections of grids, page setup, and publishing as PDF (through PDFsharp).
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Documents.Reports.Pdf;
using Infragistics.Documents.Reports.Report.Section;

namespace Infragistics.Documents.Reports.Report
{
	/// <summary>
	/// The formats a report can be published in.
	/// </summary>
	public enum FileFormat
	{
		PDF,
		XPS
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
	/// A page size in points.
	/// </summary>
	public class PageSize
	{
		public PageSize(float width, float height)
		{
			this.Width = width;
			this.Height = height;
		}

		public float Width { get; set; }

		public float Height { get; set; }
	}

	/// <summary>
	/// Standard page sizes.
	/// </summary>
	public static class PageSizes
	{
		/// <summary>
		/// US Letter, 8.5 by 11 inches.
		/// </summary>
		public static PageSize Letter
		{
			get { return new PageSize(612f, 792f); }
		}
	}

	/// <summary>
	/// The margins of a page in points.
	/// </summary>
	public class PageMargins
	{
		public PageMargins(float left, float top, float right, float bottom)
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

		/// <summary>
		/// Half an inch on every side.
		/// </summary>
		public static PageMargins Narrow
		{
			get { return new PageMargins(36f, 36f, 36f, 36f); }
		}
	}

	/// <summary>
	/// A report: a list of sections, each starting on a new page, that is published to a stream.
	/// </summary>
	public class Report
	{
		private readonly List<SectionElement> sections = new List<SectionElement>();

		public ISection AddSection()
		{
			SectionElement section = new SectionElement(this);
			this.sections.Add(section);
			return section;
		}

		internal IList<SectionElement> Sections
		{
			get { return this.sections; }
		}

		/// <summary>
		/// Writes the report to the stream. PDF is written through PDFsharp; XPS has no writer here
		/// and throws NotSupportedException.
		/// </summary>
		public void Publish(Stream stream, FileFormat format)
		{
			if (format == FileFormat.XPS)
			{
				throw new NotSupportedException("XPS output is not available: no XPS writer is installed. Publish the report as PDF.");
			}
			new PdfReportWriter(this).Write(stream);
		}
	}
}
