/*
 * Kinds a decoded AMF value can have, numbered from 1: thirteen AMF0 kinds at 1 to 13, then six
 * AMF3 kinds at 14 to 19.
 */
namespace SolDecoder.Sol
{
    public enum AMFType
    {
        AMF0_NUMBER = 1,
        AMF0_STRING = 2,
        AMF0_XML_STRING = 3,
        AMF0_DATE = 4,
        AMF0_UNDEFINED = 5,
        AMF0_NULL = 6,
        AMF0_BOOLEAN = 7,
        AMF0_OBJECT = 8,
        AMF0_LIST = 9,
        AMF0_LOST_REFERENCE = 10,
        AMF0_CLASS = 11,
        AMF0_ARRAY = 12,
        AMF0_REFERENCE = 13,
        AMF3_OBJECT = 14,
        AMF3_XML = 15,
        AMF3_ARRAYLIST = 16,
        AMF3_BYTEARRAY = 17,
        AMF3_INT = 18,
        AMF3_REFERENCE = 19
    }
}
