/*
 * Appends a new element, with or without text, as the last child of a parent node and returns it.
 * A null document or null parent returns null instead of throwing.
 */
using System.Xml;

namespace ObmeRia.Helpers.Xml
{
    public abstract class XmlHelpers
    {
        public static XmlNode AddNode(XmlDocument xmlDoc, XmlNode parentNode, string nameOfNodeToAdd, string nodeValue)
        {
            if (xmlDoc == null || parentNode == null)
            {
                return null;
            }

            XmlNode childNode = xmlDoc.CreateElement(nameOfNodeToAdd);
            // Setting InnerText stores the value as escaped text, so markup characters in it are
            // not parsed as XML.
            childNode.InnerText = nodeValue;
            parentNode.AppendChild(childNode);
            return childNode;
        }

        public static XmlNode AddNode(XmlDocument xmlDoc, XmlNode parentNode, string nameOfNodeToAdd)
        {
            if (xmlDoc == null || parentNode == null)
            {
                return null;
            }

            XmlNode childNode = xmlDoc.CreateElement(nameOfNodeToAdd);
            parentNode.AppendChild(childNode);
            return childNode;
        }
    }
}
