using System.IO;

/// <summary>
/// File helpers.
/// </summary>
public static class IOUtils
{
	/// <summary>
	/// Writes the text to the file, making its folder when missing and replacing the file when present.
	/// </summary>
	public static void WriteFile(string path, string text)
	{
		string folder = Path.GetDirectoryName(path);
		if(!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
		File.WriteAllText(path, text);
	}
}
