/*
 * Checks that XMLParser builds a tree whose values are read by paths that alternate between a name
 * and a zero-based index.
 */
using Xunit;

public class XmlParserTests
{
    [Fact]
    public void ParsedTreeIsReadByPaths()
    {
        XMLNode root = new XMLParser().Parse("<dresses><e1 id=\"7\"><sx>0.5</sx><sx>0.8</sx></e1><e1><sx><![CDATA[1]]></sx></e1></dresses>");

        // "_text" reads an element's text and "@id" reads an attribute. CDATA content comes back
        // as plain text, and a path that does not exist returns an empty string.
        Assert.Equal("0.5", root.GetValue("dresses>0>e1>0>sx>0>_text"));
        Assert.Equal("0.8", root.GetValue("dresses>0>e1>0>sx>1>_text"));
        Assert.Equal("1", root.GetValue("dresses>0>e1>1>sx>0>_text"));
        Assert.Equal("7", root.GetValue("dresses>0>e1>0>@id"));
        Assert.Equal(2, root.GetNodeList("dresses>0>e1").Count);
        Assert.Equal(string.Empty, root.GetValue("dresses>0>e2"));
    }
}
