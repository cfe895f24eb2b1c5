/*
 * Pause menu that shows itself, offers continue, restart and home actions through the UI stack,
 * and drives a sliding sound switch. A button call to Level_ChangeAudioPlay starts the bar moving,
 * and Update keeps calling it each frame while isPlay is set. When the bar reaches the off or on
 * position, the slide stops and both the global listener and the AudioManager are switched.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Panel_Pause : BasePanel
{
    private Player_Base player;
    public Transform AudioBar;

    CanvasGroup canvasGroup;

    public Transform openPositionX;
    public Image Image_Close;
    float closePositionX;
    public float moveSpeed;

    bool isPlay;
    /// <summary>
    /// True while sound is on; it decides which way the bar slides next.
    /// </summary>
    bool isAudio=true;

    private AudioManager audioManager;
    public void Level_ChangeAudioPlay()
    {
        if (isAudio)
        {
            // Once the bar is at or past the off position, the slide ends and all sound is muted;
            // otherwise the bar steps left by moveSpeed and the next frame checks again.
            if (AudioBar.position.x <=closePositionX)
            {
                isPlay = false;
                isAudio =false;
                AudioListener.pause = true;

                if (audioManager == null)
                {
                    GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().CloseAudio();
                }
                else
                {
                    audioManager.CloseAudio();
                }
            }
            else
            {
                isPlay = true;
                AudioBar.Translate(-moveSpeed, 0, 0);
            }
            
        }
        else if(!isAudio)
        {
            if (AudioBar.position.x >= openPositionX.position.x)
            {
                isPlay = false;
                isAudio = true;
                AudioListener.pause = false;

                if (audioManager == null)
                {
                    GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().OpenAudio();
                }
                else
                {
                    audioManager.OpenAudio();
                }
            }
            else
            {
                isPlay = true;
                AudioBar.Translate(moveSpeed, 0, 0);
            }
        }
    }


    void Update()
    {
        if (isPlay)
        {
            Level_ChangeAudioPlay();
        }
    }

    private void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        // The off position sits 7 units right of the close image, and OnEnter uses the same offset
        // when it places the bar.
        closePositionX = Image_Close.transform.position.x + 7;
    }

    public override void OnEnter()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }

        if (canvasGroup == null)
        {
            return;
        }

        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;

        // The flags and bar position are reset from AudioManager.audioState on each entry, so the
        // switch matches the stored sound state and not the last slide.
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();

        if (!audioManager.audioState)
        {
            isPlay = false;
            isAudio = false;
            AudioListener.pause = true;
            AudioBar.position = new Vector3(Image_Close.transform.position.x + 7,
                AudioBar.position.y, AudioBar.position.z);
        }
        else if(audioManager.audioState)
        {
            isPlay = false;
            isAudio = true;
            AudioListener.pause = false;
            AudioBar.position = new Vector3(openPositionX.transform.position.x,
                AudioBar.position.y, AudioBar.position.z);
        }
    }

    public override void OnExit()
    {        
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        // Leaving re-enables the gyroscope flag on Player_4 before the panel object is destroyed.
        Player_4.isDetectionGyroscope = true;
        Destroy(gameObject);
    }

    public void Home()
    {
        // Three panels are popped off the UI stack in a row, starting with this one.
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
    }

    public void Continue()
    {
        if(player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
        }        
        player.RestorePause();
        UIManager.Instance.PopPanel();
    }

    public void Resart()
    {
        // Two panels are popped, then the current level's panel is pushed again by name:
        // currentLevel 3 gives "Panel_Level_3", which is parsed into UIPanelType.
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();

        string str = string.Format("Panel_Level_{0}", LevelManager.currentLevel);
        UIPanelType uiType = (UIPanelType)System.Enum.Parse(typeof(UIPanelType), str);
        UIManager.Instance.PushPanel(uiType);
    }
}
