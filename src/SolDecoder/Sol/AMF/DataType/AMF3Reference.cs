namespace SolDecoder.Sol.AMF.DataType
{
    /// <summary>
    /// An index into the AMF3 string or object table.
    /// </summary>
    public class AMF3Reference : AMF0Reference
    {
        public AMF3Reference(int reference, IDeserializer parser) : base(reference, parser)
        {
            AmfType = AMFType.AMF3_REFERENCE;
        }

        public int Reference { get { return (int)Source; } }
    }
}
