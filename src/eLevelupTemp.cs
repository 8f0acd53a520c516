/// <summary>
/// On click, asks cLevelUp to check experience and request a level-up.
/// </summary>
public class eLevelupTemp : UnityEngine.MonoBehaviour {
	public void OnClick()
	{
		Singleton<cLevelUp>.Instance.CheckForLevelUp();
	}
}
