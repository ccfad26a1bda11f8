// Stand-in for Firebase Remote Config (legacy static API): a fetch completes at once with the values a test sets, over the defaults.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase.RemoteConfig
{
	public enum LastFetchStatus { Success, Failure, Pending }
	public enum FetchFailureReason { Error, Throttled }

	public class ConfigSettings
	{
		public bool IsDeveloperMode { get; set; }
	}

	public class ConfigInfo : IDisposable
	{
		public LastFetchStatus LastFetchStatus { get; set; }
		public FetchFailureReason LastFetchFailureReason { get; set; }
		public DateTime FetchTime { get; set; }
		public void Dispose() { }
	}

	/// <summary>
	/// Offers only StringValue and LongValue, unlike Firebase's ConfigValue, which also has
	/// BooleanValue and DoubleValue.
	/// </summary>
	public struct ConfigValue
	{
		readonly object value;
		public ConfigValue(object value) { this.value = value; }

		public string StringValue
		{
			get { return value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture) ?? ""; }
		}

		public long LongValue
		{
			get
			{
				long l; double d;
				if (long.TryParse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
				return double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : 0;
			}
		}
	}

	public static class FirebaseRemoteConfig
	{
		public static ConfigSettings Settings = new ConfigSettings();
		public static Dictionary<string, object> serverValues = new Dictionary<string, object>();
		static Dictionary<string, object> defaults = new Dictionary<string, object>();
		static Dictionary<string, object> fetched, activated = new Dictionary<string, object>();
		static ConfigInfo info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Pending };

		public static ConfigInfo Info
		{
			get { return new ConfigInfo { LastFetchStatus = info.LastFetchStatus, LastFetchFailureReason = info.LastFetchFailureReason, FetchTime = info.FetchTime }; }
		}

		public static void SetDefaults(IDictionary<string, object> defaultsMap) { defaults = new Dictionary<string, object>(defaultsMap); }

		/// <summary>
		/// cacheExpiration is ignored here, unlike Firebase, which skips the server while the last
		/// fetch is younger than it.
		/// </summary>
		public static Task FetchAsync(TimeSpan cacheExpiration)
		{
			fetched = new Dictionary<string, object>(serverValues);
			info.LastFetchStatus = LastFetchStatus.Success;
			info.FetchTime = DateTime.Now;
			return Task.CompletedTask;
		}

		public static bool ActivateFetched()
		{
			if (fetched == null)
				return false;
			activated = fetched;
			fetched = null;
			return true;
		}

		public static ConfigValue GetValue(string key)
		{
			object v;
			if (activated.TryGetValue(key, out v) || defaults.TryGetValue(key, out v))
				return new ConfigValue(v);
			return new ConfigValue("");
		}
	}
}
