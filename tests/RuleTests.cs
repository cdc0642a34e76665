/*
 * Checks single rules of the game's scripts, mostly by calling them directly after a short wait:
 * the cover test, how each picture's stars are chained, when a picture counts as finished, the
 * alpha fade, the pick sounds, line growth and the restart hold. Each test builds a fresh Player
 * first, so the scene and the scripts' static flags start as at a fresh start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the gameplay rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Alpha of the renderer's own material.
    /// </summary>
    static float Alpha(Renderer renderer) => renderer.material.color.a;

    /// <summary>
    /// BallFunction sits on a child named Sphere; its connectObjList holds the star objects this
    /// star links to.
    /// </summary>
    static List<GameObject> Links(GameObject star) => star.transform.Find("Sphere").GetComponent<BallFunction>().connectObjList;

    [Fact]
    public void CheckHasCoverNeedsEveryPointOnAStarOfTheViewport()
    {
        var player = new Player();
        var points = new List<Vector3> { new Vector3(0, 0, 100), new Vector3(30, 20, 100) };
        // (0,0,50) lies in the same direction as (0,0,100), so distance along the ray does not
        // matter; (30.2,20,100) is close enough to (30,20,100) but (33,20,100) in the next call is
        // not.
        Assert.True(GameUtility.CheckHasCover(points, new List<Vector3> { new Vector3(0, 0, 50), new Vector3(30.2f, 20, 100) }, 0.01f));
        Assert.False(GameUtility.CheckHasCover(points, new List<Vector3> { new Vector3(0, 0, 50), new Vector3(33, 20, 100) }, 0.01f));
        // An empty first list gives false.
        Assert.False(GameUtility.CheckHasCover(new List<Vector3>(), points, 0.01f));

        var frame = GameObject.Find("AriesGame").GetComponent<BaseGameFrame.BaseGameFrame>();
        // Before any frame has run the picture's stars give no cover, even for these points.
        Assert.False(GameUtility.CheckHasCover(frame, points, 0.01f));
        player.Wait(0.1);
        var stars = frame.ballFunctionList.Select(star => star.transform.position).ToList();
        // Star 5 halved points the same way as star 5, so it still covers; the next call moves it
        // 30 up and fails.
        Assert.True(GameUtility.CheckHasCover(frame, new List<Vector3> { stars[2], stars[5] * 0.5f }, 0.01f));
        Assert.False(GameUtility.CheckHasCover(frame, new List<Vector3> { stars[2], stars[5] + new Vector3(0, 30, 0) }, 0.01f));
    }

    [Fact]
    public void RandomCreateLinksEachStarOnceAndShowsADistractorOffThePath()
    {
        var player = new Player();
        player.StartByGaze();
        foreach (var frame in Player.Manager.baseGameFrameList)
        {
            var stars = frame.ballFunctionList.Select(star => star.transform.parent.gameObject).ToList();
            Assert.Equal(8, stars.Count);
            var links = frame.ballFunctionList.SelectMany(star => star.connectObjList).ToList();
            // The chain starts at the one star that no other star links to.
            var path = new List<GameObject> { stars.Single(star => !links.Contains(star)) };
            // Each step must have exactly one link; the path.Count bound ends the loop if the
            // links form a cycle.
            for (var next = Links(path.Last()); next.Count > 0 && path.Count <= 8; next = Links(path.Last()))
                path.Add(Assert.Single(next));
            Assert.Equal(8, path.Count);
            // 8 steps over 8 distinct stars means one chain through every star of the picture.
            Assert.Equal(8, path.Intersect(stars).Count());
        }
        for (int round = 0; round < 3; round++)
        {
            BallFunction[] under = player.Cover(Player.Current);
            // The first mark's star links only to the second mark's star, and the third mark lies
            // on another star, the distractor.
            Assert.Same(under[1].transform.parent.gameObject, Assert.Single(under[0].connectObjList));
            Assert.DoesNotContain(under[2], under.Take(2));
            player.Link();
        }
    }

    [Fact]
    public void APictureFinishesAtOneActivationFewerThanItsStars()
    {
        var player = new Player();
        player.Wait(0.1);
        var frame = Player.Manager.baseGameFrameList[0];
        for (int index = 0; index < 6; index++)
            frame.AddCurActiveCount();
        // Six activations leave the picture open; the seventh, one fewer than the 8 stars,
        // finishes it and adds 1 to the finish count.
        Assert.False(frame.IsAllFinish());
        Assert.Equal(0, Player.Manager.curFinishCount);
        frame.AddCurActiveCount();
        Assert.True(frame.IsAllFinish());
        Assert.Equal(1, Player.Manager.curFinishCount);
    }

    [Fact]
    public void AlphaChangeEffectFadesToTheEndAlphaThenCallsBack()
    {
        var player = new Player();
        player.Wait(0.1);
        Renderer logo = GameObject.Find("logo").GetComponent<Renderer>();
        int calls = 0;
        // A fade from 0 to 1 over one second is about 0.5 after half a second and calls back only
        // once it ends.
        StartGame.Instance.AlphaChangeEffect(logo, 0, 1, 1, () => calls++);
        player.Wait(0.5);
        Assert.InRange(Alpha(logo), 0.45f, 0.55f);
        Assert.Equal(0, calls);
        player.Wait(0.6);
        Assert.Equal(1, Alpha(logo));
        Assert.Equal(1, calls);
        // A second fade from 1 to 0.25 over half a second lands exactly on 0.25 and calls back
        // again.
        StartGame.Instance.AlphaChangeEffect(logo, 1, 0.25f, 0.5f, () => calls++);
        player.Wait(0.6);
        Assert.Equal(0.25f, Alpha(logo));
        Assert.Equal(2, calls);
    }

    [Fact]
    public void PickSoundsNeverRepeatTheLastSource()
    {
        var player = new Player();
        player.Wait(0.1);
        string[] picks = Player.Output(() =>
        {
            for (int index = 0; index < 40; index++)
                SoundManager.Instance.PlayPickAudio();
        });
        Assert.Equal(40, picks.Length);
        Assert.Equal(4, picks.Distinct().Count());
        // Pairs each line with the one before it: 40 calls use 4 sounds and never the same one
        // twice in a row.
        Assert.All(picks.Skip(1).Zip(picks), pair => Assert.NotEqual(pair.First, pair.Second));
    }

    [Fact]
    public void AGrowingLineStopsAtItsEndPoint()
    {
        var player = new Player();
        player.Wait(0.1);
        // The line's end is 100 units away along x; after 0.5 s the tip is about halfway, at 45 to
        // 55.
        LineRenderLogic.Instance.AddLine(new Vector3(0, 0, 100), new Vector3(100, 0, 100));
        var line = LineRenderLogic.Instance.lineRenderObjList.Last().GetComponent<LineRenderGradient>();
        player.Wait(0.5);
        Assert.InRange(line.interPolatingPos.x, 45, 55);
        player.Wait(0.6);
        float end = line.interPolatingPos.x;
        // After 1.1 s the tip has reached the end, up to 2 units past it, and it stays there.
        Assert.InRange(end, 100, 102);
        player.Wait(0.5);
        Assert.Equal(end, line.interPolatingPos.x);
    }

    [Fact]
    public void LookingAwayFromRestartEarlyStartsTheHoldOver()
    {
        var player = new Player();
        player.Wait(0.1);
        GameObject control = Game.Restart.Instance.gameObject;
        control.SetActive(true);
        player.Do("gaze restart");
        player.Wait(2);
        // After two seconds of gaze the control has grown to between 100 and 106.
        Assert.InRange(control.transform.localScale.x, 100, 106);
        player.Do("gaze");
        // Looking away puts the scale straight back to 62, 32, 32.
        Assert.Equal(new Vector3(62, 32, 32), control.transform.localScale);
        player.Do("gaze restart");
        player.Wait(2);
        Assert.True(control.activeSelf);
        player.Wait(1.1);
        // The hold counts again from zero after looking away, so the control is still there after
        // 2 s and gone 1.1 s later.
        Assert.False(control.activeSelf);
    }
}
