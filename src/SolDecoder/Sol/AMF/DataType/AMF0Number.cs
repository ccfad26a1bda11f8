/*
 * Holds a number as a double in Source; the AMF3 reader also uses it for 29-bit integers and then
 * sets AmfType to AMF3_INT.
 */
using System.Globalization;

namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0Number : IAMFBase
    {
        public AMF0Number(double value, IDeserializer parser)
        {
            AmfType = AMFType.AMF0_NUMBER;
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
            // The invariant culture keeps a dot as the decimal separator on any locale, so 1.5
            // never prints as 1,5.
            return ((double)Source).ToString(CultureInfo.InvariantCulture);
        }
    }
}
