/*
 * Runs level 1: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 1, and passing unlocks the next level and saves progress.
 */
using UnityEngine;

//第一关面板
public class Panel_Level_1 :Panel_Level_Base
{       
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        // Arguments are zero-based, so index 1 (level 2) is opened and index 0 (this level) is
        // marked passed.
        panel_SelectLevel.OpenLevel(1);
        panel_SelectLevel.PassLevel(0);
        if (LevelManager.currentMaxLevel < 2)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 2);
            LevelManager.currentMaxLevel = 2;
        }

        BeClearedByTheCustoms(0);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_1"), transform);
        LevelManager.currentLevel = 1;
    }
}
