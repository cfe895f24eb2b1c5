/*
 * Loss screen that shows a static description text and then either returns to the home screen or
 * restarts the current level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_Lost : BasePanel {

    public Text text;

    public static string description;

    public override void OnEnter () {
		text.text = description;
	}
	
	public override void OnExit () {

        //销毁
        Destroy(this.gameObject);
	}

    //返回主页
    public void Home() {
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
    }

    //重开
    public void Resart() {
        UIManager.Instance.PopPanel();
        UIManager.Instance.PopPanel();
        // Example: currentLevel 4 gives "Panel_Level_4", which Enum.Parse maps to that UIPanelType
        // member; a name with no matching member throws ArgumentException.
        string level = string.Format("Panel_Level_{0}", LevelManager.currentLevel);
        UIPanelType uiPanelType = (UIPanelType)System.Enum.Parse(typeof(UIPanelType), level);
        UIManager.Instance.PushPanel(uiPanelType);
    }
}
