/*
 * Toggles sound on and off by pausing AudioListener and swaps which of two icons is visible and
 * clickable, with audioState recording the current side. ChangeAudioPlay flips both the sound and
 * the icons. CloseAudio and OpenAudio set only the icons and the flag.
 */
using UnityEngine;

/// <summary>
/// 声音管理器
/// </summary>
public class AudioManager : MonoBehaviour
{
    public GameObject openAudioIcon;
    public GameObject CloseAudioIcon;

    public bool audioState = true;
    public void ChangeAudioPlay()
    {
        if (audioState == true)
        {
            // Alpha 0 with blocksRaycasts false hides an icon and lets clicks pass through it, so
            // only the visible icon receives presses.
            openAudioIcon.GetComponent<CanvasGroup>().alpha = 0;
            openAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = false;
            CloseAudioIcon.GetComponent<CanvasGroup>().alpha = 1;
            CloseAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = true;
            AudioListener.pause = true;
            audioState = !audioState;
        }
        else
        {
            CloseAudioIcon.GetComponent<CanvasGroup>().alpha = 0;
            CloseAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = false;
            openAudioIcon.GetComponent<CanvasGroup>().alpha = 1;
            openAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = true;
            AudioListener.pause = false;
            audioState = !audioState;
        }
    }
    /// <summary>
    /// Unlike ChangeAudioPlay, this leaves AudioListener.pause unchanged, so the icon and
    /// audioState can disagree with the actual sound state.
    /// </summary>
    public void CloseAudio()
    {
        openAudioIcon.GetComponent<CanvasGroup>().alpha = 0;
        openAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = false;
        CloseAudioIcon.GetComponent<CanvasGroup>().alpha = 1;
        CloseAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = true;
        audioState = false;
    }
    /// <summary>
    /// Mirror of CloseAudio: it shows the open icon and sets the flag without unpausing the
    /// listener.
    /// </summary>
    public void OpenAudio()
    {
        CloseAudioIcon.GetComponent<CanvasGroup>().alpha = 0;
        CloseAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = false;
        openAudioIcon.GetComponent<CanvasGroup>().alpha = 1;
        openAudioIcon.GetComponent<CanvasGroup>().blocksRaycasts = true;
        audioState = true;
    }
}
