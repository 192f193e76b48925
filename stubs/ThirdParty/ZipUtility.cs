// Stands in for the zip plugin the game calls as ZipUtility (replays are downloaded as zip files):
// Unzip extracts every entry of a zip file into a folder, overwriting files already there.
public static class ZipUtility
{
	public static void Unzip(string zipFilePath, string location)
	{
		System.IO.Directory.CreateDirectory(location);
		System.IO.Compression.ZipFile.ExtractToDirectory(zipFilePath, location, true);
	}
}
