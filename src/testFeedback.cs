/*
 * Draws a debug overlay with Unity's immediate-mode GUI and keeps it alive across scene loads. The
 * left column's buttons log whether the loading view's camera is set, the names of top-level
 * objects and the loaded scene name. The right column shows each extra button only while its
 * static flag is true, and while stack is set it shows mesg and forwards it to NGUIDebug.
 */
using UnityEngine;
using Debug = DebugUtility.Debug;

public class testFeedback : MonoBehaviour 
{


	/// <summary>
	/// These are static, so any code can set the flags and the message without a reference to the
	/// component.
	/// </summary>
	public static string mesg = string.Empty;
	public static bool first;
	public static bool second;
	public static bool third;
	public static bool frt;
	public static bool fft;
	public static bool stack;

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{

		GUILayout.BeginArea(new Rect(0f,0f,Screen.width,Screen.height));
		GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();
				// Buttons are sized from the screen: on a 1280 by 720 screen, integer division
				// gives 182 by 72 pixels.
				if(GUILayout.Button("Get Active Camera",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					if(cLoadingView.Instance.refLoading.camera == null)				
						Debug.Log("hud camera");						
					else					
						Debug.Log("loading camera");
				}

				if(GUILayout.Button("open google with Escape",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					GameObject[] an = MonoBehaviour.FindObjectsOfType<GameObject>();
					foreach(GameObject di in an)
					{
						// Only parentless objects are logged, so each hierarchy's root name
						// appears once.
						if(di.transform.parent == null)
						Debug.Log(di.transform.root.name);
					}
				}

				if(GUILayout.Button("Email SNS",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					Debug.Log(Application.loadedLevelName);
				}

				if(GUILayout.Button("Email Warinc",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{

				}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();


				if(first)
				if(GUILayout.Button("Email F1",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					
				}

				if(second)
				if(GUILayout.Button("Email F2",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					
				}

				// OnGUI can run several times per frame, so mesg may be logged more than once each
				// frame.
				if(stack)
				{
					if(GUILayout.Button(mesg))
					{
						
					}

					NGUIDebug.Log(mesg);
				}


				if(third)
				if(GUILayout.Button("Email F3",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					
				}

				if(frt)
				if(GUILayout.Button("Email F4",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					
				}

				if(fft)
				if(GUILayout.Button("Email F5",GUILayout.Width(Screen.width/7),GUILayout.Height(Screen.height/10)))
				{
					
				}



			GUILayout.EndVertical();

			GUILayout.BeginVertical();

			GUILayout.EndVertical();

		GUILayout.EndHorizontal();
		GUILayout.EndArea();




		
	}
}
