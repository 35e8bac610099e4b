/*
 * Helps drive Timeline PlayableDirectors: it lists a timeline asset's output bindings, binds
 * Animators to tracks, and forwards director stop events to one callback. BindStopped records each
 * director by name and stores a single callback and state that every bound director shares, so the
 * most recent bind decides what all of them report. ClearBind, also run from OnDestroy,
 * unsubscribes every recorded director.
 */
using System.Collections.Generic;
using Com.Mimedor.Unity.Core;
using UnityEngine;
using System.Linq;
using UnityEngine.Playables;

namespace IMonkeyCourseWare.Utility
{
    public delegate void DirectorStopped(object obj, PlayableDirector pd);

    /// <summary>
    /// PlayableDirector(cutscene)关键帧动画解决方案
    /// </summary>
    public class PlayableTools : XSingleton<PlayableTools>
    {
        private Dictionary<string, PlayableDirector> playableDic = new Dictionary<string, PlayableDirector>();

        /// <summary>
        /// 输出的物体列表
        /// </summary>
        public PlayableBinding[] GetOutList(PlayableAsset pa)
        {
            if (pa == null)
            {
                return null;
            }

            // Copies the outputs into an array sized by counting them, so callers get indexable
            // bindings.
            PlayableBinding[] bindings = new PlayableBinding[pa.outputs.Count()];
            int i = 0;
            foreach (PlayableBinding pb in pa.outputs)
            {
                bindings[i] = pb;
                i++;
            }

            return bindings;
        }


        private DirectorStopped mDirectorStopped;
        private object mState;


        public void BindStopped(PlayableDirector director, DirectorStopped directorStopped, object state)
        {
            // Removing before adding keeps the handler subscribed only once when the same director
            // is bound again.
            director.stopped -= OnDirectorStopped;
            this.mDirectorStopped = directorStopped;
            this.mState = state;
            director.stopped += OnDirectorStopped;
            // Recording the director lets ClearBind find it later to unsubscribe it.
            if (!playableDic.ContainsKey(director.name))
            {
                playableDic.Add(director.name, director);
            }
        }

        void OnDirectorStopped(PlayableDirector director)
        {
            mDirectorStopped(mState, director);
        }

        public void ClearBind()
        {
            foreach (KeyValuePair<string, PlayableDirector> item in playableDic)
            {
                item.Value.stopped -= OnDirectorStopped;
            }
        }
        void OnDestroy()
        {
            ClearBind();
        }

        /// <summary>
        /// 无选择绑定动画
        /// </summary>
        public void BindAnimator(PlayableDirector director, PlayableBinding pb, Animator anim)
        {
            // Binds the Animator to the given track's source object, then starts playback right
            // away.
            director.SetGenericBinding(pb.sourceObject, anim);
            director.Play();
        }

        /// <summary>
        /// 有选择绑定动画
        /// </summary>
        /// <param name="trackName">绑定人物动画名称</param>
        public static void BindAnimator(PlayableDirector director, Animator anim,string trackName="Animation Track")
        {
            if (director == null)
            {
                Debug.LogError("director is null");
                return;
            }

            if (anim == null)
            {
                Debug.LogError("Anim is null");
            }
            
            // Every output whose stream name equals trackName is bound, so several tracks that
            // share the default name "Animation Track" all get the same Animator. Nothing starts
            // playback here.
            foreach (PlayableBinding pb in director.playableAsset.outputs)
            {
                if (pb.streamName == trackName)
                {
                    Debug.Log("name:" + pb.streamName);
                    director.SetGenericBinding(pb.sourceObject, anim);
                }
            }
        }
    }
}
