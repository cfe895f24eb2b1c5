/*
 * Runs level 7: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 7, and passing unlocks level 8 and saves progress.
 */
using UnityEngine;

//第七关面板
public class Panel_Level_7 : Panel_Level_Base
{    
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(7);
        panel_SelectLevel.PassLevel(6);
        if (LevelManager.currentMaxLevel < 8)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 8);
            LevelManager.currentMaxLevel = 8;
        }
        // Index 6 was opened when level 6 was passed, so a first clear records FirstPass and a
        // replay records Pass.
        BeClearedByTheCustoms(6);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_7"), transform);
        LevelManager.currentLevel = 7;
    }
}
