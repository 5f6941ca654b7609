// Part of the report engine stand-in: serves PDFsharp the TrueType fonts installed on the machine (no download).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Fonts;

namespace Infragistics.Documents.Reports.Pdf
{
	/// <summary>
	/// Finds fonts for PDFsharp among the .ttf files of the machine's font folders, by family name
	/// and bold/italic style. A family that is not installed falls back to an installed one of the
	/// same kind (sans-serif, serif or monospace).
	/// </summary>
	internal sealed class MachineFontResolver : IFontResolver
	{
		private static readonly object sync = new object();
		private static readonly MachineFontResolver instance = new MachineFontResolver();

		private readonly Dictionary<string, List<Face>> families = new Dictionary<string, List<Face>>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		private readonly HashSet<string> files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		private static readonly string[] SansFallbacks = { "DejaVu Sans", "Liberation Sans", "Arial", "Helvetica", "Verdana", "FreeSans", "Noto Sans" };
		private static readonly string[] SerifFallbacks = { "DejaVu Serif", "Liberation Serif", "Times New Roman", "FreeSerif", "Noto Serif" };
		private static readonly string[] MonoFallbacks = { "DejaVu Sans Mono", "Liberation Mono", "Courier New", "FreeMono", "Noto Sans Mono" };

		private class Face
		{
			public string Path;
			public bool Bold;
			public bool Italic;
		}

		private MachineFontResolver()
		{
			List<string> folders = new List<string>();
			string windows = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
			if (!string.IsNullOrEmpty(windows))
			{
				folders.Add(windows);
			}
			folders.Add("/usr/share/fonts");
			folders.Add("/usr/local/share/fonts");
			string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			if (!string.IsNullOrEmpty(home))
			{
				folders.Add(Path.Combine(home, ".fonts"));
				folders.Add(Path.Combine(home, ".local/share/fonts"));
			}
			foreach (string folder in folders)
			{
				if (!Directory.Exists(folder))
				{
					continue;
				}
				foreach (string file in Directory.GetFiles(folder, "*.ttf", SearchOption.AllDirectories))
				{
					this.AddFile(file);
				}
			}
		}

		/// <summary>
		/// Installs the resolver for PDFsharp unless one is set already.
		/// </summary>
		public static MachineFontResolver Install()
		{
			lock (sync)
			{
				if (GlobalFontSettings.FontResolver == null)
				{
					GlobalFontSettings.FontResolver = instance;
				}
				return instance;
			}
		}

		/// <summary>
		/// Adds a font file (such as one from a style sheet's font folder) under its family name.
		/// </summary>
		public void AddFile(string path)
		{
			lock (sync)
			{
				if (!this.files.Add(path))
				{
					return;
				}
				string family;
				bool bold, italic;
				try
				{
					if (!ReadNames(File.ReadAllBytes(path), out family, out bold, out italic))
					{
						return;
					}
				}
				catch (IOException)
				{
					return;
				}
				catch (UnauthorizedAccessException)
				{
					return;
				}
				List<Face> faces;
				if (!this.families.TryGetValue(family, out faces))
				{
					faces = new List<Face>();
					this.families.Add(family, faces);
				}
				faces.Add(new Face { Path = path, Bold = bold, Italic = italic });
			}
		}

		/// <summary>
		/// The installed family used for the requested one.
		/// </summary>
		public string ResolveFamily(string familyName)
		{
			lock (sync)
			{
				string name = (familyName ?? string.Empty).Trim().Trim('\'', '"').Trim();
				if (this.families.ContainsKey(name))
				{
					return name;
				}
				string lower = name.ToLowerInvariant();
				string[] fallbacks = SansFallbacks;
				if (lower.Contains("mono") || lower.Contains("courier") || lower.Contains("consol"))
				{
					fallbacks = MonoFallbacks;
				}
				else if ((lower.Contains("serif") && !lower.Contains("sans")) || lower.Contains("times") || lower.Contains("georgia") || lower.Contains("garamond"))
				{
					fallbacks = SerifFallbacks;
				}
				foreach (string fallback in fallbacks)
				{
					if (this.families.ContainsKey(fallback))
					{
						return fallback;
					}
				}
				foreach (string other in this.families.Keys)
				{
					return other;
				}
				throw new InvalidOperationException("No TrueType font is installed; install one (for example the fonts-dejavu-core package).");
			}
		}

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			lock (sync)
			{
				List<Face> faces = this.families[this.ResolveFamily(familyName)];
				Face best = null;
				int bestScore = -1;
				foreach (Face face in faces)
				{
					int score = (face.Bold == isBold ? 2 : 0) + (face.Italic == isItalic ? 1 : 0);
					// Prefer a plain face to simulate from.
					if (score > bestScore || (score == bestScore && !face.Bold && !face.Italic))
					{
						best = face;
						bestScore = score;
					}
				}
				return new FontResolverInfo(best.Path, isBold && !best.Bold, isItalic && !best.Italic);
			}
		}

		public byte[] GetFont(string faceName)
		{
			lock (sync)
			{
				byte[] bytes;
				if (!this.data.TryGetValue(faceName, out bytes))
				{
					bytes = File.ReadAllBytes(faceName);
					this.data.Add(faceName, bytes);
				}
				return bytes;
			}
		}

		/// <summary>
		/// Reads the family name (name table, id 1) and the bold/italic bits (head table, macStyle)
		/// of a TrueType file.
		/// </summary>
		private static bool ReadNames(byte[] font, out string family, out bool bold, out bool italic)
		{
			family = null;
			bold = italic = false;
			if (font.Length < 12)
			{
				return false;
			}
			int tables = U16(font, 4);
			int nameOffset = -1;
			for (int i = 0; i < tables; i++)
			{
				int record = 12 + i * 16;
				if (record + 16 > font.Length)
				{
					return false;
				}
				string tag = Encoding.ASCII.GetString(font, record, 4);
				int offset = (int)U32(font, record + 8);
				if (tag == "head" && offset + 46 <= font.Length)
				{
					int macStyle = U16(font, offset + 44);
					bold = (macStyle & 1) != 0;
					italic = (macStyle & 2) != 0;
				}
				else if (tag == "name")
				{
					nameOffset = offset;
				}
			}
			if (nameOffset < 0 || nameOffset + 6 > font.Length)
			{
				return false;
			}
			int count = U16(font, nameOffset + 2);
			int strings = nameOffset + U16(font, nameOffset + 4);
			string mac = null;
			for (int i = 0; i < count; i++)
			{
				int record = nameOffset + 6 + i * 12;
				if (record + 12 > font.Length)
				{
					break;
				}
				int platform = U16(font, record);
				int language = U16(font, record + 4);
				int nameId = U16(font, record + 6);
				int length = U16(font, record + 8);
				int start = strings + U16(font, record + 10);
				if (nameId != 1 || start + length > font.Length)
				{
					continue;
				}
				if (platform == 3)
				{
					string name = Encoding.BigEndianUnicode.GetString(font, start, length);
					if (family == null || language == 0x409)
					{
						family = name;
					}
				}
				else if (platform == 1 && mac == null)
				{
					mac = Encoding.ASCII.GetString(font, start, length);
				}
			}
			if (family == null)
			{
				family = mac;
			}
			return !string.IsNullOrEmpty(family);
		}

		private static int U16(byte[] b, int i)
		{
			return (b[i] << 8) | b[i + 1];
		}

		private static uint U32(byte[] b, int i)
		{
			return ((uint)b[i] << 24) | ((uint)b[i + 1] << 16) | ((uint)b[i + 2] << 8) | b[i + 3];
		}
	}
}
