using System.Collections.Generic;
using SyroLio.Core;
using SyroLio.UI;
using UnityEngine;

/// <summary>
/// Plays the music on one element and the effects on a pool of free elements. The on/off
/// choices are kept in PlayerPrefs, so they hold across runs.
/// </summary>
public sealed class SoundManager : MonoSingleton<SoundManager>
{
	private const string kSoundEffectKey = "IsSoundEffectEnabled";
	private const string kBackgroundMusicKey = "IsBackgroundMusicEnabled";
	private const string kTapEffect = "Tap";

	private readonly List<SoundManagerElement> _effects = new List<SoundManagerElement>();
	private SoundManagerElement _music;

	protected override void Init()
	{
		base.Init();
		_music = CreateElement();
		_music.Volume = IsBackgroundMusicEnabled ? 1f : 0f;
	}

	public bool IsSoundEffectEnabled
	{
		get { return PlayerPrefs.GetInt(kSoundEffectKey, 1) == 1; }
		set
		{
			PlayerPrefs.SetInt(kSoundEffectKey, value ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Off mutes the music; it keeps playing silently, so turning it on resumes it.
	/// </summary>
	public bool IsBackgroundMusicEnabled
	{
		get { return PlayerPrefs.GetInt(kBackgroundMusicKey, 1) == 1; }
		set
		{
			PlayerPrefs.SetInt(kBackgroundMusicKey, value ? 1 : 0);
			PlayerPrefs.Save();
			_music.Volume = value ? 1f : 0f;
		}
	}

	public void PlayTapEffect()
	{
		PlayEffect(kTapEffect, false);
	}

	public void PlayEffect(SoundEffect effect, bool loop = false)
	{
		PlayEffect(effect.ToString(), loop);
	}

	public void PlayMusic(MusicTheme theme, bool loop = true)
	{
		_music.Play(LoadClip("Music/" + theme), loop);
	}

	/// <summary>
	/// The theme loops after the music playing now ends.
	/// </summary>
	public void AddNextMusicTheme(MusicTheme theme)
	{
		_music.AddNextPlayClip(LoadClip("Music/" + theme), true);
	}

	public void StopMusic()
	{
		_music.StopPlaying();
	}

	private void PlayEffect(string effectName, bool loop)
	{
		if (!IsSoundEffectEnabled)
		{
			return;
		}
		SoundManagerElement element = _effects.Find(item => item.IsSourceFree);
		if (element == null)
		{
			element = CreateElement();
			_effects.Add(element);
		}
		element.Play(LoadClip("Effects/" + effectName), loop);
	}

	private SoundManagerElement CreateElement()
	{
		SoundManagerElement element = PrefabFactory.CreateInstance<SoundManagerElement>();
		element.transform.SetParent(transform, false);
		return element;
	}

	private static AudioClip LoadClip(string clipName)
	{
		return (AudioClip)Resources.Load("Sounds/" + clipName, typeof(AudioClip));
	}
}
