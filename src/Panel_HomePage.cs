/*
 * Home screen panel that shows and hides through its CanvasGroup instead of being destroyed, and
 * opens the level-select and More panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_HomePage : BasePanel {

    public Transform startObj;
    private Vector3 startObjPosition;

    private CanvasGroup canvasGroup;

    private void Start() {
        canvasGroup = GetComponent<CanvasGroup>();
        // The position is saved once here so SelectLevel can move startObj back to its starting
        // place.
        startObjPosition = startObj.position;
    }

    public override void OnEnter() {

        if (canvasGroup == null) {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
    }

    public override void OnExit() {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }

    //选择关卡
    public void SelectLevel() {

        UIManager.Instance.PushPanel(UIPanelType.Panel_SelectLevel);
		// Puts startObj back at its saved world position after the level-select panel is pushed.
		startObj.position = startObjPosition;
    }

    //更多
    public void More() {
        UIManager.Instance.PushPanel(UIPanelType.Panel_More);
    }

}
