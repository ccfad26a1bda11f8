/*
 * Contract for an AMF reader that reads packets from a BinaryReader and keeps an indexed object
 * table for resolving references.
 */
using System.IO;
using SolDecoder.Sol.AMF.DataType;

namespace SolDecoder.Sol.AMF
{
    public interface IDeserializer
    {
        void AddObjectReference(IAMFBase obj);
        IAMFBase FindObjectReference(int reference);
        void InsertObjectReference(int index, IAMFBase obj);
        IAMFBase ReadPacket();
        int CountObjectReferences { get; }
        BinaryReader Reader { get; }
    }
}
