/*
 * ArrayList used as a stack of XMLNode: Push appends and returns the new count, Pop takes the
 * last.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
    public XMLNode Pop()
    {
        XMLNode node = null;
        node = (XMLNode)this[Count - 1];
        Remove(node);
        return node;
    }
    
    public int Push(XMLNode item)
    {
        Add(item);
        return Count;
    }   
}
