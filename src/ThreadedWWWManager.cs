using System.Collections.Generic;
using UnityEngine;

// Owns the named ThreadedWWWQueues and drives each one from the main thread, so that every
// request's main-thread handlers fire.
public class ThreadedWWWManager : MonoBehaviour
{
	public const string NAME_ASSET_DOWNLOAD_ASSET_DOWNLOAD_HELPER = "AssetDownloadHelper";
	public const string NAME_CONTEST_DATA_DOWNLOADING_CONTENT = "ContestDataDownloadingContent";
	public const string NAME_GENERAL = "General";
	public const string NAME_IMG_DOWNLOADER_ONLINE_API_HELPER = "ImgDownloaderOnlineAPIHelper";

	static ThreadedWWWManager _instance;
	Dictionary<string, ThreadedWWWQueue> queues = new Dictionary<string, ThreadedWWWQueue>();

	public static ThreadedWWWManager instance
	{
		get
		{
			if (_instance == null)
				new GameObject("ThreadedWWWManager").AddComponent<ThreadedWWWManager>();
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public ThreadedWWWQueue GetQueueWithName(string queueName)
	{
		ThreadedWWWQueue queue;
		if (!queues.TryGetValue(queueName, out queue))
		{
			queue = new ThreadedWWWQueue(queueName);
			queues[queueName] = queue;
		}
		return queue;
	}

	public void AddToQueue(string queueName, ThreadedWWW www)
	{
		GetQueueWithName(queueName).AddToQueue(www);
	}

	public void PauseQueue(string queueName, bool isPause)
	{
		GetQueueWithName(queueName).Pause(isPause);
	}

	// MoveNext fires the finished request's main-thread handlers and sends the next one.
	void Update()
	{
		foreach (ThreadedWWWQueue queue in new List<ThreadedWWWQueue>(queues.Values))
		{
			if (!queue.IsInProgress && !queue.IsComplete && !queue.IsPaused)
				queue.MoveNext();
		}
	}
}
