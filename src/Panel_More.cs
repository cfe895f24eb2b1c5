/*
 * Panel with three options where only one is selected at a time, shown by setting each Image to
 * the isSelect or noSelect sprite. Pay and Share both push Panel_Unrealized, Close pops the panel,
 * and OnExit destroys it.
 */
using UnityEngine.UI;

public class Panel_More : BasePanel {

    public UnityEngine.Sprite isSelect;
    public UnityEngine.Sprite noSelect;

    public Image select_1;
    public Image select_2;
    public Image select_3;

    public override void OnExit () {
        //销毁
        Destroy(this.gameObject);
	}

    public void Select_1() {
        // Each Select method sets exactly one of the three images to isSelect and the other two to
        // noSelect.
        select_1.sprite = isSelect;
        select_2.sprite = noSelect;
        select_3.sprite = noSelect;
    }

    public void Select_2() {
        select_1.sprite = noSelect;
        select_2.sprite = isSelect;
        select_3.sprite = noSelect;
    }

    public void Select_3() {
        select_1.sprite = noSelect;
        select_2.sprite = noSelect;
        select_3.sprite = isSelect;
    }

    public void Pay() {
        UIManager.Instance.PushPanel(UIPanelType.Panel_Unrealized);
    }

    public void Share() {
        UIManager.Instance.PushPanel(UIPanelType.Panel_Unrealized);
    }

    public void Close() {
        UIManager.Instance.PopPanel();
    }
}
