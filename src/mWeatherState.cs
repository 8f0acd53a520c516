/// <summary>
/// The weather over the player's kingdom, kept in GameData.WeatherState. The game's files read
/// nothing from it, so it holds nothing yet.
/// </summary>
public class mWeatherState
{
}
