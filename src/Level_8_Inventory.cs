/*
 * Level 8 inventory that reacts to which item lands in each of four slots. Update scans the slots
 * every frame. The first time a slot holds exactly one child, the child's sprite name decides its
 * setup: Cucurbit becomes clickable, Chimney becomes draggable and clickable and its slot index is
 * remembered, and Cigarette becomes draggable only. A click selects or deselects the slot through
 * UseItem unless a drag is in progress. The selection is mirrored into isSelectList and into the
 * player's current item.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_8_Inventory : Inventory {
    //格子是否初始化列表
    private bool[] isSoltInitList = new bool[4] { false, false, false, false };

    //點煙器索引
    private int chimneyIndex = -1;

    /// <summary>
    /// Only the slot currently highlighted by UseItem is true here; isDrag reads this array.
    /// </summary>
    public bool[] isSelectList = new bool[] { false, false, false, false };

    private void Update() {
        DetectionSubobject();
    }

    private void DetectionSubobject() {
        for (int i = 0; i < 4; i++) {
            if (slotList[i] == null) continue;

            //当格子有子类物体数量为1且没有被初始化过
            if (slotList[i].transform.childCount == 1 && !isSoltInitList[i]) {
                // The slot is marked before the sprite check, so a slot whose item has an unknown
                // sprite is not set up later.
                isSoltInitList[i] = true;

                switch (slotList[i].transform.GetChild(0).GetComponent<Image>().sprite.name) {
                    case "Cucurbit":
                        AddFunction(i);
                        break;
                    case "Chimney":
                        AddDragComponent(i, Level8DragMode.slotChimney);
                        AddFunction(i);
                        chimneyIndex = i;
                        break;
                    case "Cigarette":
                        AddDragComponent(i, Level8DragMode.slotCigarette);
                        break;
                    default:
                        // This is return, not break: an unknown sprite ends this frame's scan, so
                        // later slots wait for the next frame.
                        return;
                }
            }
        }
    }

    /// <summary>
    /// 下标添加拖拽组件
    /// </summary>
    private void AddDragComponent(int slotListIndex, Level8DragMode level8DragMode) {
        switch (slotListIndex) {
            case 0:
                // The drag component goes on the item child, not on the slot, and slotNum records
                // the slot index.
                slotList[0].transform.GetChild(0).gameObject.AddComponent<Level8_DragUI>();
                slotList[0].transform.GetChild(0).GetComponent<Level8_DragUI>().level8DragMode = level8DragMode;
                slotList[0].transform.GetChild(0).GetComponent<Level8_DragUI>().slotNum = 0;
                break;
            case 1:
                slotList[1].transform.GetChild(0).gameObject.AddComponent<Level8_DragUI>();
                slotList[1].transform.GetChild(0).GetComponent<Level8_DragUI>().level8DragMode = level8DragMode;
                slotList[1].transform.GetChild(0).GetComponent<Level8_DragUI>().slotNum = 1;
                break;
            case 2:
                slotList[2].transform.GetChild(0).gameObject.AddComponent<Level8_DragUI>();
                slotList[2].transform.GetChild(0).GetComponent<Level8_DragUI>().level8DragMode = level8DragMode;
                slotList[2].transform.GetChild(0).GetComponent<Level8_DragUI>().slotNum = 2;
                break;
            case 3:
                slotList[3].transform.GetChild(0).gameObject.AddComponent<Level8_DragUI>();
                slotList[3].transform.GetChild(0).GetComponent<Level8_DragUI>().level8DragMode = level8DragMode;
                slotList[3].transform.GetChild(0).GetComponent<Level8_DragUI>().slotNum = 3;
                break;
        }
    }

    private void AddFunction(int slotListIndex) {
        switch (slotListIndex) {
            case 0:
                // The Button is added at runtime with no transition, so the item shows no visual
                // change when clicked.
                slotList[0].transform.GetChild(0).gameObject.AddComponent<Button>();
                slotList[0].transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                slotList[0].transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    // A click that ends a drag is ignored unless this slot is already selected.
                    if (!isDrag(0)) {
                        UseItem(0);
                    }
                });
                break;
            case 1:
                slotList[1].transform.GetChild(0).gameObject.AddComponent<Button>();
                slotList[1].transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                slotList[1].transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    if (!isDrag(1)) {
                        UseItem(1);
                    }
                });
                break;
            case 2:
                slotList[2].transform.GetChild(0).gameObject.AddComponent<Button>();
                slotList[2].transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                slotList[2].transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    if (!isDrag(2)) {
                        UseItem(2);
                    }
                });
                break;
            case 3:
                slotList[3].transform.GetChild(0).gameObject.AddComponent<Button>();
                slotList[3].transform.GetChild(0).GetComponent<Button>().transition = Selectable.Transition.None;
                slotList[3].transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    if (!isDrag(3)) {
                        UseItem(3);
                    }
                });
                break;
        }
    }

    private bool isDrag(int slotListIndex) {
        // Returns true only when the item has a Level8_DragUI with isDrag set and this slot is not
        // selected; for example, an item without a drag component gives false, and dragging an
        // unselected item gives true.
        if (slotList[slotListIndex].transform.GetChild(0).GetComponent<Level8_DragUI>() == null) {
            return false;
        } else if (!slotList[slotListIndex].transform.GetChild(0).GetComponent<Level8_DragUI>().isDrag) {
            return false;
        } else {
            if (isSelectList[slotListIndex]) {
                return false;
            }
        }
        return true;
    }

    public void CigaretteInit() {
        // chimneyIndex must already point at a Chimney slot. Clearing the flag lets
        // DetectionSubobject set this slot up again when a new child arrives, and SetParent(null)
        // detaches the current item from the slot.
        isSoltInitList[chimneyIndex] = false;
        slotList[chimneyIndex].transform.GetChild(0).SetParent(null);
    }

    public override void UseItem(int slotIndex) {
        if (player == null) 
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();

        // Clicks on an empty slot do nothing.
        if (slotList[slotIndex].transform.childCount <= 0) return;

        // Clicking the selected slot again deselects it: the slot gets the normal sprite back, the
        // player has no current item and isSelect returns to -1.
        if (isSelect == slotIndex) {
            slotList[slotIndex].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Slot");
            isSelectList[slotIndex] = false;
            player.playerCurrentSelectItem = null;
            isSelect = -1;
            return;
        }

        for (int i = 0; i < slotList.Length; i++) {
            // All slots are reset first, so at most one slot is highlighted and flagged.
            slotList[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Slot");
            isSelectList[i] = false;
        }

        slotList[slotIndex].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/SelectSlot");

        isSelectList[slotIndex] = true;

        isSelect = slotIndex;

        // Example: selecting slot 2 after slot 0 removes the highlight from slot 0 and gives the
        // player the Item held by slot 2's ItemUI child.
        player.playerCurrentSelectItem = slotList[slotIndex].GetComponentInChildren<ItemUI>().Item;
    }
}
