/*
 * Holds parsed XML as nested hashtables and lists and reads them by paths such as a>0>b. Each
 * '>'-separated part is a key, and a part that follows a list is a numeric index into that list.
 */
using System;
using System.Collections;

public class XMLNode : Hashtable
{

    public XMLNode()
    {
    }

    public XMLNodeList GetNodeList(String path)
    {
        return GetObject(path) as XMLNodeList;
    }

    public XMLNode GetNode(String path)
    {
        return GetObject(path) as XMLNode;
    }

    /// <summary>
    /// Nothing found gives an empty string. A found node or list gives null, since the as cast
    /// fails.
    /// </summary>
    public string GetValue(String path)
    {
        Object data = GetObject(path);
        if (data != null)
        {
            return data as string;
        }
        return string.Empty;
    }

    /// <summary>
    /// Walks the path one part at a time. An ArrayList result switches to list mode, and int.Parse
    /// reads the next part as an index. Any other value ends the walk and is returned at once, even
    /// with parts left. For a&gt;0&gt;b, a gives a list, 0 picks its first node, and b returns that
    /// node's value.
    /// </summary>
    private Object GetObject(String path)
    {
        String[] nodes = path.Split('>');
        XMLNode curData = this;
        XMLNodeList curList = null;
        bool isList = false;

        for (int i = 0; i < nodes.Length; i++)
        {
            if (isList)
            {
                curData = (XMLNode)curList[int.Parse(nodes[i])];
                isList = false;
            }
            else {
                Object data = curData[nodes[i]];
                if (data is ArrayList)
                {
                    curList = (XMLNodeList)(data as ArrayList);
                    isList = true;
                }
                else {
                    // Found value before last block
                    if (i != nodes.Length - 1)
                    {
                        String result = string.Empty;
                        for (int j = 0; j <= i; j++)
                        {
                            result += ">" + nodes[j];
                        }
                    }
                    return data;
                }
            }
        }

        if (isList)
        {
            return (Object)curList;
        }

        return (Object)curData;
    }
}
