/*
 * Holds what all level panels share: entering makes the CanvasGroup visible and clickable, and
 * exiting hides it and removes the spawned scene and any Player object. Passing records the
 * level's clear state and then pops the panel.
 */
using UnityEngine;

public abstract class Panel_Level_Base : BasePanel
{
    protected LevelManager levelManager;
    protected Panel_SelectLevel panel_SelectLevel;

    protected CanvasGroup canvasGroup;

    private void InitPlayer()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("Player");
        if (obj != null)
        {
            Destroy(obj);
        }
    }

    protected virtual void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
    }

    public override void OnEnter()
    {
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }

    public override void OnExit()
    {       
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        // Child 0 is the scene prefab that each subclass instantiates under this panel in OnEnter.
        Destroy(transform.GetChild(0).gameObject);
        InitPlayer();
    }

    protected void BeClearedByTheCustoms(int levelNum)
    {
        // A level still Open is being cleared for the first time, so it becomes FirstPass; any
        // other state becomes Pass.
        if (LevelManager.levelStates[levelNum] == LevelState.Open)
        {
            LevelManager.levelStates[levelNum] = LevelState.FirstPass;
        }
        else
        {
            LevelManager.levelStates[levelNum] = LevelState.Pass;
        }

        UIManager.Instance.PopPanel();
    }

    public abstract void PassLevel();
}
