using System.Collections.Generic;

namespace SolDecoder.Sol.AMF.DataType
{
    /// <summary>
    /// Members by name. The text leaves the object's brace open, as SharedObject closes the root's.
    /// </summary>
    public class AMF0Object : IAMFBase
    {
        public AMF0Object(IDeserializer parser)
        {
            AmfType = AMFType.AMF0_OBJECT;
            Source = new Dictionary<string, object>();
            Parser = parser;
        }

        public AMFType AmfType { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        public IDeserializer Parser { get; private set; }
        public object Source { get; set; }

        /// <summary>
        /// A member object is closed here, as its own text leaves the brace open.
        /// </summary>
        internal static string Close(object value)
        {
            return value is AMF0Object && !(value is AMF0Array) ? value + "\r\n}" : value.ToString();
        }

        public override string ToString()
        {
            // Each member's lines are indented once more than the object's.
            string s = Name == null ? "{" : Name + " {";
            foreach (KeyValuePair<string, object> member in (Dictionary<string, object>)Source)
                s += ("\r\n" + member.Key + ": " + Close(member.Value)).Replace("\r\n", "\r\n" + SharedObject.TabString);
            return s;
        }
    }
}
