/*
 * Holds an AMF boolean in Source, and its text is the bool's own ToString, "True" or "False".
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0Boolean : IAMFBase
    {
        public AMF0Boolean(bool value, IDeserializer parser)
        {
            // The AMF3 reader builds this type too, and the AmfType stays AMF0_BOOLEAN for those
            // values.
            AmfType = AMFType.AMF0_BOOLEAN;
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
            return Source.ToString();
        }
    }
}
