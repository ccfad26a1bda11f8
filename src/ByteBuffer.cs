/*
 * Keeps named files' bytes packed end to end in one static byte array so they can be fetched again
 * without rereading the disk. AddBytes appends the data and records each name's start and length
 * in a BufferByteObject, GetBytes copies that range back out, and RemoveBytes closes the gap and
 * shifts later offsets down. SetSize has to come before Initialize; until Initialize runs, the
 * add, query, remove and expand calls do nothing or return null or false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)] public static class ByteBuffer
{
	private static byte[] buffer;
	private static List<BufferByteObject> bufferedObjects = new List<BufferByteObject>();
	private static int currentEndIndex;

	/// <summary>
	/// Size is in megabytes: the default 100 becomes 100 * 1024 * 1024 = 104,857,600 bytes at
	/// Initialize.
	/// </summary>
	private static int _size = 100;
	public static int Size
	{
		get
		{
			return ByteBuffer._size;
		}
		private set
		{
			ByteBuffer._size = value;
		}
	}

	/// <summary>
	/// Growth step in megabytes, used by each ExpandBufferInternal call.
	/// </summary>
	private static int _expandSize = 25;

	/// <summary>
	/// Measured against the end of stored data, not the capacity: 50 MB stored in a 100 MB buffer
	/// gives 50.
	/// </summary>
	public static float UsedPercent
	{
		get
		{
			return (float)ByteBuffer.currentEndIndex / (float)ByteBuffer.buffer.Length * 100f;
		}
	}

	public static float FreePercent
	{
		get
		{
			return 100f - ByteBuffer.UsedPercent;
		}
	}

	public static bool _isInited = false;

	/// <summary>
	/// Ignored once Initialize has run, because the array is already allocated at the old size.
	/// </summary>
	public static void SetSize(int size)
	{
		if (ByteBuffer._isInited)
		{
			return;
		}
		ByteBuffer.Size = size;
	}

	public static void Initialize()
	{
		if (ByteBuffer._isInited)
		{
			return;
		}
		ByteBuffer._isInited = true;
		ByteBuffer.buffer = new byte[ByteBuffer.Size * 1024 * 1024];
	}

	public static void AddBytes(string fileName, byte[] bytes)
	{
		if (!ByteBuffer._isInited)
		{
			return;
		}
		if (bytes == null || bytes.Length < 1)
		{
			return;
		}
		// Grows in whole steps until the data fits. For example, a 60 MB file at an end index of
		// 90 MB in a 100 MB buffer needs two 25 MB expansions, to 150 MB.
		while (ByteBuffer.currentEndIndex + bytes.Length > ByteBuffer.buffer.Length)
		{
			ByteBuffer.ExpandBufferInternal();
		}
		// A name added twice gets two entries, and lookups by name find the first one.
		BufferByteObject item = new BufferByteObject(fileName, ByteBuffer.currentEndIndex, bytes.Length);
		ByteBuffer.bufferedObjects.Add(item);
		Array.Copy(bytes, 0, ByteBuffer.buffer, ByteBuffer.currentEndIndex, bytes.Length);
		ByteBuffer.currentEndIndex += bytes.Length;
	}

	public static bool HasBytes(string fileName)
	{
		if (!ByteBuffer._isInited)
		{
			return false;
		}
		BufferByteObject bufferByteObject = ByteBuffer.GetBufferByteObject(fileName);
		return bufferByteObject != null && bufferByteObject.length > 0;
	}

	public static byte[] GetBytes(string fileName, bool autoAddIfNotExists = false)
	{
		if (!ByteBuffer._isInited)
		{
			return null;
		}
		BufferByteObject bufferByteObject = ByteBuffer.GetBufferByteObject(fileName);
		if (bufferByteObject == null || bufferByteObject.length == 0)
		{
			// A missing or unreadable file makes ReadFile return null, so AddBytes stores nothing
			// and the recursive call returns null. Passing false stops any further recursion.
			if (autoAddIfNotExists)
			{
				ByteBuffer.AddBytes(fileName, ByteBuffer.ReadFile(fileName));
				return ByteBuffer.GetBytes(fileName, false);
			}
			return null;
		}
		byte[] array = new byte[bufferByteObject.length];
		Array.Copy(ByteBuffer.buffer, bufferByteObject.startIndex, array, 0, bufferByteObject.length);
		return array;
	}

	public static void RemoveBytes(string fileName)
	{
		if (!ByteBuffer._isInited)
		{
			return;
		}
		BufferByteObject bufferByteObject = ByteBuffer.GetBufferByteObject(fileName);
		if (bufferByteObject == null || bufferByteObject.length == 0)
		{
			return;
		}
		// The array is rebuilt without the removed range, so its capacity shrinks by that length.
		// With A at 0 (10 bytes), B at 10 (5) and C at 15 (20), removing B moves C's start to 10
		// and the end index from 35 to 30.
		byte[] head = new byte[bufferByteObject.startIndex];
		Array.Copy(ByteBuffer.buffer, 0, head, 0, head.Length);
		byte[] tail = new byte[ByteBuffer.buffer.Length - bufferByteObject.startIndex - bufferByteObject.length];
		Array.Copy(ByteBuffer.buffer, bufferByteObject.startIndex + bufferByteObject.length, tail, 0, tail.Length);
		ByteBuffer.buffer = head.Concat(tail).ToArray<byte>();
		ByteBuffer.currentEndIndex -= bufferByteObject.length;
		ByteBuffer.bufferedObjects.Remove(bufferByteObject);
		foreach (BufferByteObject other in ByteBuffer.bufferedObjects)
		{
			if (other.startIndex > bufferByteObject.startIndex)
			{
				other.startIndex -= bufferByteObject.length;
			}
		}
	}

	private static BufferByteObject GetBufferByteObject(string fileName)
	{
		return ByteBuffer.bufferedObjects.Find((BufferByteObject x) => x.name == fileName);
	}

	public static void ExpandBuffer(int increment)
	{
		// Uses the caller's increment, in megabytes, for one expansion and then restores the
		// default step.
		int expandSize = ByteBuffer._expandSize;
		ByteBuffer._expandSize = increment;
		ByteBuffer.ExpandBufferInternal();
		ByteBuffer._expandSize = expandSize;
	}

	private static void ExpandBufferInternal()
	{
		if (!ByteBuffer._isInited)
		{
			return;
		}
		Array.Resize<byte>(ref ByteBuffer.buffer, ByteBuffer.buffer.Length + ByteBuffer._expandSize * 1024 * 1024);
	}

	/// <summary>
	/// Any read failure is turned into null, which AddBytes treats as nothing to add.
	/// </summary>
	private static byte[] ReadFile(string fileName)
	{
		byte[] result;
		try
		{
			if (File.Exists(fileName))
			{
				byte[] array = File.ReadAllBytes(fileName);
				result = array;
			}
			else
			{
				result = null;
			}
		}
		catch
		{
			result = null;
		}
        return result;
    }
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)] public class BufferByteObject
{
	public string name;
	public int startIndex;
	public int length;

	public BufferByteObject(string name)
	{
		this.name = name;
	}

	public BufferByteObject(string name, int startIndex, int length) : this(name)
	{
		this.startIndex = startIndex;
		this.length = length;
	}
}
