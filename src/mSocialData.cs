/// <summary>
/// One row of the Hall of Legends leaderboards, filled by mHallOfLegendsData. An alliance row uses
/// the Facebook fields for the alliance (FacebookID its id, FacebookName its name), PlayerName for
/// its leader and PlayerMobSize for its member count; a player row uses the Player fields and its
/// alliance's name and points.
/// </summary>
public class mSocialData
{
	public string FacebookID { get; set; }

	public string FacebookName { get; set; }

	public string PlayerName { get; set; }

	public int PlayerLevel { get; set; }

	public int PlayerExperience { get; set; }

	public int PlayerMobSize { get; set; }

	public int PlayerAttackScore { get; set; }

	public int PlayerDefenseScore { get; set; }

	public int PlayerRaidScore { get; set; }

	public int PlayerHitListScore { get; set; }

	public int PlayerHonorPoints { get; set; }

	public string GuildName { get; set; }

	public int GuildWarPoints { get; set; }

	public int GuildHonorPoints { get; set; }

	/// <summary>
	/// Gets/Sets how the alliance takes members: "1" open, "2" by request, "3" closed.
	/// </summary>
	public string GuildStatus { get; set; }
}
