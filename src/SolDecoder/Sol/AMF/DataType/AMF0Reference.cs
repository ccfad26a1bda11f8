/*
 * Holds a reference as its integer index in Source, and prints the index without looking up the
 * referenced value.
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0Reference : IAMFBase
    {
        public AMF0Reference(int reference, IDeserializer parser)
        {
            AmfType = AMFType.AMF0_REFERENCE;
            Source = reference;
            Parser = parser;
        }

        public AMFType AmfType { get; set; }
        public string Name { get; set; }
        public int ObjectId { get; set; }
        public IDeserializer Parser { get; private set; }
        public object Source { get; set; }

        public override string ToString()
        {
            // Source holds a boxed int, so the concatenation prints its digits, as in "Reference
            // #3".
            return "Reference #" + Source;
        }
    }
}
