/*
 * Level 7 inventory that turns filled slots into skill buttons. Update checks the first four slots
 * every frame. The first time a slot has a child, it adds a Level7_DragUI to the slot itself and
 * hooks the slot's Button to that component's SelectSkill. isSoltInitList keeps each slot from
 * being set up twice.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_7_Inventory : Inventory {
    //技能函数列表
    Level7_DragUI[] slotFunctionList = new Level7_DragUI[4];

    //格子是否初始化列表
    private bool[] isSoltInitList = new bool[4] { false, false, false, false };

    private void Update() {
        DetectionSubobject();
    }

    private void DetectionSubobject() {
        for (int i = 0; i < 4; i++) {
            // Null entries in slotList are skipped, and that slot is checked again on the next
            // frame.
            if (slotList[i] == null) continue;

            //当格子有子类物体数量为1且没有被初始化过
            if (slotList[i].transform.childCount >= 1 && !isSoltInitList[i]) {
                // AddDragComponent stores the new component in slotFunctionList at the same index
                // as the slot; the click listener later calls it from there, and the slot must
                // already have a Button.
                AddDragComponent(i);

                AddFunction(i);

                // The flag is set only after both steps, so each slot gets one drag component and
                // one listener; nothing here clears it again.
                isSoltInitList[i] = true;
            }
        }
    }

    /// <summary>
    /// 下标添加拖拽组件
    /// </summary>
    private void AddDragComponent(int slotListIndex) {
        switch (slotListIndex) {
            case 0:
                slotList[0].gameObject.AddComponent<Level7_DragUI>();
                slotFunctionList[0] = slotList[0].GetComponent<Level7_DragUI>();
                // isLabelSkill is set to false on every component added by this switch.
                slotList[0].GetComponent<Level7_DragUI>().isLabelSkill = false;
                break;
            case 1:
                slotList[1].gameObject.AddComponent<Level7_DragUI>();
                slotFunctionList[1] = slotList[1].GetComponent<Level7_DragUI>();
                slotList[1].GetComponent<Level7_DragUI>().isLabelSkill = false;
                break;
            case 2:
                slotList[2].gameObject.AddComponent<Level7_DragUI>();
                slotFunctionList[2] = slotList[2].GetComponent<Level7_DragUI>();
                slotList[2].GetComponent<Level7_DragUI>().isLabelSkill = false;
                break;
            case 3:
                slotList[3].gameObject.AddComponent<Level7_DragUI>();
                slotFunctionList[3] = slotList[3].GetComponent<Level7_DragUI>();
                slotList[3].GetComponent<Level7_DragUI>().isLabelSkill = false;
                break;
        }
    }

    private void AddFunction(int slotListIndex) {
        switch (slotListIndex) {
            case 0:
                slotList[0].GetComponent<Button>().onClick.AddListener(() => {
                    // The lambda reads slotFunctionList[0] when the click happens, not when the
                    // listener is added.
                    slotFunctionList[0].SelectSkill();
                });
                break;
            case 1:
                slotList[1].GetComponent<Button>().onClick.AddListener(() => {
                    slotFunctionList[1].SelectSkill();
                });
                break;
            case 2:
                slotList[2].GetComponent<Button>().onClick.AddListener(() => {
                    slotFunctionList[2].SelectSkill();
                });
                break;
            case 3:
                slotList[3].GetComponent<Button>().onClick.AddListener(() => {
                    slotFunctionList[3].SelectSkill();
                });
                break;
        }
    }
}
