using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace TorraNor.Utilities.Xml {
public class alvevanXmlDocUtils {
    public static XmlDocument GetXmlDocument(string xml) {
        try {
            XmlDocument xmldoc = new XmlDocument();
            // Leaving the resolver null means external references such as a DTD are not fetched
            // while the text is loaded.
            xmldoc.XmlResolver = null;
            xmldoc.LoadXml(xml);
            return xmldoc;
        } catch {
            // Any load failure, including malformed text or null input, comes back as null instead
            // of an exception, so callers must check the result.
            return null;
        }
    } //end GetXmlDocument

    public static XmlDocument GetXmlDocument(XmlNode node) {
      XmlDocument doc = null;

      // be sure to reference XmlDocument here and NOT XmlDataDocument,
      // because XmlDataDocument overrides the CreateElement definitions
      // in ways that REQUIRE it to have a valid schema loaded!
      // XmlDataDocument overrides the CreateElement functions in ways
      // that are not supported by our Product App Framework node types
      // and these functions result in exceptions being thrown!
      if (node.OwnerDocument == null)
         doc = node as XmlDocument;
      else
         doc = node.OwnerDocument;
 
      return doc;
   } //end GetXmlDocument method


	/// <summary>
	/// InsertNewElement adds a new element with the specified name to
	/// the parent element.
   /// </summary>
   public static XmlElement InsertNewElement(XmlNode parent, 
                                             string  elementName) {
      if (parent == null)
         throw new ArgumentNullException("parent","The parent XmlNode parameter cannot be null.");
      XmlDocument xmldoc = GetXmlDocument(parent);
      XmlElement elem = xmldoc.CreateElement(elementName);
      parent.AppendChild(elem);
      return elem;
   } //end InsertNewElement method
  
	/// <summary>
	/// InsertNewElement adds a new element with the specified name to
	/// the parent element and sets the element's text value to the
   /// specified elementValue.
   /// </summary>
   public static XmlElement InsertNewElement(XmlNode parent,
                                             string  elementName,
                                             string  elementValue) {
      if (parent == null)
         throw new ArgumentNullException("parent","The parent XmlNode parameter cannot be null.");
      XmlDocument xmldoc = GetXmlDocument(parent);
      XmlElement elem = xmldoc.CreateElement(elementName);
      if (elementValue != null)
         InsertNewText(elem,elementValue);
      parent.AppendChild(elem);
      return elem;
   } //end InsertNewElement method

	/// <summary>
	/// InsertNewAttribute adds a new attribute with the specified name and value
	/// to the parent element.
   /// </summary>
   public static XmlAttribute InsertNewAttribute(XmlNode parent, 
                                                 string  attribName, 
                                                 string  attribValue) {
      return InsertNewAttribute(parent,attribName,attribValue,true);
   }
  
   public static XmlAttribute InsertNewAttribute(XmlNode parent, 
                                                 string  attribName, 
                                                 string  attribValue,
                                                 bool insertEmpty) {
      XmlAttribute attrib = null;

      // With insertEmpty false and a null or empty value, nothing is created and null is returned.
      // The argument checks are skipped in that case too.
      if (insertEmpty || (!string.IsNullOrEmpty(attribValue))) {
         if (parent == null)
            throw new ArgumentNullException("parent","The parent XmlNode parameter cannot be null.");

         if (string.IsNullOrEmpty(attribName))
            throw new ArgumentNullException("attribName", "The attribName parameter cannot be null or an empty string.");

         // Add the new node.
         XmlDocument xmldoc = GetXmlDocument(parent);
         attrib = xmldoc.CreateAttribute(attribName);
         // A null value is stored as an empty string, so an inserted attribute always has a value.
         attrib.Value = attribValue==null ? string.Empty : attribValue;
         // Append replaces any existing attribute of the same name, so this never leaves
         // duplicates.
         parent.Attributes.Append(attrib);
      }
      return attrib;
   } //end InsertNewAttribute method

	/// <summary>
	/// InsertNewText adds a text node containing the specified text to
   /// the specified parent XmlNode. This can be used to add text to element
   /// nodes, CDATA to CDataSection nodes, etc.
   /// </summary>
   public static XmlText InsertNewText(XmlNode parent, string textValue) {
      if (parent == null)
         throw new ArgumentNullException("parent","The parent XmlNode parameter cannot be null.");
      XmlDocument xmldoc = GetXmlDocument(parent);
      XmlText txt = xmldoc.CreateTextNode(textValue);
      parent.AppendChild(txt);
      return txt;
   } //end InsertNewText

   public static XmlElement InsertNewErrorElement(XmlNode parent, 
                                          string  errorMsg) {
      XmlElement elem = alvevanXmlDocUtils.InsertNewElement(parent,"Error");
      alvevanXmlDocUtils.InsertNewAttribute(elem,"Message",errorMsg);
      return elem;
   }

   public static XmlElement InsertNewErrorElement(XmlNode parent, 
                                                  Exception ex) {
      XmlElement elem = alvevanXmlDocUtils.InsertNewElement(parent,"Error");
      // The full type name, including its namespace, is recorded.
      alvevanXmlDocUtils.InsertNewAttribute(elem,"Exception",ex.GetType().ToString());
      alvevanXmlDocUtils.InsertNewAttribute(elem,"Messages",ex.Message );
      // StackTrace is null for an exception that was never thrown. Passing false leaves the
      // attribute out in that case.
      alvevanXmlDocUtils.InsertNewAttribute(elem,"StackTrace",ex.StackTrace,false);
      return elem;
   }

   public static XmlElement InsertNewWarningElement(XmlNode parent, 
                                          string  warningMsg) {
      XmlElement elem = alvevanXmlDocUtils.InsertNewElement(parent,"Warning");
      alvevanXmlDocUtils.InsertNewAttribute(elem,"Message",warningMsg);
      return elem;
   }

   /// <summary>
   /// SetAttribute sets the specified attribute to the specified value,
   /// overwriting (ie, changing the value of) the attribute if it already exists,
   /// and creating it if it does not already exist. 
   /// </summary>
   public static XmlAttribute SetAttribute(XmlNode parent, string attribName, string attribValue) {
      XmlAttribute attrib = null;

      // An existing attribute is changed in place, so it keeps its position in the attribute list.
      if (AttributeExists(parent, attribName)) {
        // attribute ALREADY exists, so we only need to change its value
        attrib = parent.Attributes.GetNamedItem(attribName) as XmlAttribute;
        // Unlike InsertNewAttribute, a null value is handed straight to the existing attribute.
        attrib.Value = attribValue;
      }
      else {
         // insert a new attribute since it does NOT already exist
         attrib = alvevanXmlDocUtils.InsertNewAttribute(parent,attribName,attribValue);
      }
      return attrib;
   } //end SetAttribute

   /// <summary>
   /// CreateErrorResponse creates a generic Error response from an exception, 
   /// returning the root node of the errorResponse document.
   /// </summary>
   public static string CreateErrorResponse(Exception ex) {
      // An empty uri means the uri attribute is left out of the response.
      return CreateErrorResponse(ex, "");
   }

   public static string CreateErrorResponse(Exception ex, string uri) {
      XmlDocument doc = new XmlDocument();
      // Passing the bare document works because GetXmlDocument returns a document as its own
      // owner, and the new element becomes the root.
      XmlElement root = alvevanXmlDocUtils.InsertNewElement(doc, "Error");
      alvevanXmlDocUtils.InsertNewAttribute(root, "uri", uri, false); //we only write the uri if it's not null or empty!
      alvevanXmlDocUtils.InsertNewErrorElement(root, ex);
      return XmlDocAsFormattedString(doc);
   }

   /// <summary>
   /// AttributeExists returns a boolean value indicating whether the
   /// specified parent node contains an attribute with the specified name.
   /// </summary>
   public static bool AttributeExists(XmlNode parent, string attribName) {
      bool bFound = false;
      if (parent != null) {
         XmlAttribute attrib = parent.Attributes.GetNamedItem(attribName) as XmlAttribute;
         if (attrib != null)
            bFound = true;
      }
      return bFound;
   } //end AttributeExists method

   /// <summary>
   /// GetAttributeValue returns the attribute specified of the parent
   /// with the specified name, if found, otherwise the specified
   /// defaultValue is returned.
   /// </summary>
   public static string GetAttributeValue(XmlNode parent,
                                          string  attribName,
                                          string  defaultValue) {
      string ret = defaultValue;
      if (parent != null) {
         XmlAttribute attrib = parent.Attributes.GetNamedItem(attribName) as XmlAttribute;
         if (attrib != null)
            ret = attrib.Value;
      }
      return ret;
   } //end GetAttributeValue method

   /// <summary>
   /// This computes:     parent.attributes.getNamedItem(attribName).nodeValue
   /// and returns the attribute specified of the parent
   /// with the specified name, if found, otherwise the specified
   /// defaultValue is returned.
   /// </summary>
   public static Guid GetAttributeValue(XmlNode parent,
                                        string  attribName,
                                        Guid    defaultValue) {
      Guid ret = defaultValue;
      // Asking with an empty default means a missing attribute and an empty one both fall through
      // to defaultValue.
      string strOid = GetAttributeValue(parent,attribName,string.Empty);
      if (!string.IsNullOrEmpty(strOid)) {
         try {
            // A string that is not a valid Guid format throws here and is mapped back to the
            // default.
            ret = new Guid(strOid);
         }
         catch {
            ret = defaultValue;
         }
      }
      return ret;
   } //end GetAttributeValue method

   public static T GetAttributeValue<T>(XmlNode parent,
                                        string  attribName,
                                        T       defaultValue) where T : struct {
      T ret = defaultValue;
      string strOid = GetAttributeValue(parent, attribName, string.Empty);
      if (!string.IsNullOrEmpty(strOid)) {
         try {
            if (defaultValue is Enum) {
               // Flag combinations are stored as names joined by " | ". Only a single entry is
               // parsed. For example, "Red" parses, while "Red | Blue" splits into two entries and
               // leaves the default.
               string[] enumValues = strOid.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
               if (enumValues.Length == 1) {
                  // Enum.Parse also accepts a numeric string such as "3", even when no member has
                  // that value.
                  ret = (T)Enum.Parse(defaultValue.GetType(), strOid);
               }
            } else {
               System.Reflection.MethodInfo methodInfo = null;
               // A public static Parse(string) is found by reflection. A type without one keeps
               // the default. Parse errors arrive wrapped by Invoke and are caught below, so bad
               // text also gives the default. Parse uses the current culture, so "1.5" and "1,5"
               // may read differently between machines.
               methodInfo = typeof(T).GetMethod("Parse",
                                                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                                null,
                                                new Type[] { typeof(string) },
                                                null);

               // see if this value/struct/simpletype has a static Parse method...
               if (methodInfo != null)
                  ret = (T)methodInfo.Invoke(null, new object[] { strOid });
            }
         } catch {
            ret = defaultValue;
         }
      }
      return ret;
   } //end GetAttributeValue method


   /// <summary>
   /// GetChildTextValue finds the first child element with the name
   /// specified by childName and returns its text value. If the
   /// specified childName does not exist, the default value is
   /// returned instead.
   /// </summary>
   public static string GetChildTextValue(XmlNode parent,
                                          string  childName,
                                          string  defaultValue) {
      if (parent is XmlElement) {
         // childName is an XPath expression evaluated against parent. A plain name matches only
         // direct child elements, and the first match in document order wins.
         XmlElement e = parent.SelectSingleNode(childName) as XmlElement;
         if (e != null) {
            return GetTextValue(e,defaultValue);
         }
         else
            return defaultValue; //didn't find child element...send back default value
      }
      // Null and non-element parents both end here rather than returning the default.
      throw new InvalidOperationException("Parent must be an XmlElement");
   } //end GetChildTextValue method

   public static Guid GetChildTextValue(XmlElement parent,
                                        string  childName,
                                        Guid    defaultValue) {
      if (parent != null) {
         XmlElement e = parent.SelectSingleNode(childName) as XmlElement;
         if (e != null) {
            return GetTextValue(e,defaultValue);
         }
         else
            return defaultValue; //didn't find child element...send back default value
      }
      // The parameter is already typed XmlElement, so only null reaches this throw.
      throw new InvalidOperationException("Parent must be an XmlElement");
   } //end GetChildTextValue method

   public static T GetChildTextValue<T>(XmlNode parent,
                                        string  childName,
                                        T       defaultValue) where T : struct {
      if (parent is XmlElement) {
         XmlElement e = parent.SelectSingleNode(childName) as XmlElement;
         if (e != null) {
            return GetTextValue<T>(e,defaultValue);
         }
         else
            return defaultValue; //didn't find child element...send back default value
      }
      throw new InvalidOperationException("Parent must be an XmlElement");
   } //end GetChildTextValue method

   /// <summary>
   /// TextValueExists returns a boolean value indicating whether the
   /// specified parent element contains a text node. All text nodes
   /// are considered, but it returns TRUE when it finds the first one.
   /// </summary>
   public static bool TextValueExists(XmlElement parent) {
      bool bFound = false;
      if (parent != null) {
         foreach (XmlNode node in parent.ChildNodes) {
            // Only XmlText counts. An element that holds just CDATA or whitespace reports false.
            XmlText txt = node as XmlText;
            if (txt != null) {
               bFound = true;
               break;
            }
         }
      }
      return bFound;
   } //end TextValueExists method

   /// <summary>
   /// GetTextValue returns the first text node's value, 
   /// if found, otherwise the specified defaultValue is returned.
   /// </summary>
   public static string GetTextValue(XmlElement parent,
                                     string     defaultValue) {
      string ret = defaultValue;
      if (parent != null) {
         foreach (XmlNode node in parent.ChildNodes) {
            XmlText txt = node as XmlText;
            if (txt != null) {
               // Only the first XmlText child is read. CDATA, whitespace nodes and later text are
               // ignored, so text split by a comment, as in "a<!--x-->b", yields "a".
               ret = txt.Value;
               break;
            }
         }
      }
      return ret;
   } //end GetTextValue

   public static Guid GetTextValue(XmlElement parent,
                                   Guid       defaultValue) {
      Guid ret = defaultValue;
      string strOid = GetTextValue(parent,string.Empty);
      if (!string.IsNullOrEmpty(strOid)) {
         try {
            ret = new Guid(strOid);
         } catch {
            ret = defaultValue;
         }
      }
      return ret;
   } //end GetTextValue method

   public static T GetTextValue<T>(XmlElement parent,
                                   T          defaultValue) where T : struct {
      T ret = defaultValue;
      string strOid = GetTextValue(parent, string.Empty);
      if (!string.IsNullOrEmpty(strOid)) {
         try {
            System.Reflection.MethodInfo methodInfo = null;
            // Unlike the attribute reader, enums get no special branch here. Enum types declare no
            // Parse(string) of their own, and inherited statics are not searched without
            // FlattenHierarchy, so an enum T always returns the default.
            methodInfo = typeof(T).GetMethod("Parse",
                                             System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public,
                                             null,
                                             new Type[] { typeof(string) },
                                             null);

            if (methodInfo != null)
               ret = (T)methodInfo.Invoke(null, new object[] { strOid });
         } catch {
            ret = defaultValue;
         }
      }
      return ret;
   } //end GetTextValue method

   /// <summary>
   /// Creates a child CDataSection from the specified string and
   /// inserts it under the specified parent. Returns the created
   /// CDataSection, if any.
   /// </summary>
   /// <param name="parent">The node that will own the CDataSection</param>
   /// <param name="dataString">The string to insert in the CDataSection</param>
   /// <returns>The XmlCDataSection that was created as a child of the specified parent node</returns>
   public static XmlCDataSection InsertCDataSection(XmlNode parent, string dataString) {
      XmlCDataSection cdataSect = null;
      // A null parent or a null string produces no node and returns null.
      if (parent != null && dataString != null) {
         XmlDocument doc = alvevanXmlDocUtils.GetXmlDocument(parent);
         // The document is looked up only to create the node; a detached node without an owner
         // yields null.
         if (doc != null) {
            cdataSect = doc.CreateCDataSection(dataString);
            parent.AppendChild(cdataSect);
         }
      }
      return cdataSect;
   }

   /// <summary>
   /// Creates a child CDataSection from the specified byte[] array and
   /// inserts it under the specified parent. The byte[] array is converted
   /// into a base-64 encoded, formatted string suitable for storage in an
   /// XML element node. Returns the created CDataSection, if any.
   /// </summary>
   /// <param name="parent">The node that will own the CDataSection</param>
   /// <param name="data">The byte[] array to insert in the CDataSection as base-64 encoded string</param>
   /// <returns>The XmlCDataSection that was created as a child of the specified parent node</returns>
   public static XmlCDataSection InsertCDataSection(XmlNode parent, byte[] data) {
      XmlCDataSection cdataSect = null;
      if (data != null) {
         // The base-64 text is one unbroken line that grows by four characters for every three
         // bytes. For example, 3000 bytes become 4000 characters.
         string dataString = Convert.ToBase64String(data);
         cdataSect = InsertCDataSection(parent,dataString);
      }
      return cdataSect;
   }

   public static XmlCDataSection InsertCDataSection(XmlNode parent, System.IO.FileInfo dataFileInfo) {
      XmlCDataSection cdataSect = null;
      if (dataFileInfo != null && dataFileInfo.Exists) {
         // The whole file is read into memory before encoding. A missing file returns null without
         // reading.
         byte[] fileData = System.IO.File.ReadAllBytes(dataFileInfo.FullName);
         cdataSect = InsertCDataSection(parent,fileData);
      }
      return cdataSect;
   }

   public static XmlCDataSection GetCDataSection(XmlNode node) {
      XmlCDataSection cdataSect = null;
      if (node != null) {
         // Only direct children are searched, and the first CDATA section wins.
         foreach (XmlNode child in node.ChildNodes) {
            if (child is XmlCDataSection) {
               cdataSect = child as XmlCDataSection;
               break;
            }
         } //next child node
      }
      return cdataSect;
   }

   public static XmlCDataSection[] GetCDataSections(XmlNode node, bool recurseChildNodes) {
      List<XmlCDataSection> nodesFound = new List<XmlCDataSection>();
      if (node != null) {
         // Sections are collected depth first in document order. Each child's own sections come
         // before those of its descendants.
         foreach (XmlNode child in node.ChildNodes) {
            // check for CDataSection under this child node
            if (child is XmlCDataSection)
               nodesFound.Add(child as XmlCDataSection);

            // check next level
            if (recurseChildNodes)
               nodesFound.AddRange(GetCDataSections(child, recurseChildNodes));
         } //next child node
      }
      return nodesFound.ToArray();
   }

   public static bool HasCDataSection(XmlNode node) {
      return ((GetCDataSection(node) != null));
   }
   public static bool HasCDataSection(XmlNode node, bool recurseChildNodes) {
      return GetCDataSections(node, recurseChildNodes).Length > 0;
   }

   public static string GetCDataSectionAsString(XmlNode node) {
      string strBase64 = null;
      if (node != null) {
         XmlCDataSection cdataSect = null;
         // A CDATA node passed in directly is used as is, rather than searched below.
         if (node is XmlCDataSection)
            cdataSect = node as XmlCDataSection;
         else
            cdataSect = GetCDataSection(node);

         if (cdataSect != null)
            strBase64 = cdataSect.InnerText;
      }
      return strBase64;
   }

   public static byte[] GetCDataSectionAsByteArray(XmlNode node) {
      byte[] byteArr = null;
      string strBase64 = GetCDataSectionAsString(node);
      if (strBase64 != null)
         byteArr = Convert.FromBase64String(strBase64);
      return byteArr;
   }

   public static bool GetCDataSectionAsFile(XmlNode node, string fileName) {
      bool bSuccess = false;
      byte[] fileData = GetCDataSectionAsByteArray(node);
      // No CDATA section means no file is written, and the result is false.
      if (fileData != null) {
         try {
            // WriteAllBytes overwrites any existing file. Write failures are turned into a false
            // result.
            System.IO.File.WriteAllBytes(fileName,fileData);
            // Success is confirmed by the file existing after the write.
            bSuccess = System.IO.File.Exists(fileName);
         } catch {
            bSuccess = false;
         }
      }
      return bSuccess;
   } //end GetCDataSectionAsFile

   //<summary>
   // XmlDocAsFormattedString returns the document as a formatted string.
   //</summary>
   public static string XmlDocAsFormattedString(XmlDocument xmlDoc) {
      // By default the declaration is kept and labelled utf-8.
      return XmlDocAsFormattedString(xmlDoc, false, true);
   }

   public static string XmlDocAsFormattedString(XmlDocument xmlDoc, bool omitXmlDeclaration, bool isUtf8) {
      StringBuilder xmlbuilder = new StringBuilder();
      // The writer targets a StringBuilder, so the declaration it writes names utf-16, the
      // encoding of .NET strings.
      XmlWriter xw = alvevanXmlWriterUtils.GetWriter(xmlbuilder, omitXmlDeclaration);
      xmlDoc.WriteTo(xw);
      // Flush before reading the builder, so buffered output is not lost.
      xw.Flush();
      xw.Close();
      // Only the encoding label in the declaration text is changed. The returned string is still a
      // .NET string, and the label matters once it is saved as UTF-8 bytes. Without a declaration
      // there is nothing to relabel.
      if (!omitXmlDeclaration)
         if (isUtf8)
            return System.Text.RegularExpressions.Regex.Replace(xmlbuilder.ToString(), "^(<\\?xml[^?]*)utf-16", "$1utf-8");
         else
            return xmlbuilder.ToString();
      else {
         return xmlbuilder.ToString();
      }
   } //end XmlDocAsFormattedString method
}
}
