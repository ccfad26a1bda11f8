// Stand-in for ZipUtil (native unzip plugin): extraction through System.IO.Compression.
using System.IO.Compression;

public class ZipUtil
{
	public static void Unzip(string zipFilePath, string location)
	{
		ZipFile.ExtractToDirectory(zipFilePath, location, true);
	}
}
