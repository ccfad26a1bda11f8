/*
 * Holds a date as a DateTime in Source; the AMF3 reader adds its milliseconds to the 1970 UTC
 * epoch.
 */
using System;

namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF0Date : IAMFBase
    {
        public AMF0Date(DateTime value, IDeserializer parser)
        {
            AmfType = AMFType.AMF0_DATE;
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
            // The "s" format gives a sortable form such as 2001-02-03T04:05:06, dropping
            // milliseconds and any offset.
            return ((DateTime)Source).ToString("s");
        }
    }
}
