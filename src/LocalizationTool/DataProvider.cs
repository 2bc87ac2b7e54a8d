/*
 * Holds one language file as a name, a tag and four section objects, reading and writing them as
 * XML. Load parses the stream, resets and reads the root attributes, then passes the root element
 * to each section in turn. Save builds a "language" root and lets each section append to it in the
 * same order.
 */
using System;
using System.IO;
using System.Xml.Linq;

using Dranovel.Alletra.LocalizationTool.Data.Display;
using Dranovel.Alletra.LocalizationTool.Data.Expression;
using Dranovel.Alletra.LocalizationTool.Data.Format;
using Dranovel.Alletra.LocalizationTool.Data.Reference;

namespace Dranovel.Alletra.LocalizationTool
{
	internal class DataProvider
	{
		public DataProvider() { }

		public string Name { get; set; }
		public string Tag { get; set; }

		/// <summary>
		/// These are created once and never replaced, so each load refills the same instances.
		/// </summary>
		public Display Display { get; } = new Display();
		public Expression Expression { get; } = new Expression();
		public Format Format { get; } = new Format();
		public Reference Reference { get; } = new Reference();


		public bool Load(Stream stream)
		{
			if (stream == null) return false;

			XDocument document = null;
			try { document = XDocument.Load(stream); }
			catch { return false; }

			XElement root = document.Root;
			if (root == null) return false;

			// These are cleared only after parsing has succeeded, so a failed load keeps the
			// previous name and tag.
			Name = null;
			Tag = null;

			var attribute = root.Attribute("name");
			string text = null;
			if (attribute != null) text = attribute.Value;
			// An empty attribute is treated as missing and leaves the property null.
			if (!string.IsNullOrEmpty(text)) Name = text;

			attribute = root.Attribute("tag");
			text = null;
			if (attribute != null) text = attribute.Value;
			if (!string.IsNullOrEmpty(text)) Tag = text;

			Display.Load(root);
			Expression.Load(root);
			Format.Load(root);
			Reference.Load(root);

			return true;
		}

		public void Save(Stream stream)
		{
			if (stream == null) return;

			XDocument document = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
			XElement root = new XElement("language");
			document.Add(root);

			// Empty values are omitted, and Load reads them back as null.
			if (!string.IsNullOrEmpty(Name)) root.Add(new XAttribute("name", Name));
			if (!string.IsNullOrEmpty(Tag)) root.Add(new XAttribute("tag", Tag));

			Display.Save(root);
			Expression.Save(root);
			Format.Save(root);
			Reference.Save(root);

			document.Save(stream);
		}
	}
}
