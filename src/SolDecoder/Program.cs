using System;
using System.Text;

namespace SolDecoder
{
    class Program
    {
        static void Main(string[] args)
        {
            Decoder decoder = new Decoder();
            // The file path must be the first argument. Running without one throws
            // IndexOutOfRangeException.
            var result = decoder.Decode(args[0], true);
            Console.WriteLine(result);
            // Waits for Enter so the console output stays visible.
            Console.ReadLine();
        }
    }
}
