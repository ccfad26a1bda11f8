/*
 * Holds an AMF0 XML value as the already-decoded string it receives, without parsing it. ToString
 * casts Source back to string, so Source must keep holding a string or null.
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0XML : IAMFBase
    {
        public AMF0XML(string value, IDeserializer parser)
        {
            AmfType = AMFType.AMF0_XML_STRING;
            Source = value;
            Parser = parser;
        }

        public AMFType AmfType { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        public IDeserializer Parser { get; private set; }
        public object Source { get; set; }

        public override string ToString()
        {
            return (string)Source;
        }
    }
}
