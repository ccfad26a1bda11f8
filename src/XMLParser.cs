using System.Xml;

// Builds the XMLNode tree that XMLNode.GetValue reads: each element is an XMLNode in an
// XMLNodeList under its parent's key (the tag name), its text under "_text" and each attribute
// under "@name".
public class XMLParser
{
	public XMLNode Parse(string content)
	{
		// A file may hold several top-level elements (itemLayer.xml, levels.xml): each one is read
		// under the root like the single top element of other files.
		XmlDocument doc = new XmlDocument();
		doc.LoadXml("<root>" + content + "</root>");
		XMLNode root = new XMLNode();
		foreach (XmlNode child in doc.DocumentElement.ChildNodes)
			if (child is XmlElement)
				AddElement(root, (XmlElement)child);
		return root;
	}

	void AddElement(XMLNode parent, XmlElement element)
	{
		XMLNode node = new XMLNode();
		foreach (XmlAttribute attribute in element.Attributes)
			node["@" + attribute.Name] = attribute.Value;
		string text = string.Empty;
		foreach (XmlNode child in element.ChildNodes)
		{
			if (child is XmlElement)
				AddElement(node, (XmlElement)child);
			else if (child is XmlText || child is XmlCDataSection)
				text += child.Value;
		}
		if (text != string.Empty)
			node["_text"] = text;
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if (list == null)
		{
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Push(node);
	}
}
