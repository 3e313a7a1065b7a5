// Stand-in for the Google Play games plug-in's GooglePlaySavedGamesManager (saved games in the player's
// cloud). There is no server: snapshots are kept in memory by name with their data text;
// the cover image is served as a PNG file of its size (the engine stand-in draws nothing, so it is blank)
// from the system's temp folder. Results come at once; without a sign-in they fail.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
	public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;

	Dictionary<string, GP_Snapshot> snapshots = new Dictionary<string, GP_Snapshot>();

	static bool Connected { get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; } }

	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string spanshotData)
	{
		GP_SpanshotLoadResult result = new GP_SpanshotLoadResult();
		if (Connected)
		{
			string dir = Path.Combine(Path.GetTempPath(), "play-games-covers");
			Directory.CreateDirectory(dir);
			string cover = Path.Combine(dir, name + ".png");
			File.WriteAllBytes(cover, BlankPng(coverImage.width, coverImage.height));
			GP_SnapshotMeta meta = new GP_SnapshotMeta { CoverImageUrl = new Uri(cover).AbsoluteUri };
			snapshots[name] = result.Snapshot = new GP_Snapshot { meta = meta, stringData = spanshotData };
			result.IsSucceeded = true;
		}
		if (ActionGameSaveResult != null) ActionGameSaveResult(result);
	}

	public void LoadSpanshotByName(string name)
	{
		GP_SpanshotLoadResult result = new GP_SpanshotLoadResult();
		GP_Snapshot snapshot;
		if (Connected && snapshots.TryGetValue(name, out snapshot))
		{
			result.Snapshot = snapshot;
			result.IsSucceeded = true;
		}
		if (ActionGameSaveLoaded != null) ActionGameSaveLoaded(result);
	}

	// A black 8-bit grey PNG of that size.
	static byte[] BlankPng(int width, int height)
	{
		MemoryStream pixels = new MemoryStream();
		using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
		{
			byte[] row = new byte[width + 1];
			for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
		}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
		Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream s, string type, byte[] data)
	{
		byte[] body = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		uint crc = 0xFFFFFFFF;
		foreach (byte b in body)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
		}
		s.Write(BigEndian(data.Length));
		s.Write(body);
		s.Write(BigEndian((int)~crc));
	}

	static byte[] BigEndian(int v) { return new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
}

public class GP_SpanshotLoadResult
{
	public bool IsSucceeded;
	public GP_Snapshot Snapshot;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta;
	public string stringData;
}

public class GP_SnapshotMeta
{
	public string CoverImageUrl;
}
