/// <summary>
/// A file's body as DCFileManager keeps it in memory; writeCacheFile saves whatever FileBody holds.
/// </summary>
public class DCFileData {
	public object FileBody;
}
