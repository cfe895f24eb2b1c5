/*
 * Runs level 4: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 4, and passing unlocks level 5 and saves progress.
 */
using UnityEngine;

//第四关面板
public class Panel_Level_4 : Panel_Level_Base
{    
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(4);
        panel_SelectLevel.PassLevel(3);
        if (LevelManager.currentMaxLevel < 5)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 5);
            LevelManager.currentMaxLevel = 5;
        }
        BeClearedByTheCustoms(3);
    }

    public override void OnEnter()
    {
        // The base call comes first so the CanvasGroup is visible before the scene prefab is
        // added.
        base.OnEnter();
        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_4"), transform);
        LevelManager.currentLevel = 4;
    }
}
