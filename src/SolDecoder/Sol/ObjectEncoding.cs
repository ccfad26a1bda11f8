/*
 * Selects the AMF encoding version, where AMF0 is 0 and AMF3 is 1.
 */
namespace SolDecoder.Sol
{
    public enum ObjectEncoding
    {
        AMF0 = 0,
        AMF3 = 1
    }
}
