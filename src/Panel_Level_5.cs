/*
 * Runs level 5: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 5, and passing unlocks level 6 and saves progress.
 */
using UnityEngine;

//第五关面板
public class Panel_Level_5 : Panel_Level_Base
{    
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(5);
        panel_SelectLevel.PassLevel(4);
        if (LevelManager.currentMaxLevel < 6)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 6);
            LevelManager.currentMaxLevel = 6;
        }
        BeClearedByTheCustoms(4);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // The prefab is parented to this panel so the base OnExit can destroy it as child 0.
        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_5"), transform);
        LevelManager.currentLevel = 5;
    }
}
