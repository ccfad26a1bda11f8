/*
 * Stores an array's members in the string-keyed dictionary of its object base type, and prints
 * them between brackets on one line without the base type's indenting.
 */
using System.Collections.Generic;

namespace SolDecoder.Sol.AMF.DataType
{
    /// <summary>
    /// Members by key, dense items under "0", "1", ... Printed as [ "key": value, ... ].
    /// </summary>
    public class AMF0Array : AMF0Object
    {
        public AMF0Array(int size, IDeserializer parser) : base(parser)
        {
            AmfType = AMFType.AMF0_ARRAY;
            Source = new Dictionary<string, object>(size);
        }

        public override string ToString()
        {
            string s = "[ ";
            // s stays two characters long only until the first member is added, so later members
            // get a comma and an empty array prints "[  ]".
            foreach (KeyValuePair<string, object> member in (Dictionary<string, object>)Source)
                s += (s.Length > 2 ? ", \"" : "\"") + member.Key + "\": " + Close(member.Value);
            return s + " ]";
        }
    }
}
