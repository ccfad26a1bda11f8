/*
 * Parses a shared-object file through Reader.Parse and formats the result as "<SOL name text>".
 * Helpers read big-endian length-prefixed UTF-8 strings and format bytes as hex.
 */
using System;
using System.IO;
using System.Text;
using SolDecoder.Sol;
using System.Linq;

namespace SolDecoder
{
    public class Decoder
    {
        private string HEADER_VERSION = "\0¿";
        private string HEADER_SIGNATURE = "TCSO\0\x04\0\0\0\0";
        private string Padding = "\0";


        public Decoder()
        {

        }

        /// <summary>
        /// Writes each byte as two lowercase hex digits, with the prefix before each one. For
        /// example, {0x0A, 0xFF} with "0x" gives "0x0a0xff".
        /// </summary>
        public static string ToString(byte[] ba, string prefix)
        {
            var hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                if (prefix != null)
                {
                    hex.Append(prefix);
                }
                hex.AppendFormat("{0:x2}", b);
            }
            return hex.ToString();
        }


        /// <summary>
        /// Reverses the bytes on little-endian hosts, so big-endian input converts correctly.
        /// </summary>
        private byte[] Array(byte[] array)
        {
            if (BitConverter.IsLittleEndian)
            {
                return array.Reverse().ToArray();
            }
            return array;
        }

        /// <summary>
        /// Reads a 2-byte big-endian length, then that many bytes as UTF-8. For example, bytes 00
        /// 03 give a three-byte string.
        /// </summary>
        private string ReadString(BinaryReader r)
        {
            var stringLengthBytes = r.ReadBytes(2);
            var stringSize = BitConverter.ToInt16(Array(stringLengthBytes), 0);
            var stringBytes = r.ReadBytes(stringSize);
            return System.Text.Encoding.UTF8.GetString(stringBytes);
        }

        public string Decode(string path, bool strict= true)
        {
            SharedObject sol = Reader.Parse(path);
            String str = String.Format("<SOL {0} {1}>", sol.Name, sol.ToString());

            return str;
        }
    }
}
