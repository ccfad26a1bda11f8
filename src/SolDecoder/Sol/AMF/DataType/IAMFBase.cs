/*
 * Contract for a decoded AMF value: its type, name, object id, parser and source.
 */
namespace SolDecoder.Sol.AMF.DataType
{
    public interface IAMFBase
    {
        AMFType AmfType { get; set; }
        string Name { get; set; }
        int ObjectId { get; set; }
        IDeserializer Parser { get; }
        object Source { get; set; }
    }
}
