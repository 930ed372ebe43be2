/*
 * Drives the old player build, with OkScend_PlayTool as its only scene, on the test session. Load
 * starts it and runs six frames, and the first screen (Warm-up) is then shown with camera preset
 * 2. Tests click UI under uiMain and bt_box, point, press and drag the mouse on world objects, and
 * send API_LoodScend. They then check texts, sprite names, camera aim, player and disc positions,
 * and the static state on OkScend_PlayTool and OkScend_PlayToolV1. Hold leaves the button down so
 * the pointer can move before Drop releases it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The old player (OkScend_PlayTool, its own build's scene 0) on the tests' session.</summary>
public class OldPlayerTests
{
    const string Root = "OkScend_PlayTool/";
    const string UI = Root + "uiMain/";
    const string Btn = UI + "bt_box/";

    static void Load()
    {
        Run.Start("OkScend_PlayTool");
        Host.RunFrames(6);
    }
    static GameObject O(string path) { return Host.Object(path); }
    static string Text(string path) { return O(path).GetComponent<Text>().text; }
    static string Sprite(string path) { return O(path).GetComponent<Image>().sprite.name; }
    static Transform Camera() { return O(Root + "plan_Camera").transform; }
    static void AssertNear(Vector3 expected, Vector3 actual, float tolerance)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }
    /// <summary>The camera looks at the point: its forward runs toward it.</summary>
    static void AssertLooksAt(Vector3 point)
    {
        // Both unit vectors are compared within 0.001, so the camera's forward must point at the
        // given point.
        AssertNear((point - Camera().position).normalized, Camera().forward, 0.001f);
    }
    static string PlayerPath(int index)
    {
        // Player order is whatever FindObjectsOfType returns. The path runs through the root and
        // the player's name to its first child, which is the object whose position the tests read.
        GameObject[] players = Object.FindObjectsOfType<OkPfb_Player>().Select(p => p.gameObject).ToArray();
        return Root + players[index].name + "/" + players[index].transform.GetChild(0).name;
    }
    /// <summary>The user's left button on the world: down where the mouse is, held for some frames.</summary>
    static void Hold(int frames) { Host.MouseButton(0, true); Host.RunFrames(frames); }
    static void Drop() { Host.MouseButton(0, false); Host.RunFrames(1); }

    [Fact]
    public void LoadShowsTheScreenWithTitlesAndInfoTexts()
    {
        Load();
        // the loading window was made under uiMain and is closed again
        Assert.False(O(UI + "OkPfb_WinLoading").activeSelf);
        // API_LoadingStart must be logged before API_LoadingEnd.
        Assert.True(Host.Log.IndexOf("API_LoadingStart") < Host.Log.IndexOf("API_LoadingEnd"));
        Assert.Equal("pitch_texture_3", O(Root + "OKPitchFloor").GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Equal("3", Object.FindObjectsOfType<OkPfb_PitchMarks>().Single().ok_StyleId);
        AssertNear(new Vector3(100, 12, 50), Object.FindObjectsOfType<OkPfb_Equipment>().Single().transform.GetChild(0).position, 0.01f);
        // Player 0 starts at (-200, 0, 0), a position the selection test relies on.
        AssertNear(new Vector3(-200, 0, 0), O(PlayerPath(0)).transform.position, 0.01f);
        Assert.Equal("Start", Object.FindObjectsOfType<OkPfb_Text>().Single().transform.Find("textInfo").GetComponent<TextMesh>().text);
        Assert.Equal("Test session", Text(UI + "title_box/play_title"));
        Assert.Equal("Warm-up", Text(UI + "title_box/play_itemtitle"));
        Assert.Equal("\nFirst part.\nSecond part.", Text(UI + "win_sessioninfo/txt_sessionInfo"));
        Assert.Equal("\nPass and move.", Text(UI + "win_scendinfo/txt_scendInfo"));
        // preset 2 is the top row's middle: the camera looks at plan_Origin there
        AssertNear(new Vector3(0, 0, 500), O(Root + "plan_Origin").transform.position, 0.01f);
        AssertLooksAt(new Vector3(0, 0, 500));
        Assert.True(OkScend_PlayTool.loodStatus);
        Assert.True(OkScend_PlayTool.okPlayTime > 0);
    }

    [Fact]
    public void ScreenListShowsTitlesAndAPickReloadsOnThatScreen()
    {
        Load();
        Host.Click(UI + "title_box/bt_list");
        Assert.True(O(UI + "win_scenlist").activeSelf);
        // Each row shows "> " plus a screen title. Rows past the session's two screens stay empty.
        Assert.Equal("> Warm-up", Text(UI + "win_scenlist/text_senditem0"));
        Assert.Equal("> Small game", Text(UI + "win_scenlist/text_senditem1"));
        Assert.Equal("", Text(UI + "win_scenlist/text_senditem2"));

        Host.Click(UI + "win_scenlist/text_senditem1");
        Host.RunFrames(6);
        // Picking row 1 sets mySession_ScreenId to 1 and reloads with the second screen's titles,
        // comments and objects.
        Assert.Equal(1, OkScend_PlayToolV1.mySession_ScreenId);
        Assert.Equal("Small game", Text(UI + "title_box/play_itemtitle"));
        Assert.Equal("\nFour against four.", Text(UI + "win_scendinfo/txt_scendInfo"));
        Assert.Equal(2, Object.FindObjectsOfType<OkPfb_Line>().Length);
        Assert.Single(Object.FindObjectsOfType<OkPfb_Rectangle>());
        Assert.Equal(2, Object.FindObjectsOfType<OkPfb_Player>().Length);
    }

    [Fact]
    public void TitleShowsAndHidesTheOverviewAndTheInfoButtonTheComments()
    {
        Load();
        Host.Click(UI + "title_box/play_title");
        Assert.True(O(UI + "win_sessioninfo").activeSelf);
        Host.Click(UI + "title_box/play_title");
        Assert.False(O(UI + "win_sessioninfo").activeSelf);

        Host.Click(Btn + "bt_showscendinfo");
        Assert.True(O(UI + "win_scendinfo").activeSelf);
        // The info button shows info1 while the comments window is open and info once it is
        // closed.
        Assert.Equal("play_bt_info1", Sprite(Btn + "bt_showscendinfo"));
        Host.Click(Btn + "bt_showscendinfo");
        Assert.False(O(UI + "win_scendinfo").activeSelf);
        Assert.Equal("play_bt_info", Sprite(Btn + "bt_showscendinfo"));
    }

    [Fact]
    public void CameraPanelMarksThePresetAndAPickTurnsTheCameraToIt()
    {
        Load();
        Host.Click(Btn + "bt_selectCamera");
        Assert.True(O(UI + "camera_select").activeSelf);
        // c2 is marked because it is the loaded screen's preset, while the others such as c7 show
        // null.
        Assert.Equal("play_camera_true", Sprite(UI + "camera_select/camera_select_box/c2"));
        Assert.Equal("play_camera_null", Sprite(UI + "camera_select/camera_select_box/c7"));

        Host.Click(UI + "camera_select/camera_select_box/c13");
        Host.RunFrames(1);
        Assert.False(O(UI + "camera_select").activeSelf);
        Assert.Equal("13", OkScend_PlayTool.okScreen._cameraTarget);
        // c13: bottom row, fourth column
        AssertNear(new Vector3(500, 0, -500), O(Root + "plan_Origin").transform.position, 0.01f);
        AssertLooksAt(new Vector3(500, 0, -500));
    }

    [Fact]
    public void FloorButtonTurnsTheTextureOneToFourAndBack()
    {
        Load();
        string[] seen = new string[4];
        for (int i = 0; i < 4; i++)
        {
            Host.Click(Btn + "bt_selectFloor");
            seen[i] = OkScend_PlayTool.okScreen._pitchFloorId + ":" + O(Root + "OKPitchFloor").GetComponent<MeshRenderer>().material.mainTexture.name;
        }
        // Each click shows the next texture, 4, 1, 2 and then 3, while the stored id reads 3, 4, 1
        // and then 2. Four clicks end on the loaded pitch_texture_3.
        Assert.Equal(new[] { "3:pitch_texture_4", "4:pitch_texture_1", "1:pitch_texture_2", "2:pitch_texture_3" }, seen);
    }

    static Vector3 MouseDrag(float x0, float x1)
    {
        // Both ends of the drag are at height 700 and only x changes, so the drag is horizontal
        // and the tests read its effect on yaw.
        Host.MouseMove(x0, 700);
        Host.RunFrames(1);
        Host.MouseButton(0, true);
        Host.RunFrames(1);
        Host.MouseMove(x1, 700);
        Host.RunFrames(2);
        Drop();
        return Camera().eulerAngles;
    }

    [Fact]
    public void LockSwitchesItsPictureAndStopsTheMouseTurningTheView()
    {
        Load();
        Vector3 before = Camera().eulerAngles;
        Vector3 turned = MouseDrag(100, 300);
        // Unlocked, a 200-pixel drag must turn the camera's yaw by more than 1 degree.
        Assert.True(Mathf.Abs(turned.y - before.y) > 1f);

        Host.Click(Btn + "bt_scaleLook");
        Assert.Equal("play_bt_looking", Sprite(Btn + "bt_scaleLook"));
        // Locked, the reverse drag must leave the euler angles exactly as the first drag left
        // them.
        Assert.Equal(turned, MouseDrag(300, 100));

        Host.Click(Btn + "bt_scaleLook");
        Assert.Equal("play_bt_lookend", Sprite(Btn + "bt_scaleLook"));
    }

    [Fact]
    public void NotesDrawADragAndClearRemovesTheLastLineButNeverItself()
    {
        Load();
        Host.Click(Btn + "bt_selectText");
        Assert.True(O(UI + "txt_box").activeSelf);
        Host.MouseMove(100, 100);
        Hold(1);
        // Each move gets its own frame and becomes a point of the line at y = 100 + x/2, after the
        // point where the button went down: (100,100), (200,200), (300,250), (400,300).
        foreach (int x in new[] { 200, 300, 400 }) { Host.MouseMove(x, 100 + x / 2); Host.RunFrames(1); }
        Drop();
        Transform box = O(UI + "txt_box").transform;
        // txt_box holds its clear button plus the one line that was drawn.
        Assert.Equal(2, box.childCount);
        Assert.Equal(new[] { new Vector2(100, 100), new Vector2(200, 200), new Vector2(300, 250), new Vector2(400, 300) },
            box.GetChild(1).GetComponent<Vectrosity.VectorObject>().vectorLine.points2);

        Host.Click(UI + "txt_box/bt_text_clear");
        Assert.Equal(1, box.childCount);
        // A second clear with no lines left keeps the clear button as the only child.
        Host.Click(UI + "txt_box/bt_text_clear");
        Assert.Equal("bt_text_clear", box.GetChild(0).name);

        Host.Click(Btn + "bt_selectText");
        Assert.False(O(UI + "txt_box").activeSelf);
    }

    [Fact]
    public void HoldingRotateOrZoomMovesTheCameraUntilRelease()
    {
        Load();
        Host.Press(Btn + "bt_rotationXR");
        Host.RunFrames(10);
        Host.Release(Btn + "bt_rotationXR");
        // Ten held frames at 0.4 degrees from the pan of 10 give 14 degrees, and the five frames
        // after the release must not add to that.
        Host.RunFrames(5);
        // 0.4 degrees a frame from the screen's pan of 10
        Assert.Equal(14f, Camera().eulerAngles.y, 2);

        Host.Press(Btn + "bt_scaleMax");
        Host.RunFrames(10);
        Host.Release(Btn + "bt_scaleMax");
        // Ten held frames at 8 each take 80 off the zoom of 1200, which leaves 1120 from the
        // preset-2 target.
        Host.RunFrames(5);
        // 8 a frame nearer than the screen's zoom of 1200
        Assert.Equal(1120f, Vector3.Distance(Camera().position, new Vector3(0, 0, 500)), 1);
    }

    [Fact]
    public void SelectMoveAndTurnAPlayer()
    {
        Load();
        string player = PlayerPath(0), disc = Root + "OkButton/ok_bottom", arrow = Root + "OkArrow(Clone)/Select(Clone)/Arrow";
        // With the pointer on the player, a three-frame hold turns the move status on and puts the
        // disc and the selection arrow under the player.
        Host.PointAt(player);
        Host.RunFrames(1);
        Hold(3);
        Assert.Equal("status_move1", Sprite(UI + "btn_status_move"));
        AssertNear(new Vector3(-200, 0, 0), O(disc).transform.position, 0.01f);
        AssertNear(new Vector3(-200, 0, 0), O(Root + "OkArrow(Clone)/Select(Clone)").transform.position, 0.01f);

        // a drag to the pitch's centre takes the player and its disc there; the release dims the disc
        Host.PointAt(Root + "OKPitchFloor");
        Host.RunFrames(2);
        Drop();
        AssertNear(new Vector3(0, 0, 0), O(player).transform.position, 0.1f);
        AssertNear(new Vector3(0, 0, 0), O(disc).transform.position, 0.1f);
        Assert.Equal("status_move", Sprite(UI + "btn_status_move"));
        // After the release the disc fades to alpha 0.3.
        Assert.Equal(0.3f, O(disc).GetComponent<MeshRenderer>().material.color.a, 3);

        // a tap turns the arrow with the player (facing the camera); a press on it and a drag turn the player to the pointer
        Host.PointAt(player);
        Host.RunFrames(1);
        // A two-frame hold followed by a release is the tap that brings up the turn arrow.
        Hold(2);
        Drop();
        Host.PointAt(arrow);
        Host.RunFrames(1);
        Hold(2);
        Assert.Equal("status_arrow1", Sprite(UI + "btn_status_arrow"));
        Assert.Equal(1f, O(arrow).GetComponent<MeshRenderer>().material.color.a, 3);
        Host.PointAt(Root + "plan_Origin");
        Host.RunFrames(2);
        Drop();
        // The player is at the origin and plan_Origin is at (0, 0, 500), so turning toward it
        // gives a forward of (0, 0, 1). The arrow fades back to 0.3 afterwards.
        AssertNear(new Vector3(0, 0, 1), O(player).transform.forward, 0.01f);
        Assert.Equal(0.3f, O(arrow).GetComponent<MeshRenderer>().material.color.a, 3);
    }

    [Fact]
    public void AnAnimatedPlayerRunsAlongItsLineAfterTheLoad()
    {
        Load();
        // "1" loads the second screen. Its run_1 player starts at (-300, 0, 0), must be at (300,
        // 0, -300) after 250 frames and must still be active.
        Host.Send("OkScend_PlayTool", "API_LoodScend", "1");
        Host.RunFrames(6);
        OkPfb_Player runner = Object.FindObjectsOfType<OkPfb_Player>().Single(p => p.ok_PlayerData._animObjectId == "run_1");
        AssertNear(new Vector3(-300, 0, 0), runner.transform.GetChild(0).position, 0.01f);
        Host.RunFrames(250);
        AssertNear(new Vector3(300, 0, -300), runner.transform.GetChild(0).position, 0.01f);
        Assert.True(runner.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void BackButtonCallsBreakAndTheProgramQuits()
    {
        Load();
        Host.Click(UI + "title_box/bt_houtui");
        Assert.Contains("API_Break", Host.Log);
        Assert.True(Host.QuitRequested);
    }

    // ---- rules the jobs rest on ----

    [Fact]
    public void EscapeOnThePhoneCallsBreakInTheAppAndTheProgramStays()
    {
        Load();
        // The platform is switched after the load. Escape then reaches the activity as
        // unity_break, and no quit is requested.
        Host.Platform = RuntimePlatform.Android;
        Host.SetKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        Assert.Contains("unity_break", Host.AndroidCalls);
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void WithoutItsFileTheLoadFailsAndTheButtonsWait()
    {
        // The data file is deleted before any frame runs. After three frames error 29 has been
        // logged, the list button opens nothing and the loading window stays up.
        File.Delete(Path.Combine(Run.Start("OkScend_PlayTool"), "StreamingAssets", "XmlData", "u3d_data.xml"));
        Host.RunFrames(3);
        Assert.Contains("API_Error:29:XML文件加载失败！", Host.Log);
        Host.Click(UI + "title_box/bt_list");
        Assert.False(O(UI + "win_scenlist").activeSelf);
        Assert.True(O(UI + "OkPfb_WinLoading").activeSelf);
    }

    [Fact]
    public void AnEmptyRowOfTheListReloadsNothing()
    {
        Load();
        GameObject root = O(Root);
        Host.Click(UI + "title_box/bt_list");
        // Row 4 has no screen, so clicking it keeps the same root object, which shows no reload
        // happened, and opens no loading window.
        Host.Click(UI + "win_scenlist/text_senditem4");
        Host.RunFrames(2);
        Assert.Same(root, O(Root));
        Assert.False(O(UI + "OkPfb_WinLoading").activeSelf);
    }
}
