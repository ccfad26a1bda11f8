using Xunit;

public class XmlNodeTests
{
    [Fact]
    public void PathReadsThroughListsByIndex()
    {
        var sx = new XMLNode { ["_text"] = "0.5" };
        var e1 = new XMLNode { ["sx"] = new XMLNodeList { sx } };
        var dresses = new XMLNode { ["e1"] = new XMLNodeList { e1 } };
        var root = new XMLNode { ["dresses"] = new XMLNodeList { dresses } };

        Assert.Equal("0.5", root.GetValue("dresses>0>e1>0>sx>0>_text"));
        Assert.Equal(string.Empty, root.GetValue("dresses>0>e2"));
    }
}
