/*
 * It cycles sprites on the sibling Image using a running time counter. OnEnable and the
 * SpriteFrames setter both rewind to frame 0, but only OnEnable shows that frame at once; after
 * the setter, it appears on the next frame change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 序列帧动画：启用时从第 0 帧开始，每隔 frameTime 秒把同物体 Image 的 sprite 换成下一帧，循环播放
/// </summary>
[RequireComponent(typeof(Image))]
public class SequenceAnimation : MonoBehaviour
{
    // 序列帧
    [SerializeField] private List<Sprite> spriteFrames = new List<Sprite>();
    // 每帧显示的秒数
    [SerializeField] private float frameTime = 0.1f;

    private int _frame;
    private float _elapsed;

    /// <summary>
    /// 序列帧；设置后从第 0 帧重新播放
    /// </summary>
    public List<Sprite> SpriteFrames
    {
        get => spriteFrames;
        set
        {
            spriteFrames = value;
            _frame = 0;
            _elapsed = 0f;
        }
    }

    private void OnEnable()
    {
        _frame = 0;
        _elapsed = 0f;
        if (spriteFrames != null && spriteFrames.Count > 0)
        {
            GetComponent<Image>().sprite = spriteFrames[0];
        }
    }

    private void Update()
    {
        // An empty or null list, or a frameTime of 0 or less, halts playback; a frameTime of 0
        // would otherwise never leave the loop below.
        if (spriteFrames == null || spriteFrames.Count == 0 || frameTime <= 0f)
        {
            return;
        }

        _elapsed += Time.deltaTime;
        if (_elapsed < frameTime)
        {
            return;
        }

        // This catches up after a long frame. With frameTime 0.1 and 0.25 s elapsed, it advances
        // two frames and keeps 0.05 s, so playback speed does not depend on frame rate.
        while (_elapsed >= frameTime)
        {
            _elapsed -= frameTime;
            _frame = (_frame + 1) % spriteFrames.Count;
        }

        GetComponent<Image>().sprite = spriteFrames[_frame];
    }
}
