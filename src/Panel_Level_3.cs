/*
 * Runs level 3: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 3, and passing unlocks level 4 and saves progress.
 */
using UnityEngine;

//第三关面板
public class Panel_Level_3 : Panel_Level_Base
{     
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(3);
        panel_SelectLevel.PassLevel(2);
        if (LevelManager.currentMaxLevel < 4)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 4);
            LevelManager.currentMaxLevel = 4;
        }
        // Index 2 is still Open on a first clear, so it is recorded as FirstPass; later clears are
        // recorded as Pass.
        BeClearedByTheCustoms(2);
    }

    public override void OnEnter()
    {
        base.OnEnter();    

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_3"), transform);
        LevelManager.currentLevel = 3;
    }
}
