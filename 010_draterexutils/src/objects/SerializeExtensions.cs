/*
 * Converts objects to and from XML text with XmlSerializer, as extension methods on strings and on
 * reference types. Input is either an XML string or a file path, and output is a string that can
 * leave out namespace declarations. The methods share no state, and each call builds a new
 * serializer for its type argument.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace draterex.utils.objects
{
    public static class SerializeExtensions
    {
        public static T FromXmlToObject<T>(this string xml) where T : class
        {
            // This stays null when CanDeserialize rejects the root element, so a document of the
            // wrong type yields null.
            T item = default(T);

            StringReader stringReader = null;
            try
            {
                XmlSerializer objSer = new XmlSerializer(typeof(T));
                stringReader = new StringReader(xml);
                using (XmlTextReader txtRdr = new XmlTextReader(stringReader))
                {
                    // Once the XmlTextReader wraps it, the local is cleared, so the finally block
                    // disposes the StringReader only if the XmlTextReader constructor threw.
                    stringReader = null;

                    if (objSer.CanDeserialize(txtRdr))
                        item = objSer.Deserialize(txtRdr) as T;
                }
            }
            finally
            {
                stringReader?.Dispose();
            }

            return item;
        }

        /// <summary>
        /// This has no CanDeserialize check and casts the result directly, so a file with a
        /// mismatched root surfaces as an exception from Deserialize.
        /// </summary>
        public static T FromXmlPathToObject<T>(this string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            using (StreamReader reader = new StreamReader(filePath))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string XmlSerialize<T>(this T objectToSerialize) where T : class
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(T));
            using (StringWriter stringWriter = new System.IO.StringWriter())
            {
                xmlSer.Serialize(stringWriter, objectToSerialize);
                return stringWriter.ToString();
            }
        }

        public static string XmlSerializeNoNamespace<T>(this T objectToSerialize, bool compress = false) where T : class
        {
            string xml = string.Empty;

            // http://stackoverflow.com/questions/2705260/remove-namespace-on-xml-used-with-c-sharpassembly
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from writing
            // its default xmlns:xsi and xmlns:xsd attributes.
            namespaces.Add("", "");

            XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
            XmlWriterSettings settings;

            // Both settings omit the XML declaration, and compress also drops indentation and line
            // breaks, giving single-line output.
            if (compress)
            {
                settings = new XmlWriterSettings()
                {
                    Indent = false,
                    OmitXmlDeclaration = true,
                    NewLineChars = string.Empty,
                    NewLineHandling = NewLineHandling.None
                };
            }
            else
            {
                settings = new XmlWriterSettings()
                {
                    Indent = true,
                    OmitXmlDeclaration = true
                };
            }

            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            using (var writer = XmlWriter.Create(stringBuilder, settings))
            {
                xsSubmit.Serialize(writer, objectToSerialize, namespaces);
                xml = stringBuilder.ToString();
            }
            return xml;
        }

    }
}
