/*
 * An AMF0Object relabelled: once the base constructor has run, AmfType becomes AMF3_OBJECT.
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public class AMF3Object : AMF0Object
    {
        public AMF3Object(IDeserializer parser) : base(parser)
        {
            AmfType = AMFType.AMF3_OBJECT;
        }
    }
}
