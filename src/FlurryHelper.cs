/*
 * Static session-start and event-logging entry points; each method body is empty, so calls have no
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryHelper{

	public static void StartSession(string appId){
	}

	public static void LogEvent(string eventName){
	}



	public static void LogEvent(string eventName, params string[] properties){
	}


	public static void LogEvent(string eventName, Dictionary <string,string> pars){
	}



}
