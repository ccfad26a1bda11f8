// Stand-in for the Prime31 plugins' native-to-Unity messages: answers reach the managers on the next frame, as on the device.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class P31Dispatcher : MonoBehaviour
	{
		static P31Dispatcher instance;
		static readonly Queue<Action> pending = new Queue<Action>();

		public static void post(Action a)
		{
			if (!instance)
			{
				var go = new GameObject("P31Dispatcher");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<P31Dispatcher>();
			}
			pending.Enqueue(a);
		}

		void Update()
		{
			for (int n = pending.Count; n > 0; n--)
				pending.Dequeue()();
		}
	}
}
