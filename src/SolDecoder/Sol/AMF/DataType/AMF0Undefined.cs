/*
 * Stands for the AMF0 undefined value, which carries no data: Source stays null unless set later,
 * and ToString always returns the literal text undefined whatever Name or Source hold.
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0Undefined : IAMFBase
    {
        public AMF0Undefined(IDeserializer parser)
        {
            AmfType = AMFType.AMF0_UNDEFINED;
            Parser = parser;
        }

        public AMFType AmfType { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        public IDeserializer Parser { get; private set; }
        public object Source { get; set; }

        public override string ToString()
        {
            return "undefined";
        }
    }
}
