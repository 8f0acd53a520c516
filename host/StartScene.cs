// The start scene, built as the game's scene file would hold it: what the code finds by name or as the one live
// instance at start. Rebuilt after Application.LoadLevel clears the scene.
using System;
using UnityEngine;
using UnityEngine.Headless;

namespace Host
{
	public static class StartScene
	{
		/// <summary>Builds the scene's objects; a component the game does not hold yet is left out.</summary>
		public static void Build(string level)
		{
			GameObject uiRoot = StandIn.SceneObject("UI Root");
			Add(uiRoot, "UIRoot");
			GameObject camera = StandIn.SceneObject("Camera");
			camera.transform.parent = uiRoot.transform;
			camera.AddComponent<Camera>();
			Add(camera, "UICamera");

			Add(StandIn.SceneObject("Loading"), "rLoading");
			Add(StandIn.SceneObject("HUD"), "rHUD");
			Add(StandIn.SceneObject("PlaylistController"), "DarkTonic.MasterAudio.PlaylistController");
			Add(StandIn.SceneObject("App"), "eAppState");
		}

		static void Add(GameObject go, string typeName)
		{
			Type type = Type.GetType(typeName + ", Game") ?? Type.GetType(typeName + ", UnityStandIns");
			if (type != null) go.AddComponent(type);
		}
	}
}
