using UnityEngine;

/// <summary>
/// The busy overlay of the hero selector, shown while a champion is being assigned: like
/// SNSLoader it covers the screen and blocks input, with its own look. Nothing creates it at
/// launch, so the first Show makes it.
/// </summary>
public class BRIVAVIKLoader : Singleton<BRIVAVIKLoader>
{
	/// <summary>
	/// The overlay's prefab in Resources.
	/// </summary>
	private const string LOADER_PREFAB = "BRIVAVIKLoader";

	private GameObject loader;

	protected BRIVAVIKLoader()
	{
	}

	public void Show()
	{
		if (loader == null)
		{
			loader = Instantiate(Resources.Load(LOADER_PREFAB)) as GameObject;
			loader.transform.parent = transform;
			loader.transform.localPosition = Vector3.zero;
			loader.transform.localScale = Vector3.one;
		}
		loader.SetActive(true);
	}

	/// <summary>
	/// Does nothing while the overlay was never shown.
	/// </summary>
	public void Hide()
	{
		if (loader != null)
		{
			loader.SetActive(false);
		}
	}
}
