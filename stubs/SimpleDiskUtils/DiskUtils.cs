// Stand-in for SimpleDiskUtils: free space in MB of the drive holding the app's data folder, through DriveInfo.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public class DiskUtils
	{
		public static int CheckAvailableSpace(bool isExternalStorage = true)
		{
			return (int)(new DriveInfo(Path.GetFullPath(Application.persistentDataPath)).AvailableFreeSpace / (1024 * 1024));
		}
	}
}
