/*
 * Reads and writes a style library file as XML: a root Library element with a Name attribute,
 * holding a StyleSets element with one StyleSet element per entry. WslObject keeps the library
 * name and the list of WslStyleSet entries. WslStyleSet carries the seven text fields of one entry
 * and can fill itself from a StyleSet node. Save rebuilds the whole document from the current
 * list, and Load clears the list and refills it from a file.
 */
using System;
using System.Xml;
using System.Collections;
using System.IO;


namespace Infragistics.Web.UI.DesignerFx
{
	public class WslObject
	{
		/// <summary>
		/// Holds WslStyleSet items; it is created on the first read of StyleSets, so it can still
		/// be null if a caller assigns null through the setter.
		/// </summary>
		ArrayList styleSets;
		string libraryName = String.Empty;
		public WslObject()
		{
		}

		/// <summary>
		/// The bool from Load is discarded, so a missing file leaves an empty object with an empty
		/// library name.
		/// </summary>
		public WslObject( string wslFile )
		{
			this.Load(wslFile);
		}
		#region Properties
		public ArrayList StyleSets
		{
			get{
				if ( styleSets == null )
				{
					styleSets = new ArrayList();
				}
				return styleSets;
			}
			set{ styleSets = value;}
		}

		public string LibraryName
		{
			get{ return libraryName; }
			set{ libraryName = value; }
		}

		#endregion 

		#region Actions

		// returns WSL file name
		public string Save(string directory)
		{
			// Builds the whole document in memory before touching the disk. Only the Library,
			// StyleSets and StyleSet elements and their seven fields are written.
			XmlDocument doc = new XmlDocument();

			XmlNode wslNode = doc.CreateNode(XmlNodeType.Element,"Library","");
			XmlAttribute nameAttr = doc.CreateAttribute("Name");
			nameAttr.Value = this.libraryName;
			wslNode.Attributes.Append(nameAttr);
			doc.AppendChild( wslNode );

			XmlNode styleSetsNode = doc.CreateNode( XmlNodeType.Element, "StyleSets", "" );
			wslNode.AppendChild( styleSetsNode );

			// Each set becomes one StyleSet element whose children follow a fixed order; Load
			// matches them by name, so that order is not required when reading.
			foreach ( WslStyleSet ss in this.StyleSets )
			{
				XmlNode styleSetNode = doc.CreateNode( XmlNodeType.Element, "StyleSet", "" );

				this.AddChildNode( doc, styleSetNode, "Name", ss.Name );
				this.AddChildNode( doc, styleSetNode, "DisplayName", ss.DisplayName );
				this.AddChildNode( doc, styleSetNode, "Description", ss.Description );
				this.AddChildNode( doc, styleSetNode, "Version", ss.Version );
				this.AddChildNode( doc, styleSetNode, "Author", ss.Author );
				this.AddChildNode( doc, styleSetNode, "Copyright", ss.Copyright );
				this.AddChildNode( doc, styleSetNode, "Company", ss.Company );

				styleSetsNode.AppendChild( styleSetNode );
			}

			// For example, directory C:\out and library name Blue give C:\out\Blue.wsl. An empty
			// library name gives a file named only .wsl.
			string fileName = directory + @"\" + this.libraryName + ".wsl";
			// Any existing file of that name is removed first, so the save fully replaces it.
			if ( File.Exists( fileName ) )
			{
				File.Delete( fileName );
			}

			doc.Save( fileName );
			return fileName;
		}

		public bool Load( string wslFile )
		{
			// test if file already exists
			if ( File.Exists( wslFile ) )
			{
				// open the file
				using ( FileStream fs = new FileStream( wslFile, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					XmlDocument doc = new XmlDocument();
					// With no resolver, DTDs and external entities referenced by the file are not
					// fetched.
					doc.XmlResolver = null;
					doc.Load( fs );

					XmlNode wslNode = doc.DocumentElement;

					// retrieve library name
					if ( doc.DocumentElement.Attributes[ "Name" ] != null )
					{
						this.libraryName = doc.DocumentElement.Attributes[ "Name" ].Value;
					}

					// The list is cleared only after doc.Load has parsed the file, so a malformed
					// file throws and leaves the current sets untouched.
					this.StyleSets.Clear();

					// iterate through child nodes of wslNode
					// we're looking for StyleSets node
					XmlNodeList childList = wslNode.ChildNodes;

					// Only direct children named StyleSets are read; if there are several, the
					// sets of all of them are added in document order.
					foreach ( XmlNode childNode in childList )
					{
						if ( childNode.Name == "StyleSets" )
						{
							// loop through all the style set nodes
							XmlNodeList styleSetNodeList = childNode.ChildNodes;
							foreach ( XmlNode styleSetNode in styleSetNodeList )
							{
								// Skips comments, whitespace and elements with any other name.
								if ( styleSetNode.NodeType == XmlNodeType.Element && styleSetNode.Name == "StyleSet" )
								{
									// add child nodes
									this.StyleSets.Add( new WslStyleSet( styleSetNode ) );
								}
							}
						}
					} 
					
					fs.Close();
				}
				return true;
			}

            // File does not exist
            return false;
		}

		private void AddChildNode( XmlDocument doc, XmlNode node, string name, string val )
		{
			XmlNode child = doc.CreateNode( XmlNodeType.Element, name, "" );
			child.InnerText = val;
			node.AppendChild( child );
		}

		#endregion
	}

	public class WslStyleSet
	{
		private string name = String.Empty;
		private string displayName = String.Empty;
		private string description = String.Empty;
		private string version = String.Empty;
		private string author = String.Empty;
		private string copyright = String.Empty;
		private string company = String.Empty;

		public WslStyleSet( string name )
		{
			this.name = name;
		}

		/// <summary>
		/// Unknown child elements are ignored, and missing ones keep String.Empty. If a name
		/// repeats, the last one wins.
		/// </summary>
		public WslStyleSet( XmlNode styleSetNode )
		{
			foreach ( XmlNode childNode in styleSetNode.ChildNodes )
			{
				if ( childNode.Name == "Name" )
				{
					this.name = childNode.InnerText;
				}
				else if ( childNode.Name == "DisplayName" )
				{
					this.displayName = childNode.InnerText;
				}
				else if ( childNode.Name == "Description" )
				{
					this.description = childNode.InnerText;
				}
				else if ( childNode.Name == "Version" )
				{
					this.version = childNode.InnerText;
				}
				else if ( childNode.Name == "Author" )
				{
					this.author = childNode.InnerText;
				}
				else if ( childNode.Name == "Copyright" )
				{
					this.copyright = childNode.InnerText;
				}
				else if ( childNode.Name == "Company" )
				{
					this.company = childNode.InnerText;
				}
			}
		}

		#region Properties

		public string Name
		{
			get{ return this.name; }
			set{ this.name = value; }
		}

		public string DisplayName
		{
			get{ return this.displayName; }
			set{ this.displayName = value; }
		}

		public string Description
		{
			get{ return this.description; }
			set{ this.description = value; }
		}

		public string Version
		{
			get{ return this.version; }
			set{ this.version = value; }
		}

		public string Author
		{
			get{ return this.author; }
			set{ this.author = value; }
		}

		public string Copyright
		{
			get{ return this.copyright; }
			set{ this.copyright = value; }
		}

		public string Company
		{
			get{ return this.company; }
			set{ this.company = value; }
		}

		#endregion

		public override string ToString()
		{
			// For example, Name Blue and DisplayName Blue Theme give "Blue [Blue Theme]"; an empty
			// or null DisplayName gives just "Blue".
			return this.Name + ( this.DisplayName != null && this.DisplayName.Length > 0 ? " [" + this.DisplayName + "]" : string.Empty );
		}

	}
}
