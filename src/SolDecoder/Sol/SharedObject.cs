using System;
using System.Xml.XPath;
using SolDecoder.Sol.AMF;
using SolDecoder.Sol.AMF.DataType;
using SolDecoder.Sol.AMF.Exceptions;
using UnityEngine;

namespace SolDecoder.Sol
{
    /// <summary>
    /// Parsed contents of a Flash shared-object file: its name, AMF encoding, declared size and
    /// root object.
    /// </summary>
    public class SharedObject
    {
        internal static string TabString = "  ";
        internal static int ObjectCounter;
        internal int ReferenceCount;

        private char[] header;
        private char[] tcso;
        private static int currentTab;
        private IAMFBase data;

        public SharedObject()
        {
            header = new char[] { '\0', '¿' };
            tcso = new char[] { 'T', 'C', 'S', 'O' };
        }

        public SharedObject(string _name, ObjectEncoding _encoding)
        {
            header = new char[] { '\0', '¿' };
            tcso = new char[] { 'T', 'C', 'S', 'O' };
            Name = _name;
            AMFEncoding = _encoding;
        }

        public ObjectEncoding AMFEncoding { get; set; }
        public IAMFBase Data
        {
            get
            {
                return data;
            }
            set
            {
                // Only AMF0 or AMF3 objects are accepted as the root. Any other type throws, and a
                // null value fails on the AmfType read.
                if (value.AmfType != AMFType.AMF0_OBJECT && value.AmfType != AMFType.AMF3_OBJECT)
                    throw new InvalidCastException("SharedObject data can be only an AMFObject");
                data = value;
            }
        }
        public int FileSize { get; set; }
        public string Name { get; set; }
        public override string ToString()
        {
            // ObjectCounter is static and shared by every instance. It is set from this object's
            // count before Data is printed.
            ObjectCounter = ReferenceCount;
            string s = string.Empty;
            s += Data.ToString() + "\r\n}";
            return s;
        }
    }
}
