// Stand-in for Firebase Analytics (Firebase.Analytics): events and user properties are recorded, nothing is sent.
using System.Collections.Generic;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;
		/// <summary>
		/// Unlike Firebase, whose Parameter also accepts a double value, this stub takes only
		/// string and long values.
		/// </summary>
		public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
		public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
	}

	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";
		public const string EventSelectContent = "select_content";
		public const string ParameterContentType = "content_type";
		public const string ParameterItemId = "item_id";

		public static List<KeyValuePair<string, Parameter[]>> loggedEvents = new List<KeyValuePair<string, Parameter[]>>();
		public static Dictionary<string, string> userProperties = new Dictionary<string, string>();

		public static void LogEvent(string name, params Parameter[] parameters) { loggedEvents.Add(new KeyValuePair<string, Parameter[]>(name, parameters)); }
		public static void SetUserProperty(string name, string property) { userProperties[name] = property; }
	}
}
