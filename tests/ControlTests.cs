/*
 * Drives the UI scripts through the simulated Host. Each test builds a scene inside Host.Scene,
 * advances time with Host.Step or Host.Run, and feeds pointer events with Host.Pointer or the Drag
 * helper. It then asserts the positions, sprites, scales and active flags the scripts leave
 * behind. Several scripts keep state in statics, such as the isDrag flags, TimeHelper.timer and
 * TimeHelper.audioSource, so each assertion comes right after the calls that should change that
 * state.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class ControlTests : GameTest
{
    /// <summary>
    /// Sends the Drag event the given number of times, each with pointer position (0, 0) and the
    /// same delta (dx, dy), and with no BeginDrag or EndDrag around them.
    /// </summary>
    static void Pull(Component c, float dx, float dy, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Host.Pointer(c.gameObject, EventTriggerType.Drag, new Vector2(0, 0), new Vector2(dx, dy));
        }
    }

    [Fact]
    public void DragControlsFollowThePointerOnTheirAxisWithinTheirLimits()
    {
        DragUI free = null;
        DragUI_Horizontal_OnePoint horizontal = null;
        DragUI_Vertical_OnePoint vertical = null;
        DragUI_Horizontal_TwoPoint horizontalTwo = null;
        DragUI_Vertical_TwoPoint verticalTwo = null;
        Host.Scene(() =>
        {
            GameObject canvas = new GameObject("Canvas");
            // Target at (300, 300) is the limit for both one-point controls; the horizontal one
            // uses only its x and the vertical one only its y, as the assertions below show.
            Image target = At<Image>(canvas, "Target", 300, 300);
            free = Add<DragUI>(canvas, "Free");
            horizontal = Add<DragUI_Horizontal_OnePoint>(canvas, "Horizontal");
            horizontal.targetImage = target;
            vertical = Add<DragUI_Vertical_OnePoint>(canvas, "Vertical");
            vertical.targetImage = target;
            vertical.moveDirection = MoveDirection.BottonToTop;
            horizontalTwo = Add<DragUI_Horizontal_TwoPoint>(canvas, "HorizontalTwo");
            horizontalTwo.LeftTrans = At<Image>(canvas, "Left", -100, 0).transform;
            horizontalTwo.RightTrans = At<Image>(canvas, "Right", 100, 0).transform;
            verticalTwo = Add<DragUI_Vertical_TwoPoint>(canvas, "VerticalTwo");
            verticalTwo.TopTrans = At<Image>(canvas, "Top", 0, 100).transform;
            verticalTwo.BottomTrans = At<Image>(canvas, "Bottom", 0, -100).transform;
        });
        Host.Step(Frame);

        Drag(free.gameObject, new Vector2(10, 10), new Vector2(60, 80));
        // The free control moves by the pointer's travel on both axes: (60 - 10, 80 - 10) = (50,
        // 70).
        Assert.Equal(new Vector3(50, 70, 0), free.transform.position);

        // The pointer ends at x 500, but the control stops at the target's x of 300, and the
        // pointer's y of 80 is dropped.
        Drag(horizontal.gameObject, new Vector2(0, 0), new Vector2(500, 80));
        Assert.Equal(new Vector3(300, 0, 0), horizontal.transform.position);
        Assert.True(DragUI_Horizontal_OnePoint.isDrag);
        // Going from 300 to -100 gives 0, so 0 is the left limit.
        Drag(horizontal.gameObject, new Vector2(300, 0), new Vector2(-100, 0));
        Assert.Equal(0, horizontal.transform.position.x);
        // A PointerDown on its own clears the static isDrag flag that the drag above set.
        Host.Pointer(horizontal.gameObject, EventTriggerType.PointerDown, new Vector2(0, 0), new Vector2(0, 0));
        Assert.False(DragUI_Horizontal_OnePoint.isDrag);

        // Only y follows: x 40 is dropped, and y 200 is still below the target's 300.
        Drag(vertical.gameObject, new Vector2(0, 0), new Vector2(40, 200));
        Assert.Equal(new Vector3(0, 200, 0), vertical.transform.position);
        // A further 200 would reach y 400, so the result of 300 shows that the target's y caps the
        // move.
        Drag(vertical.gameObject, new Vector2(0, 200), new Vector2(0, 400));
        Assert.Equal(300, vertical.transform.position.y);
        Assert.True(DragUI_Vertical_OnePoint.isDrag);

        // Five pulls of 10 must give x = 60 to three decimals. Twenty more must leave x between
        // 100 and 112, that is, at most 12 past Right.
        Pull(horizontalTwo, 10, 0, 5);
        Assert.Equal(60, horizontalTwo.transform.position.x, 3);
        Pull(horizontalTwo, 10, 0, 20);
        Assert.InRange(horizontalTwo.transform.position.x, 100, 112);
        // Forty pulls of -10 carry the control to Left at -100, again overshooting by no more than
        // 12.
        Pull(horizontalTwo, -10, 0, 40);
        Assert.InRange(horizontalTwo.transform.position.x, -112, -100);
        Assert.True(DragUI_Horizontal_TwoPoint.isDrag);

        // The vertical two-point control behaves the same between Bottom (-100) and Top (100), and
        // its x must stay exactly 0.
        Pull(verticalTwo, 0, -10, 40);
        Assert.InRange(verticalTwo.transform.position.y, -112, -100);
        Pull(verticalTwo, 0, 10, 40);
        Assert.InRange(verticalTwo.transform.position.y, 100, 112);
        Assert.Equal(0, verticalTwo.transform.position.x);
        Assert.True(DragUI_Vertical_TwoPoint.isDrag);
    }

    [Fact]
    public void SliderMovesOnePageOnAFlickOrAHalfScreenSwipeClampedToThePages()
    {
        SliderPanel slider = null;
        Host.Scene(() =>
        {
            GameObject canvas = new GameObject("Canvas");
            slider = Add<SliderPanel>(canvas, "Pages");
            for (int i = 0; i < 3; i++)
            {
                // The three pages sit 1080 apart, at x 0, 1080 and 2160. Page n counts as shown
                // when the slider itself is at x = -1080 * n, which is what swipe checks.
                Child(slider.gameObject, "Page_" + i).transform.position = new Vector3(i * 1080, 0, 0);
            }
            slider.CheckPoint = Child(canvas, "CheckPoint").transform;
            slider.SelectOnePoint = Add<Image>(canvas, "Point_1");
            slider.SelectTwoPoint = Add<Image>(canvas, "Point_2");
            slider.SelectThreePoint = Add<Image>(canvas, "Point_3");
            slider.isSelect = Resources.Load<Sprite>("Common/IsSelect");
            slider.noSelect = Resources.Load<Sprite>("Common/NoSelect");
            slider.homingTime = 0.5f;
            slider.homingCurve = iTween.EaseType.easeOutQuad;
        });
        Host.Step(Frame);
        // After one frame the first dot already shows the isSelect sprite.
        Assert.Same(slider.isSelect, slider.SelectOnePoint.sprite);

        // Sends BeginDrag at from, one Drag to to with delta to - from, and EndDrag whose delta is
        // lastDelta. After 0.3 s, less than the 0.5 s homingTime, the slider must still be moving;
        // after 0.6 s it must rest at -1080 * page.
        Action<float, float, float, float> swipe = (from, to, lastDelta, page) =>
        {
            Host.Pointer(slider.gameObject, EventTriggerType.BeginDrag, new Vector2(from, 0), new Vector2(0, 0));
            Host.Pointer(slider.gameObject, EventTriggerType.Drag, new Vector2(to, 0), new Vector2(to - from, 0));
            Host.Pointer(slider.gameObject, EventTriggerType.EndDrag, new Vector2(to, 0), new Vector2(lastDelta, 0));
            Host.Run(0.3f, Frame);
            Assert.NotEqual(-1080 * page, slider.transform.position.x);
            Host.Run(0.3f, Frame);
            Assert.Equal(-1080 * page, slider.transform.position.x, 3);
        };
        // A 20-pixel move left with a last delta of -20 is a flick and turns from page 0 to page
        // 1. The dots then show only the second as selected.
        swipe(800, 780, -20, 1);
        Assert.Equal(new[] { slider.noSelect, slider.isSelect, slider.noSelect },
            new[] { slider.SelectOnePoint.sprite, slider.SelectTwoPoint.sprite, slider.SelectThreePoint.sprite });
        // A 300-pixel move, less than half the 1080 width, with a slow last delta of -0.5 stays on
        // page 1. The 600-pixel move below is more than half and goes to page 2.
        swipe(800, 500, -0.5f, 1);
        swipe(800, 200, -0.5f, 2);
        Assert.Same(slider.isSelect, slider.SelectThreePoint.sprite);
        // A forward flick on the last page still leaves page 2, so paging is clamped. A rightward
        // flick of 20 then goes back to page 1.
        swipe(800, 780, -20, 2);
        swipe(200, 220, 20, 1);
    }

    [Fact]
    public void FrameAnimationLoopsHoldsOrPlaysOnceTheClickRingRestartsAndThePointerBobsAfterItsDelay()
    {
        Sprite first = Resources.Load<Sprite>("Effects/First"), second = Resources.Load<Sprite>("Effects/Second");
        AnimationHelper loop = null, hold = null, once = null;
        HandClickEffects ring = null;
        PointAnimation pointer = null;
        Host.Scene(() =>
        {
            GameObject canvas = new GameObject("Canvas");
            Func<string, AnimationHelper> animation = name =>
            {
                AnimationHelper helper = Add<Image>(canvas, name).gameObject.AddComponent<AnimationHelper>();
                helper.sprites = new[] { first, second };
                // Two sprites at 0.1 s each make a two-frame cycle; Host.Run below steps in 0.1 s
                // frames to match.
                helper.playInterval = 0.1f;
                return helper;
            };
            loop = animation("Loop");
            hold = animation("Hold");
            hold.Loop = false;
            once = animation("Once");
            once.once = true;
        });
        Func<Component, Sprite> shown = c => c.GetComponent<Image>().sprite;

        // After four 0.1 s steps, the looping and held helpers both show second. The once helper
        // has no sprite yet because nothing has started it.
        Host.Run(0.4f, 0.1f);
        Assert.Equal(new[] { second, second, null }, new[] { shown(loop), shown(hold), shown(once) });
        // After two more steps, loop has come round to first, while hold, with Loop off, stays on
        // its last sprite.
        Host.Run(0.2f, 0.1f);
        Assert.Equal(new[] { first, second }, new[] { shown(loop), shown(hold) });

        // PlayOnce runs through both sprites and stops on second, which is still shown a full
        // second later. A second PlayOnce starts over from first.
        once.PlayOnce();
        Host.Run(0.4f, 0.1f);
        Assert.Same(second, shown(once));
        Host.Run(1, 0.1f);
        Assert.Same(second, shown(once));
        once.PlayOnce();
        Host.Run(0.2f, 0.1f);
        Assert.Same(first, shown(once));

        Restart();
        Host.Scene(() =>
        {
            GameObject canvas = new GameObject("Canvas");
            ring = Add<Image>(canvas, "Ring").gameObject.AddComponent<HandClickEffects>();
            pointer = Add<PointAnimation>(canvas, "Pointer");
            pointer.delayTime = 0.5f;
        });
        // Records the pointer's y after each of 40 steps of 0.1 s.
        float[] heights = Enumerable.Range(0, 40).Select(i =>
        {
            Host.Step(0.1f);
            return pointer.transform.position.y;
        }).ToArray();
        // The first five samples, 0.5 s in all, match delayTime, and y stays 0 through them. The
        // pointer then peaks at exactly 11 and returns to 0 somewhere after the peak.
        Assert.All(heights.Take(5), y => Assert.Equal(0, y));
        Assert.Equal(11, heights.Max());
        Assert.Contains(0, heights.Skip(Array.IndexOf(heights, 11f)));
        // At 118 steps after the scene was built, the ring's x scale lies between 1.8 and 1.81.
        // One step later it is 1.005, so the ring has started over near its base size.
        Host.Run(78 * 0.1f, 0.1f);
        Assert.InRange(ring.transform.localScale.x, 1.8f, 1.81f);
        Host.Step(0.1f);
        Assert.Equal(1.005f, ring.transform.localScale.x, 4);
    }

    [Fact]
    public void TimedHelpersActOnceTheirDelayHasPassedOverFrames()
    {
        Image image = null;
        GameObject on = null, off = null, movie = null, canvas = null;
        Host.Scene(() =>
        {
            image = new GameObject("Image").AddComponent<Image>();
            on = new GameObject("On");
            on.SetActive(false);
            off = new GameObject("Off");
            movie = new GameObject("Movie");
            movie.AddComponent<VideoPlayer>();
            movie.SetActive(false);
            canvas = new GameObject("Canvas");
            // TimeHelper.audioSource is static and must be set before PlayAudio is used.
            TimeHelper.audioSource = new GameObject("Sound").AddComponent<AudioSource>();
        });
        // Each frame steps 0.5 s and then calls the helper once, as a script would from Update.
        // The helpers act through repeated calls, not through a single call.
        Action<int, Action> frames = (count, helper) =>
        {
            for (int i = 0; i < count; i++)
            {
                Host.Step(0.5f);
                helper();
            }
        };
        int fired = 0;
        // Two calls, one second of steps, do not fire the action; the third call fires it exactly
        // once.
        frames(2, () => TimeHelper.Timer(1, () => fired++));
        Assert.Equal(0, fired);
        frames(1, () => TimeHelper.Timer(1, () => fired++));
        Assert.Equal(1, fired);

        // The same three-call pattern holds here: on becomes active and off inactive only on the
        // third call.
        frames(2, () => TimeHelper.ChangeActive(on, off, 1));
        Assert.False(on.activeSelf);
        frames(1, () => TimeHelper.ChangeActive(on, off, 1));
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);

        Sprite next = Resources.Load<Sprite>("Effects/Next");
        frames(2, () => TimeHelper.ChangeNextImage(image, next, 1));
        Assert.Null(image.sprite);
        frames(1, () => TimeHelper.ChangeNextImage(image, next, 1));
        Assert.Same(next, image.sprite);
        // With the extra true argument, three calls leave the image's alpha at 1. The shared
        // static TimeHelper.timer reads 0 afterwards, so the next helper starts its count from
        // zero.
        frames(3, () => TimeHelper.ChangeNextImage(image, Resources.Load<Sprite>("Effects/Faded"), true, 1));
        Assert.Equal(1, image.color.a);
        Assert.Equal(0, TimeHelper.timer);

        VideoClip clip = new VideoClip();
        // On firing, the movie object is activated, the canvas is deactivated and the clip is
        // handed to the VideoPlayer.
        frames(3, () => TimeHelper.ChangeNextMovie(movie, clip, canvas, 1));
        Assert.True(movie.activeSelf);
        Assert.False(canvas.activeSelf);
        Assert.Same(clip, movie.GetComponent<VideoPlayer>().clip);

        AudioClip intro = Resources.Load<AudioClip>("AudioClips/Intro"), loop = Resources.Load<AudioClip>("AudioClips/Loop");
        // The intro clip is in the source for the first two calls; on the third call, when the
        // delay is reached, it is replaced by the loop clip.
        frames(2, () => TimeHelper.PlayAudio(intro, 1, loop));
        Assert.Same(intro, TimeHelper.audioSource.clip);
        frames(1, () => TimeHelper.PlayAudio(intro, 1, loop));
        Assert.Same(loop, TimeHelper.audioSource.clip);

        // IsSameOrSubclassOf is true for Image as a Graphic and false for the unrelated Text.
        Assert.True(image.IsSameOrSubclassOf<Graphic>());
        Assert.False(image.IsSameOrSubclassOf<Text>());
    }
}
