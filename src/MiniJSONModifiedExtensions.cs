using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Thin wrappers that forward to MiniJSONModified, so callers can write obj.toJson() or
/// json.hashtableFromJson().
/// </summary>
public static class MiniJSONModifiedExtensions
{
	// Methods to request a Hashtable to get serialized and return a json string
	public static string toJson( this Hashtable obj )
	{
		return MiniJSONModified.jsonEncode( obj );
	}


	// Methods to request a Dictionary<string, string> to get serialized and return a json string
	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSONModified.jsonEncode( obj );
	}


	// Extension methods to convert a json encoded string to an ArrayList
	public static ArrayList arrayListFromJson( this string json )
	{
        // Returns null when the decoded value is not an ArrayList.
        return MiniJSONModified.jsonDecode( json ) as ArrayList;
	}

	// Extension methods to convert a json encoded string to a Hashtable
	public static Hashtable hashtableFromJson( this string json )
	{
        // Returns null when the decoded value is not a Hashtable.
        return MiniJSONModified.jsonDecode( json ) as Hashtable;
	}

}
