/*
 * Plays the example's scene through a Player and checks what the player sees: the expiry check
 * removing the main camera, the start button and the start triangle, linking stars, the end of
 * each picture, the restart, recording and the deer reveal. Each test builds a fresh Player, which
 * resets the scripts' static flags and rebuilds the scene, and then moves time and the head only
 * through the viewer's wait, gaze and look commands. The waits are the seconds that fades, growth
 * and holds need, and the asserted ranges leave room for the frame steps in between.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, played through the example's scene.</summary>
public class GameplayTests
{
    /// <summary>
    /// Reads the alpha of the object's first renderer material; each renderer has its own material,
    /// so a fade on one object shows on no other.
    /// </summary>
    static float Alpha(GameObject obj) => obj.GetComponent<Renderer>().material.color.a;

    /// <summary>
    /// Shared ending of both start tests: the start UI is hidden, picture 0 is current and the only
    /// active picture, and all three marks exist.
    /// </summary>
    static void AssertFirstPictureStarted(Player player)
    {
        Assert.False(GameObject.Find("start_ui").transform.Find("start").gameObject.activeSelf);
        Assert.False(GameObject.Find("start_ui").transform.Find("logo").gameObject.activeSelf);
        Assert.Equal(0, Player.Manager.curFrameIndex);
        // For each picture, active must equal being the current one, so a stray active picture
        // fails too.
        Assert.All(Player.Manager.baseGameFrameList, frame => Assert.Equal(frame == Player.Current, frame.gameObject.activeSelf));
        Assert.Equal(3, CheckObj.Instance.objList.Count);
        // Cover throws when no pitch and yaw put all three marks on stars, so this also proves the
        // first picture can be played.
        player.Cover(Player.Current);
    }

    [Fact]
    public void TheExpiryCheckRemovesTheMainCamera()
    {
        var player = new Player();
        // The scene is built without UseTime, so the check is added to the head by hand here.
        player.Head.AddComponent<UseTime>();
        Assert.NotNull(Camera.main);
        player.Wait(0.02);
        Assert.Null(Camera.main);
    }

    [Fact]
    public void GazingAtTheStartButtonGrowsItAndStartsTheGame()
    {
        var player = new Player();
        player.Wait(0.2);
        GameObject button = GameObject.Find("start"), logo = GameObject.Find("logo");
        // After 0.2 s the button has faded in to between 0.9 and 0.99; gazing at it sets it
        // straight to 1.
        Assert.InRange(Alpha(button), 0.9f, 0.99f);
        player.Do("gaze start");
        Assert.Equal(1, Alpha(button));
        player.Wait(1);
        // The scale is sampled after one and two seconds of gaze: about 67, then about 70, by
        // which time start_explode exists.
        Assert.InRange(button.transform.localScale.x, 66.5f, 67.5f);
        player.Wait(1);
        Assert.InRange(button.transform.localScale.x, 70, 70.2f);
        Assert.NotNull(GameObject.Find("start_explode"));
        // A bare gaze names no target, so the pointer leaves the button.
        player.Do("gaze");
        player.Wait(1.1);
        Assert.Null(GameObject.Find("start_explode"));
        // 1.1 s after looking away the explosion is gone and the logo and button are about half
        // faded.
        Assert.InRange(Alpha(logo), 0.4f, 0.6f);
        Assert.InRange(Alpha(button), 0.4f, 0.6f);
        player.Wait(2.1);
        AssertFirstPictureStarted(player);
    }

    [Fact]
    public void CoveringTheStartTriangleWithTheHeadStartsTheGame()
    {
        var player = new Player();
        player.Wait(0.2);
        var startFrame = StartGame.Instance.startGameFrame;
        player.Cover(startFrame);
        // Output captures the console, so exactly one line starting with the pick sound must
        // appear within 0.1 s of covering the triangle.
        Assert.Single(Player.Output(() => player.Wait(0.1)), line => line.StartsWith("sound: pick"));
        Assert.False(startFrame.gameObject.activeSelf);
        // The start button is still active here, fading, and the first picture only appears after
        // another 3.1 s.
        Assert.True(GameObject.Find("start").activeSelf);
        player.Wait(3.1);
        AssertFirstPictureStarted(player);
    }

    [Fact]
    public void CoveringTheMarksLinksAStarAndSevenLinksFinishAPicture()
    {
        var player = new Player();
        // StartByGaze waits 0.2 + 2 + 3.2 = 5.4 s in all, enough for the first picture to be
        // current.
        player.StartByGaze();
        var frame = Player.Current;
        Vector3 mark = CheckObj.Instance.objList[0].transform.localPosition;
        player.Cover(frame);
        player.Wait(0.1);
        Assert.Equal(1, frame.curActiveCount);
        Assert.Same(frame.transform, Assert.Single(frame.lineList).transform.parent);
        // The marks move once a star is linked, so the next Cover has to find new angles.
        Assert.NotEqual(mark, CheckObj.Instance.objList[0].transform.localPosition);
        // Links until the index leaves picture 0; with 8 stars the picture ends after 7 links, so
        // it holds 7 lines.
        while (Player.Manager.curFrameIndex == 0)
            player.Link();
        Assert.Equal(7, frame.curActiveCount);
        Assert.Equal(7, frame.lineList.Count);
        Assert.Equal(1, Player.Manager.curFinishCount);
        Assert.True(Player.Current.gameObject.activeSelf);
        // The next picture starts from its own count, so one link gives 1.
        player.Link();
        Assert.Equal(1, Player.Current.curActiveCount);
    }

    [Fact]
    public void EachPictureEndsWithItsStillPictureShownAndItsStarsHidden()
    {
        var player = new Player();
        player.StartByGaze();
        // A copy of the list is kept so that picture 11, the deer, can still be reached by index
        // after the game ends.
        var frames = Player.Manager.baseGameFrameList.ToList();
        player.PlayAll();
        Transform deer = frames[11].transform.Find("lu_move");
        player.Wait(6);
        Quaternion turn = deer.localRotation;
        player.Wait(1);
        // The moving deer is still turning 6 s after the last link.
        Assert.NotEqual(turn, deer.localRotation);
        player.Wait(24.5);
        // At 30.5 s the deer's still picture is about half faded in; by 36 s it is fully in.
        Assert.InRange(Alpha(frames[11].transform.Find("lu_static").gameObject), 0.35f, 0.65f);
        player.Wait(5.5);
        string[] stills = { "constellation_taurus_001", "constellation_taurus_001", "staticObj", "constellation_cancer_001", "constellation_lion_001", "staticObj", "libraStaticObj", "constellation_xiezi_001", "constellation_renma_001", "aquariusStaticObj", "constellation_jingyu_001", "lu_static" };
        for (int index = 0; index < frames.Count; index++)
        {
            GameObject still = frames[index].transform.Find(stills[index]).gameObject;
            Assert.True(still.activeSelf, stills[index]);
            // Equal to two decimal places, so a fade that stops just short of 1 still passes.
            Assert.Equal(1f, Alpha(still), 2);
            // BallFunction sits on a child of each star object, so its parent is the star object
            // that must be hidden.
            Assert.All(frames[index].ballFunctionList, star => Assert.False(star.transform.parent.gameObject.activeSelf));
        }
    }

    [Fact]
    public void AfterTheLastPictureHoldingTheGazeOnRestartRebuildsEveryPicture()
    {
        var player = new Player();
        player.StartByGaze();
        player.PlayAll();
        var old = Player.Manager.baseGameFrameList.ToList();
        GameObject control = Game.Restart.Instance.gameObject;
        Assert.False(CheckObj.Instance.gameObject.activeSelf);
        // 33 s after the last link the restart control appears; until then the marks stay hidden.
        player.Wait(33);
        Assert.True(control.activeSelf);
        player.Do("look 0 0");
        player.Wait(1.5);
        // With the head turned to 0 0, the control grows to between 90 and 96 after 1.5 s and is
        // gone 1.6 s later.
        Assert.InRange(control.transform.localScale.x, 90, 96);
        player.Wait(1.6);
        Assert.False(control.activeSelf);
        player.Wait(0.1);
        Assert.Equal(12, Player.Manager.baseGameFrameList.Count);
        // All 12 pictures are new objects, none shared with the old list.
        Assert.Empty(Player.Manager.baseGameFrameList.Intersect(old));
        Assert.Equal(0, Player.Manager.curFrameIndex);
        Assert.True(CheckObj.Instance.gameObject.activeSelf);
        // Picture 8's arrow starts hidden again in the rebuilt game.
        Assert.False(Player.Manager.baseGameFrameList[8].transform.Find("renma_arrow").gameObject.activeSelf);
        player.Link();
        Assert.Equal(1, Player.Current.curActiveCount);
    }

    [Fact]
    public void GazingAtTheRecordButtonRecordsAndLookingAwayPlaysItBack()
    {
        var player = new Player();
        player.Wait(0.1);
        player.Do("gaze record");
        Assert.True(Microphone.IsRecording(null));
        player.Wait(2);
        player.Do("gaze");
        Assert.False(Microphone.IsRecording(null));
        // The seventh AudioSource on the sound manager plays the recording back.
        AudioSource playback = SoundManager.Instance.GetComponents<AudioSource>()[6];
        Assert.True(playback.isPlaying);
        Assert.Equal(8000, playback.clip.frequency);
        Assert.Equal(10, playback.clip.length);
    }

    [Fact]
    public void CheckGameStateShowsTheDeerAtTheNeededCountAndNotBefore()
    {
        var player = new Player();
        Transform deer = GameObject.Find("DeerGame").transform;
        CheckGameState state = CheckGameState.Instance;
        // With the needed count set to 2, the first activation shows nothing and the second shows
        // both deer objects.
        state.needActiveCount = 2;
        state.AddCurActiveCount();
        Assert.False(deer.Find("lu_static").gameObject.activeSelf);
        Assert.False(deer.Find("lu_move").gameObject.activeSelf);
        state.AddCurActiveCount();
        Assert.True(deer.Find("lu_move").gameObject.activeSelf);
        GameObject still = deer.Find("lu_static").gameObject;
        Assert.True(still.activeSelf);
        // The still deer becomes active at alpha 0 and has yet to fade in.
        Assert.Equal(0, Alpha(still));
    }
}
