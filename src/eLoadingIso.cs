/*
 * Initializes cIso, then cHUD, when this component starts.
 */
using UnityEngine;

public class eLoadingIso : MonoBehaviour 
{

	void Start () 
	{
		Singleton<cIso>.Instance.Initialize();
		Singleton<cHUD>.Instance.Initialize();
	}
}
