/// <summary>
/// Shows the level-up view's blocker through cLevelUpView.EnableBlocker when invoked.
/// </summary>
public class eScaleComplete : UnityEngine.MonoBehaviour 
{
	// Called from prefab
	public void ScaleComplete()
	{
		Singleton<cLevelUpView>.Instance.EnableBlocker ();
	}
}
