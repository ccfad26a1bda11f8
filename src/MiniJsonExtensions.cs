/*
 * Extension methods that forward to MiniJSON: two encode collections to JSON text, and two decode
 * JSON text into a chosen collection type.
 */
using System.Collections;
using System.Collections.Generic;

public static class MiniJsonExtensions
{
    public static string toJson(this Hashtable obj)
    {

        return MiniJSON.jsonEncode(obj);

    }
    public static string toJson(this Dictionary<string,string> obj)
    {

        return MiniJSON.jsonEncode(obj);

    }

    public static ArrayList arrayListFromJson(this string json)
    {
        // Gives null rather than throwing when the decoded value is some other type.
        return MiniJSON.jsonDecode(json) as ArrayList;
    }

    public static Hashtable hashtableFromJson(this string json)
    {
        return MiniJSON.jsonDecode(json) as Hashtable;
    }
}
