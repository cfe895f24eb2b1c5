/*
 * Swaps an Image's sprite through the sprites array from Update, showing the next frame once the
 * accumulated frame time has reached playInterval. With once set, frames advance only after
 * PlayOnce raises isPlay, and that flag clears with the counter rewound when the last sprite has
 * been shown. Otherwise, Loop decides whether the counter restarts or the last frame stays.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class AnimationHelper : MonoBehaviour
{
    float timer = 0;
    Image targetImage;
    public float playInterval;
    float spritesCount;
    public Sprite[] sprites;

    public bool once;
    public bool Loop = true;
    private int counter;
    private bool isPlay;

	// Use this for initialization
	void Start () {
        targetImage = GetComponent<Image>();
	}

    public void PlayAnimation()
    {
        // The count is read from sprites.Length the first time it is zero, so an empty array is
        // re-read on every call.
        if (spritesCount == 0)
        {
            spritesCount = sprites.Length;
        }

        if (counter >= spritesCount)
        {
            if (isPlay)
            {
                counter = 0;
                isPlay = false;
                return;
            }
            else if (!Loop)
            {
                return;
            }
            else
            {
                counter = 0;
            }
        }

        // A sprite changes only on the frame after timer reaches playInterval, and the timer then
        // resets, so each frame lasts at least the interval.
        if (timer < playInterval)
        {
            timer += Time.deltaTime;
        }
        else if (timer >= playInterval)
        {
            targetImage.sprite = sprites[counter++];
            timer = 0;
        }
    }

    void Update()
    {
        if (once)
        {
            if (isPlay)
            {
                PlayAnimation();
            }
        }
        else
        {
            PlayAnimation();
        }
    }

    public void PlayOnce()
    {
        isPlay = true;
        Loop = false;
    }
}
