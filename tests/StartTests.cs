/*
 * Checks the start-up sequence and the UIManager panel stack. The first test builds the opening
 * scene and follows the intro timing to the home page. The second test uses a bare Canvas and spy
 * prefabs to compare the exact order of the enter, pause, resume and exit hooks as panels are
 * pushed and popped. That includes popping an empty stack and rebuilding a panel whose object was
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void IntroShowsFirstThenTheHomePageWithLevelSelectBuiltAndHidden()
    {
        // After one frame the intro movie plays with the canvas hidden and the microphone named
        // Microphone recording.
        GameRoot gameRoot = OpeningScene.Build();
        Host.Step(Frame);
        Assert.True(gameRoot.moviePlayer.activeSelf);
        Assert.False(gameRoot.canvas.activeSelf);
        Assert.True(Microphone.IsRecording("Microphone"));

        // The switch to the canvas falls between 2.9 s and 3.1 s. Then the movie is hidden, the
        // GameRoot component is destroyed while its object stays, and the microphone stops.
        Host.Run(2.9f, Frame);
        Assert.False(gameRoot.canvas.activeSelf);
        Host.Run(0.2f, Frame);
        Assert.True(gameRoot.canvas.activeSelf);
        Assert.False(gameRoot.moviePlayer.activeSelf);
        Assert.True(gameRoot == null);
        Assert.NotNull(GameObject.Find("GameRoot"));

        // The home page sits under the canvas, and the level select is already built but hidden at
        // alpha 0.
        Panel_HomePage home = Find<Panel_HomePage>();
        Assert.Equal(1, Alpha(home));
        Assert.Equal(0, Alpha(Find<Panel_SelectLevel>()));
        Assert.Same(gameRoot.canvas.transform, home.transform.parent);
        Assert.False(Microphone.IsRecording("Microphone"));
        // The home page is the top panel: popping it leaves nothing to pop.
        UIManager.Instance.PopPanel();
        Assert.Equal(0, Alpha(home));
    }

    /// <summary>
    /// Records the hooks that UIManager calls.
    /// </summary>
    class SpyPanel : BasePanel
    {
        /// <summary>
        /// Static, so every spy writes into one ordered log. The test clears it first because a
        /// static keeps its contents between tests.
        /// </summary>
        public static List<string> calls = new List<string>();
        /// <summary>
        /// Set on the More prefab so that exit destroys the panel and UIManager must build a new
        /// one on the next push.
        /// </summary>
        public bool destroyOnExit;

        public override void OnEnter() { calls.Add(name + " enter"); }
        public override void OnPause() { calls.Add(name + " pause"); }
        public override void OnResume() { calls.Add(name + " resume"); }
        public override void OnExit()
        {
            calls.Add(name + " exit");
            if (destroyOnExit)
            {
                Destroy(gameObject);
            }
        }
    }

    [Fact]
    public void PanelStackPausesEntersExitsResumesAndRebuildsDestroyedPanels()
    {
        SpyPanel.calls.Clear();
        Host.Scene(() => new GameObject("Canvas"));
        Host.Prefab("UIPanel/Panel_HomePage", root => root.AddComponent<SpyPanel>());
        Host.Prefab("UIPanel/Panel_More", root => root.AddComponent<SpyPanel>().destroyOnExit = true);
        UIManager ui = UIManager.Instance;

        // Popping an empty stack calls no hooks.
        ui.PopPanel();
        Assert.Empty(SpyPanel.calls);

        // Pushing pauses the current top before the new panel enters. Popping exits the top before
        // resuming the panel below.
        ui.PushPanel(UIPanelType.Panel_HomePage);
        ui.PushPanel(UIPanelType.Panel_More);
        SpyPanel more = GameObject.Find("Panel_More(Clone)").GetComponent<SpyPanel>();
        Assert.Same(GameObject.Find("Canvas").transform, more.transform.parent);
        ui.PopPanel();
        Host.Step(Frame);
        Assert.True(more == null);
        // The destroyed More is built again instead of being reused.
        ui.PushPanel(UIPanelType.Panel_More);
        Assert.False(GameObject.Find("Panel_More(Clone)").GetComponent<SpyPanel>() == null);
        ui.PopPanel();
        ui.PopPanel();
        // This third pop finds the stack empty and adds nothing to the log.
        ui.PopPanel();
        // Pushing the home page again calls enter on the same instance.
        ui.PushPanel(UIPanelType.Panel_HomePage);
        Host.Step(Frame);

        Assert.Equal(new[]
        {
            "Panel_HomePage(Clone) enter", "Panel_HomePage(Clone) pause", "Panel_More(Clone) enter",
            "Panel_More(Clone) exit", "Panel_HomePage(Clone) resume",
            "Panel_HomePage(Clone) pause", "Panel_More(Clone) enter", "Panel_More(Clone) exit", "Panel_HomePage(Clone) resume",
            "Panel_HomePage(Clone) exit", "Panel_HomePage(Clone) enter"
        }, SpyPanel.calls);
        // The home page was kept and reused, not built twice.
        Assert.Equal(1, GameObject.Find("Canvas").transform.childCount);
    }
}
