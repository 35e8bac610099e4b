/*
 * Plays background music through the one AudioSource on the manager's GameObject, and plays every
 * other clip on a new GameObject with its own AudioSource. Both paths build a DOTween sequence
 * that starts playback, waits one pass of the clip, runs the caller's callback and then cleans up.
 * Live sequences are kept in a list and spawned objects in a dictionary keyed by instance ID, so
 * StopAllSound can destroy and kill them. Pausing, resuming and fading the music all go through
 * the private PauseBgm, which does nothing while no track is recorded.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Com.Mimedor.Unity.Core;

namespace Com.Mimedor.Unity.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioManager : XSingleton<AudioManager>
    {
        private AudioSource _cacheAudioSource;
        /// <summary>
        /// Fetches the AudioSource that RequireComponent puts on this object once, then reuses the
        /// cached reference.
        /// </summary>
        private AudioSource Source
        {
            get
            {
                if (_cacheAudioSource == null)
                {
                    _cacheAudioSource = GetComponent<AudioSource>();
                }
                return _cacheAudioSource;
            }
        }

        private AudioClip _bgm;
        private Sequence _bgmSequence;
        public AudioClip Bgm => _bgm;
        
        /// <summary>
        /// A new call does not kill the previous track's sequence, so that sequence's callback
        /// still fires after its wait, but its end step leaves _bgm alone because _bgmSequence now
        /// points at the newer sequence.
        /// </summary>
        public AudioSource PlayBgm(AudioClip clip, bool loop = true, float volume = 1f, float pitch = 1f, Action callback = null)
        {
            _bgm = clip;
            Source.clip = clip;
            Source.volume = volume;
            Source.pitch = pitch;
            Source.loop = loop;

            var sequence = DOTween.Sequence();
            _bgmSequence = sequence;
            sequence.AppendCallback(() => { Source.Play(); });
            // The wait is one pass of the clip at this pitch (its length divided by the pitch), so
            // the callback fires once after one pass even when the track loops.
            sequence.AppendInterval(clip.length / Mathf.Abs(pitch));
            sequence.AppendCallback(() => { callback?.Invoke(); });
            sequence.AppendCallback(() =>
            {
                _sequenceList.Remove(sequence);
                // Only the latest PlayBgm's end drops the track; the clip is the caller's, not destroyed.
                if (loop || _bgmSequence != sequence)
                {
                    return;
                }
                _bgm = null;
            });
            
            // The sequence is kept until it ends so StopAllSound can kill it before its callbacks run.
            _sequenceList.Add(sequence);
            return Source;
        }
        
        public void PauseBgm(bool fade = false, float fadeDuration = 1f)
        {
            PauseBgm(true, fade, fadeDuration);
        }

        public void ResumeBgm(bool fade = false, float fadeDuration = 1f)
        {
            PauseBgm(false, fade, fadeDuration);
        }

        public void StopBgm(bool fade = false, float fadeDuration = 1f)
        {
            if (fade)
            {
                // The volume stays at 0 after the fade; the next PlayBgm sets it again from its
                // volume argument.
                Source.DOFade(0f, fadeDuration)
                    .onComplete += () =>
                {
                    Source.Stop();
                    Source.clip = null;
                };
            }
            else
            {
                Source.Stop();
                // Only the source's clip is cleared, not _bgm, so Bgm still returns the track and
                // pause or resume calls still act on the source.
                Source.clip = null;
            }
        }

        /// <summary>
        /// The endValue is used only when fade is true; otherwise the call just pauses or unpauses.
        /// </summary>
        public void FadeBgmToValue(bool pause, float endValue, bool fade = false, float fadeDuration = 1f)
        {
            PauseBgm(pause, fade, fadeDuration, endValue);
        }

        private void PauseBgm(bool pause, bool fade = false, float fadeDuration = 1f, float endValue = -1f)
        {
            if (_bgm == null)
            {
                return;
            }

            if (fade)
            {
                // endValue is compared through its whole-number string, so the -1 default, or a
                // value such as -0.7 that also rounds to "-1", fades to 0 for pause or 1 for
                // resume. Any other value is the fade target. A fade changes only the volume and
                // never pauses the source.
                Source.DOFade(endValue.ToString("F0") == "-1" ? (pause ? 0 : 1) : endValue, fadeDuration);
            }
            else
            {
                if (pause)
                {
                    Source.Pause();
                }
                else
                {
                    Source.UnPause();
                }
            }
        }

        /// <summary>
        /// Entries leave on a non-looping clip's end, in StopAudioClip or in StopAllSound.
        /// </summary>
        private readonly Dictionary<int, GameObject> _audioClipObjectDic = new Dictionary<int, GameObject>();
        private readonly List<Sequence> _sequenceList = new List<Sequence>();

        public AudioSource PlayClipOneShot(AudioClip clip, float volume = 1f, float pitch = 1f, Action callback = null)
        {
            return PlayAudioClip(clip, volume: volume, pitch: pitch, callback: callback);
        }
        
        public AudioSource PlayClipLoop(AudioClip clip, float volume = 1f, float pitch = 1f, Action callback = null)
        {
            return PlayAudioClip(clip, true, volume, pitch, callback);
        }

        private AudioSource PlayAudioClip(AudioClip clip, bool loop = false, float volume = 1f, float pitch = 1f, Action callback = null)
        {
            // The object gets no parent, so it sits at the scene root.
            var clipObj = new GameObject(clip.name);
            var source = clipObj.AddComponent<AudioSource>();
            
            var instanceID = clipObj.GetInstanceID();
            _audioClipObjectDic.Add(instanceID, clipObj);
            
            var sequence = DOTween.Sequence();
            
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.loop = loop;
            
            sequence.AppendCallback(() => { source.Play(); });
            sequence.AppendInterval(clip.length / Mathf.Abs(pitch));
            sequence.AppendCallback(() => { callback?.Invoke(); });
            sequence.AppendCallback(() =>
            {
                _sequenceList.Remove(sequence);
                // A looping clip keeps its object after the first pass, and only StopAudioClip or
                // StopAllSound removes it.
                if (loop)
                {
                    return;
                }
                _audioClipObjectDic.Remove(instanceID);
                // StopAudioClip may already have destroyed the object while this sequence ran; a
                // destroyed object tests false, so Destroy is skipped.
                if (clipObj)
                {
                    Destroy(clipObj);
                }
            });
            
            _sequenceList.Add(sequence);
            
            return  source;
        }

        public void StopAudioClip(AudioSource source)
        {
            // A source that PlayAudioClip did not spawn, such as the music source, is not in the
            // dictionary, so nothing is destroyed. Its sequence stays in the list until it ends.
            var gameObjectId = source.gameObject.GetInstanceID();
            if (_audioClipObjectDic.TryGetValue(gameObjectId, out var obj))
            {
                Destroy(obj);
            }
            _audioClipObjectDic.Remove(gameObjectId);
        }

        public void StopAllSound(bool fade = false)
        {
            StopBgm(fade);
            foreach (var clipObjPair in _audioClipObjectDic)
            {
                Destroy(clipObjPair.Value);
            }
            _audioClipObjectDic.Clear();
            // The killed sequences run none of their remaining steps, so the callbacks of callers
            // still waiting never fire.
            foreach (var sequence in _sequenceList)
            {
                sequence.Kill();
            }
            _sequenceList.Clear();
        }
        
        public bool IsBgmPlaying()
        {
            // Only the music source is checked, and a paused source reports false.
            return Source.isPlaying;
        }
        
    }
}
