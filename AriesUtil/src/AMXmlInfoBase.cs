using System;
using System.Xml;

namespace jp.co.teldanex.AriesManager.AriesUtil
{
    /// <summary>
    /// Abstract class for treating XML information.
    /// </summary>
    public abstract class AMXmlInfoBase
    {
        /// <summary>
        /// XML document.
        /// </summary>
        protected XmlDocument xmlDocument;
        /// <summary>
        /// Trace object.
        /// </summary>
        protected AMTrace trace;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parentTrace">Trace object.</param>
        public AMXmlInfoBase(AMTrace parentTrace)
        {
            trace = parentTrace;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AMXmlInfoBase()
        {
        }

        /// <summary>
        /// Method to load XML information.
        /// </summary>
        public abstract void Load();

        /// <summary>
        /// Method to save XML information.
        /// </summary>
        /// <exception cref="AMException">Save method is not supported.</exception>
        public virtual void Save()
        {
            throw new AMException(AMExceptionType.Error, AMExceptionCause.Internal,
                "UnSupported.");
        }

        /// <summary>
        /// Loads XML.
        /// </summary>
        /// <param name="path">Path to xml file.</param>
        /// <param name="source">Name of function.</param>
        protected void LoadXmlFile(string path, string source)
        {
            WriteDetailTrace(source, string.Format("LoadXml() start. path = {0}", path));
            // The document is created once and reused, so a later Load replaces its content.
            if (xmlDocument == null)
            {
                xmlDocument = new XmlDocument();
                // A null XmlResolver stops the document from fetching external DTDs or entities
                // while loading.
                xmlDocument.XmlResolver = null;
            }
            // Load throws on a missing file or bad XML, and the exception reaches the caller
            // unchanged.
            xmlDocument.Load(path);
        }

        /// <summary>
        /// Gets a value from the specific node which is read in XML document.
        /// </summary>
        /// <param name="xmlPath">XPath of node to read a value.</param>
        /// <param name="source">Name of function.</param>
        /// <returns>The specific value.</returns>
        protected string ReadXML(string xmlPath, string source)
        {
            WriteDetailTrace(source, string.Format("ReadXML() start. xmlPath = {0}", xmlPath));
            // Load must come before this. If the XPath matches nothing, SelectSingleNode returns
            // null and the next line throws NullReferenceException.
            XmlNode xn = xmlDocument.DocumentElement.SelectSingleNode(xmlPath);
            WriteDetailTrace(source, string.Format("ReadXML() end. xmlNode = {0}", xn.InnerText));
            return xn.InnerText;
        }

        /// <summary>
        /// Sets the specific value into the specific XPath in XML document.
        /// </summary>
        /// <param name="xmlPath">XPath to write a value.</param>
        /// <param name="value">String value in order to write in XPath.</param>
        /// <param name="source">Name of function.</param>
        protected void WriteXML(string xmlPath, string value, string source)
        {
            WriteDetailTrace(source, string.Format("WriteXML() start. xmlPath = {0}, value = {1}", xmlPath, value));
            // The node must already exist; this method sets the text of an existing node and never
            // creates one.
            XmlNode xn = xmlDocument.DocumentElement.SelectSingleNode(xmlPath);
            xn.InnerText = value;
        }

        /// <summary>
        /// Save XML file.
        /// </summary>
        /// <param name="path">Full path of local XML file.</param>
        /// <param name="source">Name of function.</param>
        protected void SaveXMLFile(string path, string source)
        {
            WriteDetailTrace(source, string.Format("SaveXMLFile() start. path = {0}", path));
            xmlDocument.Save(path);
        }

        /// <summary>
        /// Write detail trace when trace exists.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="message">Message.</param>
        protected void WriteDetailTrace(string source, string message)
        {
            // Tracing is optional; an instance built with the parameterless constructor writes no
            // trace.
            if (trace != null)
            {
                trace.Detail(source, message);
            }
        }
    }
}
