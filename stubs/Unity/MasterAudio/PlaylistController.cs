// Stand-in for Master Audio's PlaylistController (headless): the scene's music player, keeping what it plays.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	/// <summary>A music player in the scene, found by the name of its GameObject.</summary>
	public class PlaylistController : MonoBehaviour
	{
		static readonly List<PlaylistController> instances = new List<PlaylistController>();

		/// <summary>The playlist chosen last (null before any).</summary>
		public string PlaylistName;
		public bool IsPlaying;
		public float PlaylistVolume = 1f;

		void Awake()
		{
			if (!instances.Contains(this)) instances.Add(this);
		}

		/// <summary>The live controller whose GameObject has this name; null (and an error logged if asked) when none.</summary>
		public static PlaylistController InstanceByName(string playlistControllerName, bool errorIfNotFound = true)
		{
			instances.RemoveAll(c => c == null);
			foreach (PlaylistController c in instances)
				if (c.gameObject.name == playlistControllerName) return c;
			if (errorIfNotFound) Debug.LogError("Could not find Playlist Controller '" + playlistControllerName + "'.");
			return null;
		}

		public bool ChangePlaylist(string playlistName, bool playFirstClip = true)
		{
			PlaylistName = playlistName;
			IsPlaying = playFirstClip;
			return true;
		}

		public void StopPlaylist(bool onlyFadingClip = false)
		{
			IsPlaying = false;
		}
	}
}
