/*
 * Drives one AudioSource. Play starts a clip at once and drops anything queued, AddNextPlayClip
 * queues a clip with its loop flag, and Update starts a queued clip whenever the source is not
 * playing. Clips and loop flags sit in two parallel lists that every method adds to, removes from
 * or clears together, so equal indices always belong to the same entry.
 */
using System.Collections.Generic;
using SyroLio.Core;
using UnityEngine;


[RequireComponent(typeof(AudioSource))]
public class SoundManagerElement : MonoScheduledBehaviour
{
    [SerializeField]
    private AudioSource _audioSource;

    private readonly List<bool> _nextElementLooping;
    private readonly List<AudioClip> _nextAudioClip;

    public SoundManagerElement()
    {
        _nextAudioClip = new List<AudioClip>();
        _nextElementLooping = new List<bool>();
    }

    protected override void Update()
    {
        base.Update();

        if (IsNeedPlayNextClip())
        {
            // The last added entry is taken first: queue A and then B, and B plays before A.
            int lastIndex = _nextAudioClip.Count - 1;
            
            _audioSource.clip = _nextAudioClip[lastIndex];
            _audioSource.loop = _nextElementLooping[lastIndex];

            _nextAudioClip.RemoveAt(lastIndex);
            _nextElementLooping.RemoveAt(lastIndex);
            _audioSource.Play();
        }

    }

    public void Play(AudioClip clip, bool wihtLoop)
    {
        _audioSource.loop = wihtLoop;
        _audioSource.clip = clip;
        _nextAudioClip.Clear();
        _nextElementLooping.Clear();
        _audioSource.Play();
    }

    public void AddNextPlayClip(AudioClip clip, bool withLoop)
    {
        _nextAudioClip.Add(clip);
        _nextElementLooping.Add(withLoop);
    }

    public void StopPlaying()
    {
        _audioSource.Stop();
        _audioSource.clip = null;
        _nextAudioClip.Clear();
        _nextElementLooping.Clear();
    }

    /// <summary>
    /// True when the source has no clip or is not playing, and nothing is queued.
    /// </summary>
    public bool IsSourceFree { get { return (_audioSource.clip == null || !_audioSource.isPlaying) && _nextAudioClip.Count == 0; } }
	public float Volume { get { return _audioSource.volume; } set { _audioSource.volume = value; } }

    private bool IsNeedPlayNextClip()
    {
        return !_audioSource.isPlaying && _nextAudioClip.Count > 0;
    }
}
