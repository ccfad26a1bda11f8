/*
 * Wraps an AMF0 string value. The constructor decodes the raw bytes as UTF-8 into Source, and
 * ToString returns that text unchanged.
 */
using System.Text;

namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0String : IAMFBase
    {
        public AMF0String(byte[] value, IDeserializer parser)
        {
            AmfType = AMFType.AMF0_STRING;
            // Malformed UTF-8 sequences become replacement characters rather than throwing, but a
            // null array throws.
            Source = Encoding.UTF8.GetString(value);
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
