/*
 * Plays a frame-by-frame animation on an NGUI UISprite by setting spriteName to the prefix
 * followed by a frame number as time passes. Update turns elapsed time and framePerSec into a
 * frame index. In Loop mode the index wraps and the last frame can be held for interval seconds;
 * in Once mode playback pauses near the end. The static helpers add or reuse the component on a
 * GameObject, configure it and restart it.
 */
using UnityEngine;
namespace SOLMEREN.Common.View
{
    /// <summary>
    /// 该类中定义了播放将动画
    /// </summary>
    public class PlaySequenceFrame : MonoBehaviour
    {
        public UISprite spritePao;
        public int startOffset = 0;
        private int state = 1;
        public PlayType playType = PlayType.Loop;
        public int maxFrame = 8;
        public int framePerSec = 8;
        public string spriteNamePrefix = "";
        public float interval = 0.0f;
        private bool canInterval = false;
        private float intervalLastTime = 0.0f;

        private float time;
        private int lastFrameIndex = 0;
        private int spriteIndex = 0;

        void Awake()
        {
            if (!spritePao)
            {
                spritePao = GetComponent<UISprite>();
            }

        }

        void Update()
        {
            if (state == 1)
            {
                time += Time.deltaTime;
                // time grows only while state is 1, so a pause does not skip frames. Example at 8
                // fps with offset 0: at 0.3 s the index is 2, and the frame shown is (2+1)%8 = 3.
                spriteIndex = (int)(time * framePerSec) + startOffset;
                // Once mode pauses before the sprite changes. With 8 frames it stops at index 7,
                // so the last name shown ends in 7 (index 6 plus one).
                if (playType == PlayType.Once && spriteIndex >= (maxFrame - 1))
                {
                    Pause();
                    return;
                }
                else
                {
                    // maxFrame must be positive, because % 0 throws.
                    spriteIndex = (spriteIndex + 1) % maxFrame;
                }
                if (lastFrameIndex != spriteIndex)
                {
                    spritePao.spriteName = spriteNamePrefix + spriteIndex;
                    lastFrameIndex = spriteIndex;
                    canInterval = true;
                }
            }
            if (playType == PlayType.Loop)
            {
                // This check runs even while paused, so that the hold can count down and then
                // resume. canInterval limits the hold to one per arrival on the frame; with offset
                // 0 and 8 frames, frame 7 is held.
                if (interval > 0 && lastFrameIndex == (startOffset + maxFrame - 1) % maxFrame && canInterval)
                {
                    if (intervalLastTime < interval)
                    {
                        Pause();
                        intervalLastTime += Time.deltaTime;
                        return;
                    }
                    else
                    {
                        canInterval = false;
                        intervalLastTime = 0.0f;
                        Continue();
                    }
                }
            }

        }

        /// <summary>
        /// lastFrameIndex is kept, so after a reset the sprite is set only once the new frame
        /// differs from the one on screen.
        /// </summary>
        public void Reset()
        {
            time = 0;
            spriteIndex = 0;
        }

        public void Pause()
        {
            state = 0;
        }

        public void Continue()
        {
            state = 1;
        }

        public void Play()
        {
            Reset();
            state = 1;
        }

        /// <summary>
        /// 在go物体上面播放动画
        /// </summary>
        /// <param name="prefix">动画前缀</param>
        public static void PlayAnimate(GameObject go, string prefix, int totalFrame, int constFramePerSec = 8, PlayType playType = PlayType.Loop)
        {
            PlaySequenceFrame psf = GetAnimateCom(go);
            psf.spritePao = go.GetComponent<UISprite>();
            psf.maxFrame = totalFrame;
            psf.framePerSec = constFramePerSec;
            psf.spriteNamePrefix = prefix;
            psf.playType = playType;
            psf.Play();
        }

        public static PlaySequenceFrame GetAnimateCom(GameObject go)
        {
            PlaySequenceFrame psf = go.GetComponent<PlaySequenceFrame>();
            if (psf == null)
            {
                psf = go.AddComponent<PlaySequenceFrame>();
            }
            return psf;
        }

        public static void RemoveAnimateCom(GameObject go)
        {
            if (go.GetComponent<PlaySequenceFrame>() != null)
            {
                Destroy(go.GetComponent<PlaySequenceFrame>());
            }
        }
    }
}
