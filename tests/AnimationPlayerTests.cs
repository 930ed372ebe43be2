/*
 * Drives the animation player scene through the test host. Load starts a two-scene build and
 * copies the rig and fallback bundles from the test output's Data folder into the build's
 * StreamingAssets/AnimationData. It then runs one frame, sends API_LoodAnimation with a
 * "file|title" parameter to OkScend_PlayTool and runs five more frames, so every test starts once
 * that load has finished or failed. The tests then read the title text, the instantiated rig, the
 * obj_CamereX1 camera's target and distance, the tool buttons' sprite names and the host log.
 * Camera, Picture, Near and FindBone are lookups and checks that the tests share.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The animation player (scene 1), reached from the player (scene 0) by API_LoodAnimation, on the tests' own bundles.</summary>
public class AnimationPlayerTests
{
    const string Root = "OkScend_PlayAnimation";
    const string Tool = Root + "/uiMain/tool/";

    /// <summary>Starts the build with the tests' bundles in its data folder and sends the player API_LoodAnimation.</summary>
    static void Load(string parameter)
    {
        // The returned folder is the build's data root, and the bundles are copied into it before
        // any frame runs, so they are in place when the load looks for them.
        string dir = Run.Start("OkScend_PlayToolV1", "OkScend_PlayAnimation");
        string bundles = Path.Combine(dir, "StreamingAssets", "AnimationData");
        Directory.CreateDirectory(bundles);
        foreach (string file in new[] { "rig.assetbundle", "fallback.assetbundle" })
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", file), Path.Combine(bundles, file));
        // One frame lets scene 0 start before the API message arrives.
        Host.RunFrames(1);
        Host.Send("OkScend_PlayTool", "API_LoodAnimation", parameter);
        // These five frames cover the move to scene 1 and the bundle load, and every assert in the
        // tests reads state after them.
        Host.RunFrames(5);
    }

    static obj_CamereX1 Camera() { return Host.Object(Root + "/plan_Camera").GetComponent<obj_CamereX1>(); }
    /// <summary>
    /// Toggle buttons show their state only through the sprite their Image shows, so the tests
    /// compare sprite names.
    /// </summary>
    static string Picture(string button) { return Host.Object(Tool + button).GetComponent<Image>().sprite.name; }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The check compares by distance with a 1e-4 tolerance, because positions come out of
        // transform math, and it prints both vectors when it fails.
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + ", got " + actual);
    }

    [Theory]
    [InlineData("My title", "My title")]
    [InlineData("", "动画视频")]
    public void LoadShowsTheTitleAndTheRigUnderTheRootFollowedByTheCamera(string title, string shown)
    {
        // The second data row sends nothing after the bar, and the title field must then show the
        // scene's default title string instead of staying empty.
        Load("rig|" + title);

        GameObject rig = Host.Object(Root + "/Rig(Clone)");
        Assert.Equal(shown, Host.Object(Root + "/uiMain/title/play_title").GetComponent<Text>().text);
        // The rig is instantiated under the root at this fixed position, and its Player02 mesh
        // must keep the soccer_player material from the bundle.
        Near(new Vector3(0f, 0.12f, 0f), rig.transform.position);
        Assert.Equal("soccer_player", rig.transform.Find("Player02").GetComponent<SkinnedMeshRenderer>().sharedMaterial.name);

        obj_CamereX1 cam = Camera();
        Assert.Equal(1f, cam.DistanceMin);
        Assert.Equal(20f, cam.DistanceMax);
        Assert.Same(rig, cam.TargetRotationToGame);
        Near(rig.transform.position, cam.TargetRotationTo);
        // A camera that looks at the rig from Distance away satisfies position + forward *
        // Distance == target, so this one check covers both the aim and the distance.
        Near(rig.transform.position, cam.transform.position + cam.transform.forward * cam.Distance);

        // The order matters here: the success line must be logged before API_LoadingEnd.
        int loaded = Host.Log.IndexOf("加载成功");
        Assert.True(loaded >= 0);
        Assert.True(Host.Log.IndexOf("API_LoadingEnd") > loaded);
    }

    [Theory]
    [InlineData("|My title", "API_Error:11:Animation文件名不能为空")]
    [InlineData("rig", "API_Error:14:参数类型错误")]
    public void BadParameterIsReportedAndThePlayerStays(string parameter, string error)
    {
        // An empty file name (error 11) and a parameter without a bar (error 14) both stop the
        // load before API_LoadingStart. Scene 0 stays loaded and the animation root never appears,
        // which Host.Object reports by throwing ArgumentException.
        Load(parameter);

        Assert.Contains(error, Host.Log);
        Assert.DoesNotContain("API_LoadingStart", Host.Log);
        Assert.NotNull(Host.Object("OkScend_PlayTool"));
        Assert.Throws<ArgumentException>(() => Host.Object(Root));
    }

    [Fact]
    public void MissingFileReportsTheReasonAndEndsLoading()
    {
        Load("absent|My title");

        // The failure line starts with code 13 and names the bundle with its .assetbundle
        // extension. API_LoadingEnd must still follow it, so the loading state is closed even on
        // failure.
        int error = Host.Log.FindIndex(l => l.StartsWith("API_Error:13:加载动画失败"));
        Assert.True(error >= 0);
        Assert.Contains("absent.assetbundle", Host.Log[error]);
        Assert.True(Host.Log.IndexOf("API_LoadingEnd") > error);
        Assert.DoesNotContain("加载成功", Host.Log);
        // After a failed load the camera has no target and is not ready.
        Assert.Null(Camera().TargetRotationToGame);
        Assert.False(Camera().ReadyStatus);
    }

    [Fact]
    public void SpeedButtonCyclesTheClipSpeedAndItsPicture()
    {
        Load("rig|My title");
        AnimationState clip = Host.Object(Root + "/Rig(Clone)").GetComponent<Animation>()["Take 001"];
        Assert.Equal(1f, clip.speed);

        // Four clicks step the clip speed 1 → 0.5 → 0.25 → 0.1 → 1, with sprites sd2, sd3, sd4 and
        // sd1, so the cycle ends where it began.
        foreach (var (speed, picture) in new[] { (0.5f, "atbt_play_sd2"), (0.25f, "atbt_play_sd3"), (0.1f, "atbt_play_sd4"), (1f, "atbt_play_sd1") })
        {
            Host.Click(Tool + "bt_sd");
            Assert.Equal(speed, clip.speed);
            Assert.Equal(picture, Picture("bt_sd"));
        }
    }

    [Theory]
    [InlineData("rig", "Rig(Clone)", "Players_Head", "Players_Spine", "Players_Foot", "Players_Ball")]
    [InlineData("fallback", "OldRig(Clone)", "Bip01_HeadNub", "Bip01_R_Thigh", "Bip01_R_Toe0", "Bip01_zuqiu")]
    public void ViewButtonMovesTheCameraTargetThroughTheBones(string file, string rigName, string head, string spine, string foot, string ball)
    {
        Load(file + "|My title");
        GameObject rig = Host.Object(Root + "/" + rigName);

        // Five clicks go through head, spine, foot, ball and then the whole rig, where null stands
        // for the rig itself. The fallback row checks the same cycle on a rig with other bone
        // names.
        foreach (var (bone, picture) in new[] { (head, "atbt_play_sj_tou"), (spine, "atbt_play_sj_yao"), (foot, "atbt_play_sj_jiao"), (ball, "atbt_play_sj_qiu"), (null, "atbt_play_sj_all") })
        {
            Host.Click(Tool + "bt_sj");
            GameObject target = bone == null ? rig : FindBone(rig.transform, bone).gameObject;
            obj_CamereX1 cam = Camera();
            Assert.Same(target, cam.TargetRotationToGame);
            Assert.Equal(picture, Picture("bt_sj"));
            Near(target.transform.position, cam.TargetRotationTo);
            Near(target.transform.position, cam.transform.position + cam.transform.forward * cam.Distance);
        }
    }

    /// <summary>
    /// The search is depth first over the whole subtree, because bones can sit at any depth. It
    /// returns the first match in child order, or null when no transform has the name.
    /// </summary>
    static Transform FindBone(Transform t, string name)
    {
        if (t.name == name) return t;
        foreach (Transform child in t)
        {
            Transform found = FindBone(child, name);
            if (found != null) return found;
        }
        return null;
    }

    [Fact]
    public void ZoomButtonsMoveTheCameraNearerAndFartherWithinItsLimits()
    {
        Load("rig|My title");
        obj_CamereX1 cam = Camera();
        float start = cam.Distance;

        Host.Click(Tool + "bt_sizemax");
        // Each bt_sizemax click moves the camera 0.2 nearer and each bt_sizemin click 0.2 farther,
        // so one click in and two out end at start + 0.2. The camera's real offset from the target
        // has to follow Distance.
        Assert.Equal(start - 0.2f, cam.Distance, 4);
        Assert.Equal(cam.Distance, Vector3.Distance(cam.transform.position, cam.TargetRotationTo), 3);
        Host.Click(Tool + "bt_sizemin");
        Host.Click(Tool + "bt_sizemin");
        Assert.Equal(start + 0.2f, cam.Distance, 4);

        // The loops click past each limit: 120 clicks are 24 units, more than the 19 between
        // DistanceMin 1 and DistanceMax 20. The distance must stop exactly at each limit, and the
        // camera's actual offset must stop with it.
        for (int i = 0; i < 60; i++) Host.Click(Tool + "bt_sizemax");
        Assert.Equal(cam.DistanceMin, cam.Distance);
        Assert.Equal(cam.DistanceMin, Vector3.Distance(cam.transform.position, cam.TargetRotationTo), 3);
        for (int i = 0; i < 120; i++) Host.Click(Tool + "bt_sizemin");
        Assert.Equal(cam.DistanceMax, cam.Distance);
        Assert.Equal(cam.DistanceMax, Vector3.Distance(cam.transform.position, cam.TargetRotationTo), 3);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BackButtonAndEscapeBreakAndQuitOnTheDesktop(bool escape)
    {
        Load("rig|My title");
        Assert.False(Host.QuitRequested);

        // Holding Escape for one frame and clicking the back button must end the same way on the
        // desktop: API_Break is logged and a quit is requested.
        if (escape) { Host.SetKey(KeyCode.Escape, true); Host.RunFrames(1); }
        else Host.Click(Root + "/uiMain/title/bt_houtui");

        Assert.Contains("API_Break", Host.Log);
        Assert.True(Host.QuitRequested);
    }
}
