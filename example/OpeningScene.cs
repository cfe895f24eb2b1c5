using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The engine's part for the opening scene: the objects that the scripts find by name or tag, and
/// the two panel prefabs that GameRoot opens.
/// </summary>
public static class OpeningScene
{
    /// <summary>
    /// Call this once, before any Host.Step. The prefabs are registered before the scene is built,
    /// so a panel loaded while the scene wakes is already there.
    /// </summary>
    public static GameRoot Build()
    {
        Host.Prefab("UIPanel/Panel_HomePage", root =>
        {
            Panel_HomePage panel = root.AddComponent<Panel_HomePage>();
            root.AddComponent<CanvasGroup>();
            panel.startObj = Child(root, "Start").transform;
        });
        Host.Prefab("UIPanel/Panel_SelectLevel", root =>
        {
            Panel_SelectLevel panel = root.AddComponent<Panel_SelectLevel>();
            root.AddComponent<CanvasGroup>();
            root.tag = "Panel_SelectLevel";
            // There is one slot per level, so index i holds level i+1. For example, i = 0 builds
            // "Image_OpenLevel_1" and "Image_PassLevel_1".
            panel.Image_OpenLevel = new GameObject[8];
            panel.Image_PassLevel = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                // Both level images start hidden. Each Mark below is still built under its hidden
                // pass image.
                panel.Image_OpenLevel[i] = Child(root, "Image_OpenLevel_" + (i + 1), false);
                panel.Image_PassLevel[i] = Child(root, "Image_PassLevel_" + (i + 1), false);
                // The pass mark starts large and shrinks when the level is first passed.
                GameObject mark = Child(panel.Image_PassLevel[i], "Mark");
                mark.AddComponent<PassLevelAnimation>().LevelIndex = i;
                mark.transform.localScale = new Vector3(3, 3, 1);
            }
        });

        // Host.Scene runs the lambda at once, so gameRoot is set by the time Build returns.
        GameRoot gameRoot = null;
        Host.Scene(() =>
        {
            GameObject canvas = new GameObject("Canvas");
            GameObject movie = new GameObject("MoviePlayer");
            movie.AddComponent<VideoPlayer>();
            // GameRoot is created before the managers, but nothing wakes until the lambda ends, so
            // its canvas and moviePlayer fields are filled first.
            gameRoot = new GameObject("GameRoot").AddComponent<GameRoot>();
            gameRoot.canvas = canvas;
            gameRoot.moviePlayer = movie;

            Tagged("LevelManager", "LevelManager").AddComponent<LevelManager>();
            new GameObject("InventoryManager").AddComponent<InventoryManager>();

            AudioManager audioManager = Tagged("AudioManager", "AudioManager", canvas).AddComponent<AudioManager>();
            audioManager.openAudioIcon = Child(audioManager.gameObject, "OpenAudioIcon");
            audioManager.openAudioIcon.AddComponent<CanvasGroup>();
            audioManager.CloseAudioIcon = Child(audioManager.gameObject, "CloseAudioIcon");
            // The close icon starts fully transparent, while the open icon keeps its CanvasGroup's
            // initial alpha.
            audioManager.CloseAudioIcon.AddComponent<CanvasGroup>().alpha = 0;

            Gold gold = Tagged("Gold", "Gold", canvas).AddComponent<Gold>();
            // These two images are hidden and not kept in any field.
            Child(gold.gameObject, "Image_OverLimit", false);
            Child(gold.gameObject, "Image_NotEnough", false);
            gold.moneyText = Child(gold.gameObject, "Text_Money").AddComponent<Text>();

            Tagged("AudioSourceEffects", "AudioSourceEffects").AddComponent<AudioSource>();
            Tagged("Main Camera", "MainCamera").AddComponent<AudioSource>();
        });
        return gameRoot;
    }

    /// <summary>
    /// Inside Host.Prefab or Host.Scene the new object is held as an asset, so SetActive here wakes
    /// nothing. The false passed to SetParent keeps the child's local position rather than its
    /// world position.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        child.SetActive(active);
        return child;
    }

    /// <summary>
    /// With no parent the object is top-level; otherwise it is a child of parent, built through
    /// Child.
    /// </summary>
    static GameObject Tagged(string name, string tag, GameObject parent = null)
    {
        GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
        go.tag = tag;
        return go;
    }
}
