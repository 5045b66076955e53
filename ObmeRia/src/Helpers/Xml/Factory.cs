/*
 * Provides a builder that keeps a current parent node in an XmlDocument and appends child elements
 * under it through XmlHelpers. Factory only forwards to the two constructors. Passing a node just
 * returned by AddNode to SetCurrentParent nests later elements beneath it.
 */
using System.Xml;

namespace ObmeRia.Helpers.Xml
{
    public abstract class Factory
    {
        public static XmlBuilder CreateXmlBuilder(XmlDocument xmlDoc, XmlNode parentNode)
        {
            return new XmlBuilder(xmlDoc, parentNode);
        }

        public static XmlBuilder CreateXmlBuilder(XmlDocument xmlDoc)
        {
            return new XmlBuilder(xmlDoc);
        }
    }

    public class XmlBuilder
    {
        private XmlDocument xmlDoc;
        /// <summary>
        /// Stays null with the one-argument constructor. Until SetCurrentParent supplies a node,
        /// AddNode returns null and adds nothing.
        /// </summary>
        private XmlNode currentParent = null;

        public XmlBuilder(XmlDocument xmlDoc)
        {
            this.xmlDoc = xmlDoc;
        }

        public XmlBuilder(XmlDocument xmlDoc, XmlNode parentNode)
        {
            this.xmlDoc = xmlDoc;
            this.currentParent = parentNode;
        }

        /// <summary>
        /// Returns the node it stored, so the result can be used directly as the parent reference.
        /// </summary>
        public XmlNode SetCurrentParent(XmlNode node)
        {
            this.currentParent = node;
            return this.currentParent;
        }

        public XmlNode GetCurrentParent()
        {
            return this.currentParent;
        }

        public XmlNode AddNode(string nodeName)
        {
            return XmlHelpers.AddNode(this.xmlDoc, this.currentParent, nodeName);
        }

        public XmlNode AddNode(string nodeName, string nodeValue)
        {
            return XmlHelpers.AddNode(this.xmlDoc, this.currentParent, nodeName, nodeValue);
        }
    }
}
