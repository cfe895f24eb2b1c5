/*
 * Runs level 8, the last one: entering shows the panel, spawns its scene prefab and sets
 * currentLevel to 8, and passing raises the saved maximum to 9.
 */
using UnityEngine;

//第八关面板
public class Panel_Level_8 : Panel_Level_Base
{
    public override void PassLevel()
    {       
        if (panel_SelectLevel == null)
        {
            panel_SelectLevel = GameObject.FindGameObjectWithTag("Panel_SelectLevel").GetComponent<Panel_SelectLevel>();
        }
        // Index 8 has no open marker, so OpenLevel only sets its state and returns.
        panel_SelectLevel.OpenLevel(8);
        panel_SelectLevel.PassLevel(7);
        if (LevelManager.currentMaxLevel < 9)
        {
            PlayerPrefs.SetInt("currentMaxLevel", 9);
            LevelManager.currentMaxLevel = 9;
        }
        BeClearedByTheCustoms(7);
    }

    public override void OnEnter()
    {
        base.OnEnter();

        Instantiate(Resources.Load<GameObject>("UIPanel/Panel_MainScene_8"), transform);
        LevelManager.currentLevel = 8;
    }
}
