using System;

namespace SolDecoder.Sol.AMF.Exceptions
{
    /// <summary>
    /// Thrown when a value starts with a tag byte the deserializer does not know.
    /// </summary>
    public class UnknownTagException : Exception
    {
        public UnknownTagException(string message) : base(message)
        {
        }
    }
}
