// Stand-in for Master Audio (headless): records what is played; a sound finishes after its length on the virtual clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Headless;

namespace DarkTonic.MasterAudio
{
	/// <summary>One played sound, as recorded in MasterAudio.PlayedSounds.</summary>
	public sealed class PlayedSound
	{
		public string Group;
		public string Variation;
		public float Volume;
		public float StartTime;
		public float EndTime;
	}

	/// <summary>The scene's audio manager. Its members are static, as in Master Audio.</summary>
	public class MasterAudio : MonoBehaviour
	{
		/// <summary>
		/// The length of every variation: there are no audio clips headless, so every sound lasts
		/// this plain fixed time.
		/// </summary>
		public const float VariationLength = 2f;

		/// <summary>Every sound played, oldest first (for the player and tests).</summary>
		public static readonly List<PlayedSound> PlayedSounds = new List<PlayedSound>();

		public static SystemLanguage DynamicLanguage { get; set; } = SystemLanguage.English;
		public static bool MixerMuted { get; set; }
		public static float PlaylistMasterVolume { get; set; } = 1f;

		static readonly Dictionary<string, SoundGroupVariation> variations = new Dictionary<string, SoundGroupVariation>();
		static readonly List<(SoundGroupVariation variation, PlayedSound sound)> playing = new List<(SoundGroupVariation, PlayedSound)>();

		static MasterAudio()
		{
			Loop.AddTicker(Tick);
			Loop.OnReset(() =>
			{
				PlayedSounds.Clear();
				variations.Clear();
				playing.Clear();
				DynamicLanguage = SystemLanguage.English;
				MixerMuted = false;
				PlaylistMasterVolume = 1f;
			});
		}

		/// <summary>
		/// Plays the named variation of the group (the group's own name when none is given) after
		/// delaySoundTime seconds; it finishes VariationLength seconds later and raises its SoundFinished.
		/// Playing a variation that is still playing starts it again.
		/// </summary>
		public static PlaySoundResult PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f,
			string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
		{
			string name = string.IsNullOrEmpty(variationName) ? sType : variationName;
			string key = sType + "/" + name;
			if (!variations.TryGetValue(key, out SoundGroupVariation variation))
				variations[key] = variation = new SoundGroupVariation(sType, name);

			playing.RemoveAll(p => p.variation == variation);
			float start = Time.time + delaySoundTime;
			var sound = new PlayedSound { Group = sType, Variation = name, Volume = volumePercentage, StartTime = start, EndTime = start + VariationLength };
			PlayedSounds.Add(sound);
			playing.Add((variation, sound));
			return new PlaySoundResult(variation);
		}

		/// <summary>Stops every playing variation of the group; a stopped sound has finished.</summary>
		public static void StopAllOfSound(string sType)
		{
			foreach (var p in playing.ToArray())
			{
				if (p.variation.GroupName != sType) continue;
				playing.Remove(p);
				p.sound.EndTime = Time.time;
				p.variation.Finish();
			}
		}

		/// <summary>Drops the SoundFinished subscribers of every variation.</summary>
		public static void UnsubscribeFromAllVariations()
		{
			foreach (SoundGroupVariation v in variations.Values) v.ClearSubscribers();
		}

		public static float GetVariationLength(string sType, string variationName) => VariationLength;

		/// <summary>Sets the volume of the named playlist controller (at once: fades take no time headless).</summary>
		public static void FadePlaylistToVolume(string playlistControllerName, float targetVolume, float fadeTime)
		{
			PlaylistController controller = PlaylistController.InstanceByName(playlistControllerName, true);
			if (controller != null) controller.PlaylistVolume = targetVolume;
		}

		static void Tick()
		{
			float now = Time.time;
			foreach (var p in playing.ToArray())
			{
				if (p.sound.EndTime > now) continue;
				playing.Remove(p);
				p.variation.Finish();
			}
		}
	}

	/// <summary>What PlaySound answers.</summary>
	public class PlaySoundResult
	{
		internal PlaySoundResult(SoundGroupVariation variation) { ActingVariation = variation; }

		public bool SoundScheduled => ActingVariation != null;
		public SoundGroupVariation ActingVariation { get; private set; }
	}

	/// <summary>One variation of a sound group.</summary>
	public class SoundGroupVariation
	{
		public delegate void SoundFinishedEventHandler();

		/// <summary>Raised once when the current play of this variation ends; subscribers are then dropped.</summary>
		public event SoundFinishedEventHandler SoundFinished;

		internal SoundGroupVariation(string group, string name) { GroupName = group; VariationName = name; }

		public string GroupName { get; }
		public string VariationName { get; }

		internal void ClearSubscribers() => SoundFinished = null;

		internal void Finish()
		{
			SoundFinishedEventHandler handlers = SoundFinished;
			SoundFinished = null;
			handlers?.Invoke();
		}
	}
}
