using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using SolDecoder.Sol.AMF.DataType;
using SolDecoder.Sol.AMF.Exceptions;

namespace SolDecoder.Sol.AMF
{
    /// <summary>
    /// Reads AMF3 values. Strings, traits and complex values each have their own reference table;
    /// an inline value's U29 header has its low bit set, a reference's holds the index.
    /// </summary>
    public class AMF3Deserializer : AMF0Deserializer
    {
        public const int AMF3_UNDEFINED = 0;
        public const int AMF3_NULL = 1;
        public const int AMF3_FALSE = 2;
        public const int AMF3_TRUE = 3;
        public const int AMF3_INTEGER = 4;
        public const int AMF3_DOUBLE = 5;
        public const int AMF3_STRING = 6;
        public const int AMF3_XML_DOC = 7;
        public const int AMF3_DATE = 8;
        public const int AMF3_ARRAY = 9;
        public const int AMF3_OBJECT = 10;
        public const int AMF3_XML = 11;

        protected List<IAMFBase> stringReferences = new List<IAMFBase>();
        // Class name, dynamic flag and sealed member names of each traits entry, in the order met.
        protected List<Tuple<string, bool, string[]>> traitReferences = new List<Tuple<string, bool, string[]>>();

        public AMF3Deserializer(BinaryReader breader) : base(breader)
        {
        }

        /// <summary>
        /// Seven bits per byte while the high bit is set, all eight bits of a fourth byte.
        /// </summary>
        internal int ReadU29()
        {
            int value = 0;
            for (int i = 0; i < 3; i++)
            {
                byte b = reader.ReadByte();
                if ((b & 0x80) == 0)
                    return value << 7 | b;
                value = value << 7 | (b & 0x7F);
            }
            return value << 8 | reader.ReadByte();
        }

        /// <summary>
        /// With reference true a string reference comes back as AMF3Reference, else it is looked
        /// up. The empty string is never kept in the table.
        /// </summary>
        public IAMFBase ReadString(bool reference)
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return reference ? new AMF3Reference(header >> 1, this) : FindStringReference(header >> 1);
            byte[] bytes = reader.ReadBytes(header >> 1);
            IAMFBase str = new AMF0String(bytes, this);
            if (bytes.Length > 0)
                stringReferences.Add(str);
            return str;
        }

        public IAMFBase FindStringReference(int reference)
        {
            return stringReferences[reference];
        }

        internal override IAMFBase ReadArray()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return new AMF3Reference(header >> 1, this);
            AMF0Array array = new AMF0Array(header >> 1, this);
            AddObjectReference(array);
            array.ObjectId = CountObjectReferences;
            Dictionary<string, object> members = (Dictionary<string, object>)array.Source;
            // Named members up to the empty name, then the dense items.
            for (string name = (string)ReadString(false).Source; name != string.Empty; name = (string)ReadString(false).Source)
                members[name] = ReadPacket();
            for (int i = 0; i < header >> 1; i++)
                members[i.ToString()] = ReadPacket();
            return array;
        }

        internal override IAMFBase ReadDate()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return new AMF3Reference(header >> 1, this);
            IAMFBase date = new AMF0Date(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ReadDouble()), this);
            AddObjectReference(date);
            date.ObjectId = CountObjectReferences;
            return date;
        }

        /// <summary>
        /// Sealed members in the order of the traits, then, for a dynamic object, named members up
        /// to the empty name. Externalizable objects are written by their own class and not read.
        /// </summary>
        internal override IAMFBase ReadObject()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return new AMF3Reference(header >> 1, this);
            Tuple<string, bool, string[]> traits;
            if ((header & 2) == 0)
                traits = traitReferences[header >> 2];
            else if ((header & 4) != 0)
                throw new UnknownTagException("Externalizable object");
            else
            {
                string className = (string)ReadString(false).Source;
                string[] names = new string[header >> 4];
                for (int i = 0; i < names.Length; i++)
                    names[i] = (string)ReadString(false).Source;
                traits = Tuple.Create(className, (header & 8) != 0, names);
                traitReferences.Add(traits);
            }
            AMF3Object obj = new AMF3Object(this);
            if (traits.Item1 != string.Empty)
                obj.Name = traits.Item1;
            AddObjectReference(obj);
            obj.ObjectId = CountObjectReferences;
            Dictionary<string, object> members = (Dictionary<string, object>)obj.Source;
            foreach (string name in traits.Item3)
                members[name] = ReadPacket();
            if (traits.Item2)
                for (string name = (string)ReadString(false).Source; name != string.Empty; name = (string)ReadString(false).Source)
                    members[name] = ReadPacket();
            return obj;
        }

        internal override IAMFBase ReadXMLString()
        {
            int header = ReadU29();
            if ((header & 1) == 0)
                return new AMF3Reference(header >> 1, this);
            IAMFBase xml = new AMF0XML(Encoding.UTF8.GetString(reader.ReadBytes(header >> 1)), this);
            xml.AmfType = AMFType.AMF3_XML;
            AddObjectReference(xml);
            xml.ObjectId = CountObjectReferences;
            return xml;
        }

        public override IAMFBase ReadPacket()
        {
            uint tag = reader.ReadByte();
            switch (tag)
            {
                case AMF3_UNDEFINED:
                    return new AMF0Undefined(this);
                case AMF3_NULL:
                    return new AMF0Null(this);
                case AMF3_FALSE:
                    return new AMF0Boolean(false, this);
                case AMF3_TRUE:
                    return new AMF0Boolean(true, this);
                case AMF3_INTEGER:
                    // 29 bits, signed: shifting up and back copies bit 28 into the sign.
                    IAMFBase integer = new AMF0Number(ReadU29() << 3 >> 3, this);
                    integer.AmfType = AMFType.AMF3_INT;
                    return integer;
                case AMF3_DOUBLE:
                    return ReadNumber();
                case AMF3_STRING:
                    return ReadString(false);
                case AMF3_XML_DOC:
                case AMF3_XML:
                    return ReadXMLString();
                case AMF3_DATE:
                    return ReadDate();
                case AMF3_ARRAY:
                    return ReadArray();
                case AMF3_OBJECT:
                    return ReadObject();
                default:
                    throw new UnknownTagException("Unrecognized tag type " + tag);
            }
        }
    }
}
