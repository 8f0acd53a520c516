using UnityEngine;

/// <summary>
/// Base of the game's controllers and of the scene components reached as the one live instance.
/// Instance returns the live T in the scene, or makes one on a new object named after T. Derived
/// classes keep their constructors protected, so T is only ever made through Unity.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a closed dialog is found again.
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject singleton = new GameObject(typeof(T).ToString());
					instance = singleton.AddComponent<T>();
					DontDestroyOnLoad(singleton);
				}
			}
			return instance;
		}
	}
}
