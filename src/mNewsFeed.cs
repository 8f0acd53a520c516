/// <summary>
/// A news entry kept on the device in GameData.NewsFeed; cData saves it to and loads it from the
/// "NEWS.FEED.*" player preferences. Category 1 is news from a Facebook friend (FacebookID and the
/// friend's name); category 2 is about an object, whose name goes in OpponenetName.
/// </summary>
public class mNewsFeed
{
	public string NewsID { get; set; }

	public bool IsRead { get; set; }

	public bool IsShown { get; set; }

	/// <summary>
	/// Gets/Sets the kind of news: 1 Facebook, 2 object.
	/// </summary>
	public int NewsCategory { get; set; }

	public string FacebookID { get; set; }

	/// <summary>
	/// Gets/Sets the Facebook friend's name (category 1) or the object's name (category 2).
	/// </summary>
	public string OpponenetName { get; set; }
}
