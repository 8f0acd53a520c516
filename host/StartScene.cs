// The start scene, built as the game's scene file would hold it: what the code finds by name or as the one live
// instance at start. Rebuilt after Application.LoadLevel clears the scene.
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Headless;

namespace Host
{
	public static class StartScene
	{
		/// <summary>
		/// Builds the scene's objects:
		/// <code>
		/// UIRoot (UIRoot)                     the game's UI
		///   Camera (Camera, UICamera)         UICamera.mainCamera: dialogs go under it
		///     HUD (rHUD)                      the HUD, found by name; the More tray (moreBtnSubset) and offer icon start hidden
		///     Dialogs (rDialogs)              where the small dialogs go; it holds their prefabs; its blocker starts hidden
		/// LoadingUIRoot (UIRoot)              the loading screen, rLoading.UIRoot: destroyed when loading ends
		///   Camera (Camera, UICamera)         rLoading.camera: dialogs of the loading go under it
		///     Loading (rLoading)              found by name; splashes, bar and texts under it
		/// World (refWorld)                    the iso world's views, cameras and gestures (gState.world)
		/// MasterAudio (MasterAudio)
		///   PlaylistController                the music, found by this name
		/// App (eAppState)                     its Start launches the game
		/// </code>
		/// The main UI root comes first, so its camera is UICamera.mainCamera.
		/// </summary>
		public static void Build(string level)
		{
			Scene.loadedLevelName = level;

			GameObject uiRoot = StandIn.SceneObject("UIRoot");
			uiRoot.AddComponent<UIRoot>();
			GameObject camera = MakeCamera(uiRoot);
			rHUD hud = Child<rHUD>(camera, "HUD");
			// The More button's tray starts closed, holding the buttons it shows; the stats badge is on its button.
			foreach (GameObject button in new[] { hud.inventoryBtn, hud.vaultBtn, hud.statBtn, hud.settingBtn, hud.weChatBtn })
				button.transform.parent = hud.moreBtnSubset.transform;
			hud.statsNotification.transform.parent = hud.statBtn.transform;
			hud.statsNotificationLabel.transform.parent = hud.statsNotification.transform;
			hud.moreBtnSubset.SetActive(false);
			// The offer icon shows only when there is an offer; the menu blocker and the quest arrow when a step asks.
			hud.offerIcon.SetActive(false);
			hud.menuBlocker.SetActive(false);
			hud.selectJobArrow.SetActive(false);
			rDialogs dialogs = Child<rDialogs>(camera, "Dialogs");
			// The blocker behind a dialog shows only while a dialog does.
			dialogs.dlgBlocker.SetActive(false);
			// Prefabs the scene refers to, not objects of the scene: each named after the reference class it holds.
			dialogs.sellBuyDlg = Prefab(dialogs.sellBuyDlg, "SellBuyDlg");
			dialogs.sellObjectDlg = Prefab(dialogs.sellObjectDlg, "SellObjectDlg");
			dialogs.needCurrencyDlg = Prefab(dialogs.needCurrencyDlg, "NeedCurrency");
			dialogs.vaultDlg = Prefab(dialogs.vaultDlg, "VaultDlg");

			GameObject loadingRoot = StandIn.SceneObject("LoadingUIRoot");
			loadingRoot.AddComponent<UIRoot>();
			GameObject loadingCamera = MakeCamera(loadingRoot);
			rLoading loading = Child<rLoading>(loadingCamera, "Loading");
			// The loading screen's root and camera are the objects above it, not parts of it.
			UnityEngine.Object.DestroyImmediate(loading.UIRoot);
			loading.UIRoot = loadingRoot;
			UnityEngine.Object.DestroyImmediate(loading.camera);
			loading.camera = loadingCamera;
			// The bar starts empty.
			loading.LoadingBar.value = 0f;

			StandIn.SceneObject("World").AddComponent<refWorld>();

			GameObject masterAudio = StandIn.SceneObject("MasterAudio");
			masterAudio.AddComponent<MasterAudio>();
			GameObject playlist = StandIn.SceneObject("PlaylistController");
			playlist.transform.parent = masterAudio.transform;
			playlist.AddComponent<PlaylistController>();

			StandIn.SceneObject("App").AddComponent<eAppState>();
		}

		static GameObject MakeCamera(GameObject root)
		{
			GameObject camera = StandIn.SceneObject("Camera");
			camera.transform.parent = root.transform;
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();
			return camera;
		}

		static GameObject Prefab(GameObject filled, string name)
		{
			UnityEngine.Object.DestroyImmediate(filled);
			return StandIn.Prefab(name);
		}

		static T Child<T>(GameObject parent, string name) where T : Component
		{
			GameObject go = StandIn.SceneObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
