using UnityEngine;

/// <summary>
/// The busy overlay: a spinner over the whole screen that blocks input while a request or a long
/// step runs. Create makes it once at launch, hidden; Show and Hide switch it on and off.
/// </summary>
public class SNSLoader : Singleton<SNSLoader>
{
	/// <summary>
	/// The overlay's prefab in Resources.
	/// </summary>
	private const string LOADER_PREFAB = "SNSLoader";

	private GameObject loader;

	protected SNSLoader()
	{
	}

	/// <summary>
	/// Makes the overlay, hidden, under this object, which outlives scene loads. A second call
	/// keeps the overlay already made.
	/// </summary>
	public void Create()
	{
		if (loader == null)
		{
			loader = Instantiate(Resources.Load(LOADER_PREFAB)) as GameObject;
			loader.transform.parent = transform;
			loader.transform.localPosition = Vector3.zero;
			loader.transform.localScale = Vector3.one;
		}
		loader.SetActive(false);
	}

	public void Show()
	{
		// Hide and Show may come before Create, e.g. from the crash handler at launch; there is
		// nothing to switch then.
		if (loader != null)
		{
			loader.SetActive(true);
		}
	}

	public void Hide()
	{
		if (loader != null)
		{
			loader.SetActive(false);
		}
	}

	/// <summary>
	/// True while the overlay is shown; the back key does nothing then.
	/// </summary>
	public bool IsActive()
	{
		return loader != null && loader.activeSelf;
	}
}
