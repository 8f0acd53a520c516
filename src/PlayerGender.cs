/// <summary>
/// The player's gender as the server stores it.
/// </summary>
public enum PlayerGender
{
	MALE = 1,
	FEMALE = 2
}
