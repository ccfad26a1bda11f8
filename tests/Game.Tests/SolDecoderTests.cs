/*
 * Tests the SOL decoder by writing hand-built SOL files to temp paths and decoding them in three
 * ways: through the Decoder class, through the program's entry point, or through the AMF0
 * deserializer directly. Sol wraps a body in the file header, and Bytes splices strings, byte
 * arrays and single numbers into one buffer. The AMF3 test also checks that decoding pushes saved
 * progress into static game values and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using SolDecoder;
using SolDecoder.Sol.AMF;
using UnityEngine;
using Xunit;

public class SolDecoderTests
{
    // Header 00 BF, size of the rest, "TCSO", padding, name "save", encoding version, body.
    static string Sol(byte version, byte[] body, byte header = 0xBF)
    {
        byte[] rest = Bytes("TCSO", 0, 4, 0, 0, 0, 0, 0, 4, "save", 0, 0, 0, version, body);
        string path = Path.GetTempFileName();
        // Reversing BitConverter's bytes gives a big-endian length on a little-endian host.
        File.WriteAllBytes(path, Bytes(0, header, BitConverter.GetBytes(rest.Length).Reverse().ToArray(), rest));
        return path;
    }

    static byte[] Bytes(params object[] parts)
    {
        // Strings carry no length prefix, so callers write each length themselves; every other
        // non-array value must fit in one byte.
        return parts.SelectMany(p => p is string s ? System.Text.Encoding.UTF8.GetBytes(s) : p is byte[] b ? b : new[] { Convert.ToByte(p) }).ToArray();
    }

    // score 12.5, name "Ann", obj { a: true }, each pair followed by a 0 byte.
    static readonly byte[] Amf0 = Bytes(0, 5, "score", 0, 0x40, 0x29, 0, 0, 0, 0, 0, 0, 0, 0, 4, "name", 2, 0, 3, "Ann", 0,
        0, 3, "obj", 3, 0, 1, "a", 1, 1, 0, 0, 9, 0);

    static object Run(params string[] args)
    {
        return typeof(Decoder).Assembly.EntryPoint.Invoke(null, new object[] { args });
    }

    [Fact]
    public void CommandPrintsAnAmf0File()
    {
        TextWriter stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Empty standard input keeps any console read in the program from waiting on the test
        // runner.
        Console.SetIn(new StringReader(""));
        Run(Sol(0, Amf0));
        Console.SetOut(stdout);
        Assert.Contains("<SOL save {\r\n  score: 12.5\r\n  name: Ann\r\n  obj: {\r\n    a: True\r\n  }\r\n}>", output.ToString());
    }

    // A date, a strict array, a name that starts with a two-byte char, and the reference table
    // after an array whose count is zero.
    [Fact]
    public void Amf0DatesListsWideNamesAndReferencesDecode()
    {
        // The date is big-endian epoch milliseconds followed by a two-byte zone of 0; the name
        // length 5 counts the UTF-8 bytes of été, not its three chars.
        byte[] body = Bytes(0, 4, "when", 0x0B, BitConverter.GetBytes(1577836800000.0).Reverse().ToArray(), 0, 0, 0,
            0, 4, "list", 0x0A, 0, 0, 0, 2, 0, 0x3F, 0xF0, 0, 0, 0, 0, 0, 0, 2, 0, 1, "x", 0,
            0, 3, "obj", 3, 0, 5, "\u00e9t\u00e9", 1, 1, 0, 0, 9, 0);
        Assert.Equal("<SOL save {\r\n  when: " + new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString("s")
            + "\r\n  list: [ \"0\": 1, \"1\": x ]\r\n  obj: {\r\n    \u00e9t\u00e9: True\r\n  }\r\n}>", new Decoder().Decode(Sol(0, body)));

        // Marker 8 with a zero count still reads the pair a: true up to its end marker, and the
        // object that follows must come back as reference 1.
        var amf0 = new AMF0Deserializer(new BinaryReader(new MemoryStream(Bytes(8, 0, 0, 0, 0, 0, 1, "a", 1, 1, 0, 0, 9, 3, 0, 0, 9))));
        amf0.ReadPacket();
        Assert.Same(amf0.ReadPacket(), amf0.FindObjectReference(1));
    }

    [Fact]
    public void CommandWithoutFileThrows()
    {
        var e = Assert.Throws<TargetInvocationException>(() => Run());
        // Main indexes into an empty argument array, and reflection wraps the exception it throws.
        Assert.IsType<IndexOutOfRangeException>(e.InnerException);
    }

    [Fact]
    public void BadHeaderFails()
    {
        Assert.Equal("Invalid Header", Assert.Throws<Exception>(() => new Decoder().Decode(Sol(0, Amf0, 0x41))).Message);
    }

    [Fact]
    public void UnknownTagStopsTheParse()
    {
        // The decoder throws on marker 0x0E rather than skipping the value.
        Assert.Throws<SolDecoder.Sol.AMF.Exceptions.UnknownTagException>(() => new Decoder().Decode(Sol(0, Bytes(0, 1, "x", 0x0E, 0))));
    }

    [Fact]
    public void Amf3FileMovesProgressIntoTheGame()
    {
        // 55 scores (72.3, then -1s) and 55 level flags (true for 0 to 2), written as AMF3 dense arrays.
        byte[] scores = Bytes(9, 0x6F, 1, 5, 0x40, 0x52, 0x13, 0x33, 0x33, 0x33, 0x33, 0x33,
            Enumerable.Repeat(Bytes(4, 0xFF, 0xFF, 0xFF, 0xFF), 54).SelectMany(b => b).ToArray());
        // 0x6F is (55 << 1) | 1, an inline dense count of 55; the 1 after it is the empty key,
        // then each 3 is true and each 2 is false.
        byte[] levels = Bytes(9, 0x6F, 1, 3, 3, 3, Enumerable.Repeat((byte)2, 52).ToArray());
        // The last name and the last two string values are references to strings met before.
        byte[] body = Bytes(0x1D, "votingUnlocked", 3, 0, 0x15, "totalScore", 4, 0x81, 0, 0, 0x19, "offlineScore", scores, 0,
            0x2B, "offlineLevelCompleted", levels, 0, 0x09, "note", 6, 0x0B, "title", 0, 0x0A, 6, 0x08, 0);
        // These statics keep changes from earlier runs, so the assertions check increases from
        // these starting values.
        int score = RALVENIXGameConstants.totalScore, played = RALVENIXGameConstants.LevelsPlayed;
        PlayerPrefs.DeleteKey("Score-StyleDiary-1");

        // String headers are (length << 1) | 1; 0x0A and 0x08 have low bit 0 and point to
        // string-table entries 5 and 4, title and note, so empty keys take no entry.
        string text = new Decoder().Decode(Sol(3, body));

        // The integer 0x81 0x00 decodes as 1 << 7 = 128, and four 0xFF bytes read as -1.
        Assert.StartsWith("<SOL save {\r\n  votingUnlocked: True\r\n  totalScore: 128\r\n  offlineScore: [ \"0\": 72.3, \"1\": -1, ", text);
        Assert.EndsWith("\"54\": False ]\r\n  note: title\r\n  title: note\r\n}>", text);
        Assert.True(RALVENIXGameConstants.votingUnlocked);
        Assert.True(RALVENIXGameConstants.V1_3_ContentUpdated);
        Assert.Equal(score + 128, RALVENIXGameConstants.totalScore);
        Assert.Equal(played + 2, RALVENIXGameConstants.LevelsPlayed);
        // The score 72.3 is stored as 73, while the -1 at index 1 writes no score key.
        Assert.Equal(73f, PlayerPrefs.GetFloat("Score-StyleDiary-0"));
        Assert.False(PlayerPrefs.HasKey("Score-StyleDiary-1"));
        Assert.Equal(1, PlayerPrefs.GetInt("isCracked-StyleDiary-1"));
    }
}
