/*
 * Runs level 6: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 6, and passing unlocks level 7 and saves progress.
 */
using UnityEngine;

//第六关面板
public class Panel_Level_6 : Panel_Level_Base
{  
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            // Found by tag on the first pass and then cached in the inherited field.
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(6);
        panel_SelectLevel.PassLevel(5);
        if (LevelManager.currentMaxLevel < 7)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 7);
            LevelManager.currentMaxLevel = 7;
        }
        BeClearedByTheCustoms(5);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_6"), transform);
        LevelManager.currentLevel = 6;
    }
}
