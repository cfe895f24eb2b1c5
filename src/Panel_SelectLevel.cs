/*
 * Level select screen: it shows open and passed markers for each level and seeds them from the
 * saved maximum level on Start. Level panels update the markers when they report a pass, and a
 * level panel is opened only if that level is not locked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Panel_SelectLevel : BasePanel
{
    CanvasGroup canvasGroup;
    /// <summary>
    /// Both marker arrays are indexed from zero, so entry 0 belongs to level 1.
    /// </summary>
    public GameObject[] Image_OpenLevel;
    public GameObject[] Image_PassLevel;

    private void InitLevelState(int currentLevel)
    {
        // With currentLevel 3, the loop shows pass markers 0 and 1 with their first child at full
        // scale, and then open marker 2 is shown.
        for (int i = 0; i < currentLevel-1; i++)
        {
            Image_PassLevel[i].SetActive(true);
            Image_PassLevel[i].transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        }

        // A value of 9 means all eight levels are passed, so there is no open marker to show.
        if (currentLevel > 8)
        {
            return;
        }
        Image_OpenLevel[currentLevel - 1].SetActive(true);
    }

    public void OpenLevel(int levelNum)
    {
        LevelManager.levelStates[levelNum] = LevelState.Open;

        // Clearing level 8 still sets state index 8, but there is no ninth open marker.
        if (levelNum == 8)
        {
            return;
        }
        Image_OpenLevel[levelNum].SetActive(true);
    }

    public void PassLevel(int levelNum)
    {        
        Image_PassLevel[levelNum].SetActive(true);       
    }


    private void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();

        // Start reads the static maximum, so LevelManager.currentMaxLevel must be loaded before
        // this panel starts.
        InitLevelState(LevelManager.currentMaxLevel);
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
    }

    public override void OnExit()
    {
        // OnExit can run before canvasGroup has been set, and in that case nothing is hidden.
        if (canvasGroup == null)
        {
            return;
        }
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
    }   


    /// <summary>
    /// Level 1 has no lock check and can always be opened.
    /// </summary>
    public void SelectLevel_1()
    {       
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_1);
    }
    
    public void SelectLevel_2()
    {
        // The levelStates index is the level number minus one.
        if (LevelManager.levelStates[1] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_2);
    }

    public void SelectLevel_3()
    {
        if (LevelManager.levelStates[2] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_3);
    }

    public void SelectLevel_4()
    {
        if (LevelManager.levelStates[3] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_4);
    }

    public void SelectLevel_5()
    {
        if (LevelManager.levelStates[4] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_5);
    }

    public void SelectLevel_6()
    {
        if (LevelManager.levelStates[5] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_6);
    }

    public void SelectLevel_7()
    {
        if (LevelManager.levelStates[6] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_7);
    }

    public void SelectLevel_8()
    {
        if (LevelManager.levelStates[7] == LevelState.Lock)
        {
            return;
        }
        UIManager.Instance.PushPanel(UIPanelType.Panel_Level_8);
    }
}
