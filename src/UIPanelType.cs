/// <summary>
/// Every panel that UIManager can push; each name is also the panel's entry in Resources/UIPanelType.json.
/// </summary>
public enum UIPanelType
{
    Panel_HomePage,
    Panel_SelectLevel,
    Panel_More,
    Panel_Unrealized,
    Panel_Store,
    Panel_Hint,
    Panel_Pause,
    Panel_Lost,
    Panel_GetElement,
    Panel_Store_MainScene_4,
    Panel_Level_1,
    Panel_Level_2,
    Panel_Level_3,
    Panel_Level_4,
    Panel_Level_5,
    Panel_Level_6,
    Panel_Level_7,
    Panel_Level_8,
}
