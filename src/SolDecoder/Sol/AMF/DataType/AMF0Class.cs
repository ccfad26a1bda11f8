namespace SolDecoder.Sol.AMF.DataType
{
    /// <summary>
    /// A typed object: its class name is printed before its members.
    /// </summary>
    public class AMF0Class : AMF0Object
    {
        public AMF0Class(string className, IDeserializer parser) : base(parser)
        {
            AmfType = AMFType.AMF0_CLASS;
            Name = className;
        }
    }
}
