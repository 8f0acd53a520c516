/// <summary>
/// Constants of the loading that runs from launch to the main screen.
/// </summary>
public class kLoading
{
	/// <summary>
	/// The phases of the loading, in the order they run. None lasts from launch until the
	/// connection with the server is made; DownloadSplash is the first phase after it, and
	/// LoadingCompleted the last: the main screen is up and the back key works.
	/// </summary>
	public enum LOADING_PHASE
	{
		None,
		DownloadSplash,
		DownloadNewContents,
		LoadIso,
		FinalizeLoading,
		LoadingCompleted
	}
}
