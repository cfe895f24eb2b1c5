using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The scripts and the engine stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts clean and builds the scene objects and prefabs its job touches.
/// </summary>
public abstract class GameTest
{
    protected const float Frame = 0.02f;

    protected GameTest()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");
        Restart();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// A new run of the game: an empty scene and the scripts' static fields as they start, with
    /// PlayerPrefs kept.
    /// </summary>
    protected static void Restart()
    {
        Host.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
        {
            field.Key.SetValue(null, field.Value is Array array ? array.Clone() : field.Value);
        }
    }

    // Read before any test runs the scripts.
    static readonly Dictionary<FieldInfo, object> initialStatics = typeof(GameRoot).Assembly.GetTypes()
        .Where(t => !t.Name.StartsWith("<"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null) is Array array ? array.Clone() : f.GetValue(null));

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        return OpeningScene.Child(parent, name, active);
    }

    protected static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>
    /// Gives each unset public field that refers to a scene object a child named after it, as the
    /// scene's wiring would.
    /// </summary>
    protected static void Wire(Component c)
    {
        foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (field.GetValue(c) is UnityEngine.Object || type.IsAbstract || typeof(BasePanel).IsAssignableFrom(type)
                || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
            {
                continue;
            }
            GameObject child = Child(c.gameObject, field.Name);
            field.SetValue(c, type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : Add(child, type));
        }
    }

    protected static T At<T>(GameObject parent, string name, float x, float y) where T : Component
    {
        T c = Add<T>(parent, name);
        c.transform.position = new Vector3(x, y, 0);
        return c;
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static T Tagged<T>(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
    }

    protected static Gold Gold
    {
        get { return Tagged<Gold>("Gold"); }
    }

    protected static float Alpha(Component panel)
    {
        return panel.GetComponent<CanvasGroup>().alpha;
    }

    /// <summary>
    /// The opening scene with progress up to maxLevel, after its intro.
    /// </summary>
    protected static GameRoot StartGame(int maxLevel = 1)
    {
        if (maxLevel > 1)
        {
            PlayerPrefs.SetInt("currentMaxLevel", maxLevel);
        }
        Panels();
        GameRoot gameRoot = OpeningScene.Build();
        Host.Run(3.5f, Frame);
        return gameRoot;
    }

    /// <summary>
    /// The prefabs of the panels that the levels open.
    /// </summary>
    static void Panels()
    {
        Host.Prefab("UIPanel/Panel_More", root =>
        {
            Panel_More more = root.AddComponent<Panel_More>();
            more.isSelect = Resources.Load<Sprite>("Common/Select");
            more.noSelect = Resources.Load<Sprite>("Common/NoSelect");
            Wire(more);
        });
        Host.Prefab("UIPanel/Panel_Unrealized", root => root.AddComponent<Panel_Unrealized>());
        Host.Prefab("UIPanel/Panel_Store", root =>
        {
            Wire(root.AddComponent<Panel_Store>());
            root.transform.GetChild(0).gameObject.SetActive(false);
        });
        Host.Prefab("UIPanel/Panel_Hint", root =>
        {
            root.AddComponent<CanvasGroup>();
            Wire(root.AddComponent<Panel_Hint>());
            for (int i = 0; i < root.transform.childCount; i++)
            {
                GameObject child = root.transform.GetChild(i).gameObject;
                if (child.name.StartsWith("Panel_Text"))
                {
                    Add<Text>(child, "Text");
                }
                child.SetActive(false);
            }
        });
        Host.Prefab("UIPanel/Panel_Pause", root =>
        {
            root.AddComponent<CanvasGroup>();
            Panel_Pause pause = root.AddComponent<Panel_Pause>();
            Wire(pause);
            pause.moveSpeed = 5;
            pause.Image_Close.transform.position = new Vector3(-57, 0, 0);
            pause.openPositionX.position = new Vector3(50, 0, 0);
        });
        Host.Prefab("UIPanel/Panel_Lost", root => Wire(root.AddComponent<Panel_Lost>()));
        Host.Prefab("UIPanel/Panel_GetElement", root => Wire(root.AddComponent<Panel_GetElement>()));
        Host.Prefab("UIPanel/Panel_Store_MainScene_4", root =>
        {
            root.tag = "Store";
            Level_4_Store store = root.AddComponent<Level_4_Store>();
            Wire(store);
            store.Gun.AddComponent<SceneItem>().itemID = 2;
            store.Axe.AddComponent<SceneItem>().itemID = 1;
            store.Hand.AddComponent<SceneItem>().itemID = 7;
            store.overfulfilTheQuota.SetActive(false);
            store.noMoney.SetActive(false);
        });
        Host.Prefab("Common/Text_AddAttack", root => root.AddComponent<Text>());
    }

    /// <summary>
    /// An inventory tagged Inventory with empty slots, each a button that stores the item prefab.
    /// </summary>
    protected static T Inventory<T>(GameObject scene, int slots = 4) where T : Inventory
    {
        GameObject item = Host.Prefab("Prefabs/Item", root =>
        {
            root.AddComponent<Image>();
            root.AddComponent<ItemUI>();
        });
        T inventory = Add<T>(scene, "Inventory");
        inventory.tag = "Inventory";
        inventory.slotList = new Slot[slots];
        for (int i = 0; i < slots; i++)
        {
            Slot slot = Add<Slot>(inventory.gameObject, "Slot_" + i);
            slot.gameObject.AddComponent<Image>();
            slot.gameObject.AddComponent<Button>();
            slot.itemPrefab = item;
            slot.transform.position = new Vector3(i * 100, -500, 0);
            inventory.slotList[i] = slot;
        }
        return inventory;
    }

    /// <summary>
    /// Registers a level's panel and the prefab of its scene.
    /// </summary>
    protected static void RegisterLevel(int level, Action<GameObject> build)
    {
        Host.Prefab("UIPanel/Panel_Level_" + level, root =>
        {
            root.AddComponent<CanvasGroup>();
            Add(root, typeof(GameRoot).Assembly.GetType("Panel_Level_" + level));
        });
        Host.Prefab("UIPanel/Panel_MainScene_" + level, build);
    }

    /// <summary>
    /// Opens a level from level select, and steps a frame to start its scene.
    /// </summary>
    protected static Panel_Level_Base OpenLevel(int level)
    {
        typeof(Panel_SelectLevel).GetMethod("SelectLevel_" + level).Invoke(Find<Panel_SelectLevel>(), null);
        Host.Step(Frame);
        return (Panel_Level_Base)GameObject.Find("Panel_Level_" + level + "(Clone)").GetComponent<BasePanel>();
    }

    /// <summary>
    /// Starts the game with the level open, enters it from the home page and returns its player,
    /// tagged Player in the level's scene.
    /// </summary>
    protected static T EnterLevel<T>(int level, Action<GameObject, T> build = null) where T : Player_Base
    {
        RegisterLevel(level, scene =>
        {
            T player = Add<T>(scene, "Player");
            player.tag = "Player";
            build?.Invoke(scene, player);
            Wire(player);
        });
        StartGame(level);
        Find<Panel_HomePage>().SelectLevel();
        OpenLevel(level);
        return Tagged<T>("Player");
    }

    /// <summary>
    /// Drags an object with the pointer from one point to another, as a finger would.
    /// </summary>
    protected static void Drag(GameObject target, Vector2 from, Vector2 to)
    {
        Host.Pointer(target, EventTriggerType.PointerDown, from, new Vector2(0, 0));
        Host.Pointer(target, EventTriggerType.BeginDrag, from, new Vector2(0, 0));
        Host.Pointer(target, EventTriggerType.Drag, to, to - from);
        Host.Pointer(target, EventTriggerType.EndDrag, to, to - from);
        Host.Pointer(target, EventTriggerType.PointerUp, to, new Vector2(0, 0));
    }

    /// <summary>
    /// Stores an item in the inventory and selects it for the player, as tapping its slot does.
    /// </summary>
    protected static void Hold(int itemId, int slot = 0)
    {
        Inventory inventory = Tagged<Inventory>("Inventory");
        inventory.StoreItem(InventoryManager.Instance.GetItemById(itemId));
        inventory.UseItem(slot);
    }

    protected static string LostText
    {
        get { return Find<Panel_Lost>().text.text; }
    }
}
