/*
 * Shows and closes an inline web view placed over three UI anchor transforms. The static
 * constructor reads the Android display density once. MakeRect projects the anchors through the UI
 * camera, flips y to a top-left origin and divides by that density, and ShowWebView passes the
 * rounded rectangle to EtceteraAndroid.
 */
using System;
using UnityEngine;

// This is Android only functionality. Optimally, the WebView class would also have an iOS
// implementation and this one would be moved to the Android folder. However at the time I
// did this, WebView only had an Android implementation. So I'm leaving what's already here.
public class WebView
{
	public struct IntRect
	{
		public int x;
		public int y;
		public int width;
		public int height;
	}

	/// <summary>
	/// This is set only by the static constructor and stays 0 when the platform check returns
	/// early.
	/// </summary>
	private static float _density;

	static WebView()
	{
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return;
		}
		// The chain goes from UnityPlayer.currentActivity to getWindowManager to
		// getDefaultDisplay, then getMetrics fills a fresh DisplayMetrics whose density field is
		// read. The using blocks dispose each Java reference.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (new AndroidJavaClass("android.util.DisplayMetrics"))
			{
				using (AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.util.DisplayMetrics", new object[0]))
				{
					using (AndroidJavaObject androidJavaObject2 = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						using (AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>("getWindowManager", new object[0]))
						{
							using (AndroidJavaObject androidJavaObject4 = androidJavaObject3.Call<AndroidJavaObject>("getDefaultDisplay", new object[0]))
							{
								androidJavaObject4.Call("getMetrics", new object[]
								{
									androidJavaObject
								});
								_density = androidJavaObject.Get<float>("density");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The three transforms mark the view's top-left, top-right and bottom-left corners.
	/// </summary>
	public static void ShowWebView(string url, Transform topLeft, Transform topRight, Transform bottomLeft, UICamera uiCamera)
	{
		IntRect intRect = MakeRect(topLeft, topRight, bottomLeft, uiCamera);
		EtceteraAndroid.inlineWebViewShow(url, intRect.x, intRect.y, intRect.width, intRect.height);
	}

	public static void CloseWebView()
	{
		EtceteraAndroid.inlineWebViewClose();
	}

	// Convert unity position to android
	private static IntRect MakeRect(Transform topLeft, Transform topRight, Transform bottomLeft, UICamera camera)
	{
		Vector3 positionTopLeft = camera.camera.WorldToScreenPoint(topLeft.position);
		Vector3 positionTopRight = camera.camera.WorldToScreenPoint(topRight.position);
		Vector3 positionBottomLeftCorner = camera.camera.WorldToScreenPoint(bottomLeft.position);
		
		// Screen points measure y up from the bottom, so subtracting from Screen.height gives y
		// down from the top.
		positionTopLeft.y = Screen.height - positionTopLeft.y;
		positionTopRight.y = Screen.height - positionTopRight.y;
		positionBottomLeftCorner.y = Screen.height - positionBottomLeftCorner.y;

		float density = _density;

		// For example, density 2, a flipped top-left at (100, 300), a top-right x of 500 and a
		// bottom-left y of 700 give x 50, y 150, width 200 and height 200.
		return new IntRect
		{
			x = Mathf.RoundToInt(positionTopLeft.x / density),
			y = Mathf.RoundToInt(positionTopLeft.y / density),
			width = Mathf.RoundToInt(positionTopRight.x / density - positionTopLeft.x / density),
			height = Mathf.RoundToInt(positionBottomLeftCorner.y / density - positionTopLeft.y / density)
		};
	}
}
