/*
 * Holds the descriptive data of one CSS property, read from the attributes of an XML node. The
 * constructor reads every value once, and the properties return them unchanged.
 */
using System;
using System.Xml;

namespace Infragistics.Documents.Reports
{
	/// <summary>
	/// Summary description for CSSAttributesInfo.
	/// </summary>
	internal class CssAttributeInfo
	{
		private Infragistics.Documents.Reports.CssPropertyType type;
		private string description;
		private string syntax;
		private string format;
		private string name;
		private string enumVal;

		private XmlNode node;

		public CssAttributeInfo( System.Xml.XmlNode node )
		{
			this.node = node;
			InitVals();
		}

		private void InitVals()
		{
			// The "type" attribute must be present and name a CssPropertyType member, matched
			// ignoring case after hyphens become underscores, so "x-y" is looked up as "x_y". A
			// missing attribute throws on Replace, and an unknown name throws from Enum.Parse.
			this.type = (Infragistics.Documents.Reports.CssPropertyType)Enum.Parse(typeof(Infragistics.Documents.Reports.CssPropertyType), GetAttributeValue("type").Replace("-","_"), true);
			description = GetAttributeValue("description");
			syntax = GetAttributeValue("syntax");
			format = GetAttributeValue("format");
			name = GetAttributeValue("name");
			enumVal = GetAttributeValue("enum");
		}

		/// <summary>
		/// Returns null for an absent attribute, which leaves the matching string property null.
		/// </summary>
		private string GetAttributeValue( string name )
		{
			if ( node.Attributes[name] != null )
			{
				return node.Attributes[name].Value;
			}
			return null;
		}

		public Infragistics.Documents.Reports.CssPropertyType Type
		{
			get{ return this.type; }
		}

		public string Name
		{
			get{ return this.name; }
		}

		public string Description
		{
			get{ return this.description; }
		}

		public string Format
		{
			get{ return this.format; }
		}

		public string Syntax
		{
			get{ return this.syntax; }
		}

		public string EnumVal
		{
			get{ return this.enumVal; }
		}
	}
}
