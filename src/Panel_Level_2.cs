/*
 * Runs level 2: entering shows the panel, spawns its scene prefab as a child and sets currentLevel
 * to 2, and passing unlocks level 3 and saves progress.
 */
using UnityEngine;

//第二关面板
public class Panel_Level_2 : Panel_Level_Base
{
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        panel_SelectLevel.OpenLevel(2);
        panel_SelectLevel.PassLevel(1);
        // The saved maximum is only ever raised, so replaying an earlier level never lowers it.
        if (LevelManager.currentMaxLevel < 3)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 3);
            LevelManager.currentMaxLevel = 3;
        }
        BeClearedByTheCustoms(1);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_2"), transform);
        LevelManager.currentLevel = 2;
    }
}
