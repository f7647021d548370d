/*
 * Creates an indented XmlWriter that writes into a StringBuilder, with the XML declaration unless
 * it is omitted; the writer must be flushed or disposed before the builder is read.
 */
using System.Text;
using System.Xml;

namespace TorraNor.Utilities.Xml
{
	public class alvevanXmlWriterUtils
	{
		public static XmlWriter GetWriter(StringBuilder builder)
		{
			return GetWriter(builder, false);
		}

		public static XmlWriter GetWriter(StringBuilder builder, bool omitXmlDeclaration)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = omitXmlDeclaration;
			settings.Encoding = System.Text.Encoding.UTF8;
			settings.Indent = true;

			// Create the XmlWriter object.
			return XmlWriter.Create(builder, settings);
		}

	}
}
