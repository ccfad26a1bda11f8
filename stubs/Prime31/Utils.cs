// Stand-in for Prime31 Utils (P31RestKit): logObject writes the object to the log.
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) { Debug.Log(obj); }
	}
}
