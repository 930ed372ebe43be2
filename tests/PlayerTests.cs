/*
 * Drives the player through its two scenes as a host would and checks what appears after each call
 * or click. Each test starts from Load, which runs Run.Start on a fresh data folder, sends one
 * load call to the OkScend_PlayTool object and advances frames. The test then reads objects by
 * path under Root and checks them. Helpers Go, C and Child find scene objects, and Drag makes a
 * mouse stroke of four equal steps. The tests share a process-wide host, so they run one at a
 * time, as Support.cs requires.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

/// <summary>The player app (scene 0 OkScend_PlayToolV1, scene 1 OkScend_PlayAnimation) driven as the phone app drives it.</summary>
public class PlayerTests
{
    /// <summary>
    /// Prefix for every path passed to Go and Host.Click, so Go("") resolves to the root object
    /// itself because of the trailing slash.
    /// </summary>
    const string Root = "OkScend_PlayTool/";

    /// <summary>
    /// Defaults load the first screen of u3d_data, and a test can pass another method or argument
    /// to load a given screen or to test bad input.
    /// </summary>
    static string Load(string method = "API_LoodXml", string arg = "u3d_data")
    {
        // Returns the fresh temporary data folder, which only the screenshot test uses.
        string data = Run.Start("OkScend_PlayToolV1", "OkScend_PlayAnimation");
        Host.RunFrames(1);
        Host.Send("OkScend_PlayTool", method, arg);
        Host.RunFrames(20);
        return data;
    }
    static GameObject Go(string path) { return Host.Object(Root + path); }
    static T C<T>(string path) { return Go(path).GetComponent<T>(); }
    /// <summary>
    /// Takes the direct children of Root named prefab in sibling order, picks the index-th one and
    /// returns its first child. For example, Child("OkPlayer(Clone)", 1) is the second player
    /// clone's inner object. ElementAt throws if there are not enough matches.
    /// </summary>
    static Transform Child(string prefab, int index) { return Go("").transform.Cast<Transform>().Where(t => t.name == prefab).ElementAt(index).GetChild(0); }
    /// <summary>
    /// Compares within 0.01 units of distance, and the failure message shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual); }

    [Fact]
    public void LoadShowsTheFirstScreenOfTheSession()
    {
        Load();
        Assert.Contains("API_LoadingStart", Host.Log);
        Assert.Contains("API_LoadingEnd", Host.Log);
        Assert.False(Go("uiMain/OkPfb_WinLoading").activeSelf);
        Assert.Equal("Test session", C<Text>("uiMain/ui_box_title/ui_txt_title").text);
        Assert.Equal("Warm-up", C<Text>("uiMain/ui_box_title/ui_txt_titleitem").text);
        Assert.Equal("pitch_texture_3", C<MeshRenderer>("OKPitchFloor").material.mainTexture.name);
        Assert.NotNull(Go("OKPitchMarks(Clone)").transform.Find("PitchMarksCircle(Clone)"));
        Near(new Vector3(100, 12, 50), Child("OkEquipment(Clone)", 0).position);
        Transform player = Child("OkPlayer(Clone)", 0);
        Near(new Vector3(-200, 0, 0), player.position);
        Assert.Equal(new Color(0, 0, 1), player.GetComponent<MeshRenderer>().material.GetColor("_ColorTop"));
        Assert.Equal("Start", Go("uiOrth/ui_box_text").transform.GetChild(0).Find("textInfo").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void SecondScreenDrawsItsLinesTextsAndKits()
    {
        // The argument joins file name and screen index with a pipe. Without the index, the call
        // fails with error 03, as the parameter test shows.
        Load("API_LoodXmlScend", "u3d_data|1");
        Assert.Equal("Small game", C<Text>("uiMain/ui_box_title/ui_txt_titleitem").text);
        Transform lines = Go("my_AddObject").transform;
        VectorLine straight = lines.GetChild(0).GetComponentInChildrenLine();
        // The first point is (300,0,-300) and the second is (-300,0,0). The animation test shows
        // the player starting at the second point and finishing at the first.
        Assert.Equal(new[] { new Vector3(300, 0, -300), new Vector3(-300, 0, 0) }, straight.points3);
        Assert.Equal(new Color(1, 0, 1), straight.material.color);
        // Counts only direct children of the first line holder that carry a MeshRenderer, and two
        // are expected.
        Assert.Equal(2, lines.GetChild(0).Cast<Transform>().Count(t => t.GetComponent<MeshRenderer>() != null));
        VectorLine curve = lines.GetChild(1).GetComponentInChildrenLine();
        Assert.Equal(4, curve.points3.Count);
        Assert.Equal(new Color(0, 1, 0), curve.material.color);
        Color area = lines.GetChild(2).GetComponent<MeshRenderer>().material.color;
        Assert.Equal(new Color(1, 1, 0, 0.3f), area);
        // Checks one corner of the filled area's mesh, the vertex at index 3.
        Assert.Equal(new Vector3(-800, 0, -600), lines.GetChild(2).GetComponent<MeshFilter>().mesh.vertices[3]);
        Transform own = Child("OkPlayer(Clone)", 1);
        Material kit = own.GetComponent<MeshRenderer>().material;
        Assert.Equal(new Color(0, 1, 1, 0.3f), kit.GetColor("_ColorTop"));
        Assert.Equal(new Color(1, 0, 0, 0.3f), kit.GetColor("_ColorSocks"));
        // A negative x scale means the kit is mirrored.
        Assert.True(own.localScale.x < 0);
        // Counts all siblings under the tyre's parent, the placed tyre included.
        Assert.Equal(5, Child("OkEquipment(Clone)", 1).parent.childCount);   // a tyre every 80 along 250, the first the one placed
        Assert.Equal("Defend", Go("uiOrth/ui_box_text").transform.GetChild(0).Find("textInfo1").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void LoadErrorsAreReported()
    {
        Load("API_LoodXml", "");
        Assert.Contains("API_Error:01:XML文件名不能为空", Host.Log);
        Load("API_LoodXml", "missing");
        Assert.Contains("API_Error:29:XML文件加载失败！", Host.Log);
        // Checks the log as it stands after the second failed load.
        Assert.DoesNotContain("API_LoadingEnd", Host.Log);
    }

    [Fact]
    public void ScreenWindowReloadsThePickedScreen()
    {
        Load();
        Host.Click(Root + "uiMain/ui_box_title/ui_bt_itemlist");
        string win = "uiMain/Pfb_SessionSelect/box_info/";
        Assert.Equal("Warm-up", C<Text>(win + "session_0/Text").text);
        Assert.Equal("Small game", C<Text>(win + "session_1/Text").text);
        Assert.Equal("btn1_play_session", C<Image>(win + "session_0").sprite.name);
        Assert.False(Go(win + "session_2").activeSelf);
        GameObject floor = Go("OKPitchFloor");
        Host.Click(Root + win + "bt_closs");
        Host.RunFrames(2);
        // Unity's == on a destroyed object is true, so this checks that closing the window kept
        // the loaded floor and did not reload the screen.
        Assert.False(floor == null);
        Assert.False(Go("uiMain/Pfb_SessionSelect").activeSelf);
        Host.Click(Root + "uiMain/ui_box_title/ui_bt_itemlist");
        Host.Click(Root + win + "session_1");
        Host.RunFrames(20);
        Assert.Equal("Small game", C<Text>("uiMain/ui_box_title/ui_txt_titleitem").text);
    }

    [Fact]
    public void ScreenParametersThatAreNotNumbersAreRefused()
    {
        Load();
        // A screen index that is not a number gives error 04.
        Host.Send("OkScend_PlayTool", "API_LoodScend", "x");
        Assert.Contains("API_Error:04:参数类型错误", Host.Log);
        Host.Send("OkScend_PlayTool", "API_LoodXmlScend", "u3d_data");
        Assert.Contains("API_Error:03:参数类型错误", Host.Log);
    }

    [Fact]
    public void TitlesOpenTheOverviewAndTheComments()
    {
        Load();
        Host.Click(Root + "uiMain/ui_box_title/ui_txt_title");
        Assert.Equal("教案总述", C<Text>("uiMain/Pfb_ShowText/box_info/txt_title").text);
        // The text begins with a newline before the first paragraph.
        Assert.Equal("\nFirst part.\nSecond part.", C<Text>("uiMain/Pfb_ShowText/box_info/Panel/txt_info").text);
        // The camera flag is set while the text window is open and cleared again on close, as the
        // check after bt_closs shows.
        Assert.True(C<obj_CamereX1>("MainCamera").my_lookStatus);
        Host.Click(Root + "uiMain/Pfb_ShowText/box_info");
        // A click on the window body itself must not close it; only bt_closs does.
        Assert.True(Go("uiMain/Pfb_ShowText").activeSelf);
        Host.Click(Root + "uiMain/Pfb_ShowText/box_info/bt_closs");
        Assert.False(Go("uiMain/Pfb_ShowText").activeSelf);
        Assert.False(C<obj_CamereX1>("MainCamera").my_lookStatus);
        Host.Click(Root + "uiMain/ui_box_title/ui_txt_titleitem");
        Assert.Equal("环节介绍", C<Text>("uiMain/Pfb_ShowText/box_info/txt_title").text);
        Assert.Equal("\nPass and move.", C<Text>("uiMain/Pfb_ShowText/box_info/Panel/txt_info").text);
    }

    [Fact]
    public void CameraPresetMovesTheTargetAndTurnsTheCamera()
    {
        Load();
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_selectCamera");
        string box = "uiMain/Pfb_VideoSelect/box_info/select_box/";
        // These expected colors tell the preset buttons apart; the test does not check what the
        // colors mean.
        Assert.Equal(new Color(1f, 0.541f, 0f), C<Image>(box + "c_2").color);
        Assert.Equal(new Color(0.239f, 0.784f, 0.067f), C<Image>(box + "c_12").color);
        Vector3 before = Go("Ccamera_To").transform.position;
        Host.Click(Root + box + "c_12");
        Host.RunFrames(2);
        Vector3 target = Go("Ccamera_To").transform.position;
        Assert.NotEqual(before, target);
        Transform cam = Go("MainCamera").transform;
        // Both vectors are unit length, so a dot product above 0.999 means the camera points
        // within about 2.6 degrees of the moved target.
        Assert.True(Vector3.Dot(cam.forward, (target - cam.position).normalized) > 0.999f);
    }

    [Fact]
    public void HeldCameraButtonsTurnAndZoomUntilReleased()
    {
        Load();
        Transform cam = Go("MainCamera").transform;
        Vector3 start = cam.position;
        Host.Press(Root + "uiMain/ui_box_btn/ui_bt_rotationXR");
        Host.RunFrames(10);
        Vector3 turned = cam.position;
        Assert.NotEqual(start, turned);
        Host.Release(Root + "uiMain/ui_box_btn/ui_bt_rotationXR");
        Host.RunFrames(3);
        // Three frames after release the position must not change, so turning stops as soon as the
        // button is released.
        Assert.Equal(turned, cam.position);
        float far = C<obj_CamereX1>("MainCamera").Distance;
        Host.Press(Root + "uiMain/ui_box_btn/ui_bt_scaleMax");
        Host.RunFrames(10);
        Host.Release(Root + "uiMain/ui_box_btn/ui_bt_scaleMax");
        // A smaller Distance after holding scaleMax means the camera moved closer to its target.
        Assert.True(C<obj_CamereX1>("MainCamera").Distance < far);
    }

    [Fact]
    public void LockButtonStopsTheMouseFromTurningTheView()
    {
        Load();
        Transform cam = Go("MainCamera").transform;
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_scaleLook");
        Assert.Equal("btn1_play_lock1", C<Image>("uiMain/ui_box_btn/ui_bt_scaleLook").sprite.name);
        Vector3 locked = cam.position;
        // A horizontal drag of 200 pixels, which moves the camera only while the view is unlocked.
        Drag(300, 300, 500, 300);
        Assert.Equal(locked, cam.position);
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_scaleLook");
        Assert.Equal("btn1_play_lock", C<Image>("uiMain/ui_box_btn/ui_bt_scaleLook").sprite.name);
        Drag(300, 300, 500, 300);
        Assert.NotEqual(locked, cam.position);
    }

    static void Drag(float x0, float y0, float x1, float y1)
    {
        Host.MouseMove(x0, y0);
        Host.RunFrames(1);
        Host.MouseButton(0, true);
        Host.RunFrames(1);
        // Moves in four equal steps with one frame each. For 100→300 that gives x = 150, 200, 250,
        // 300, so the last step lands exactly on the end point that the pen test checks.
        for (int i = 1; i <= 4; i++) { Host.MouseMove(x0 + (x1 - x0) * i / 4, y0 + (y1 - y0) * i / 4); Host.RunFrames(1); }
        Host.MouseButton(0, false);
        Host.RunFrames(1);
    }

    [Fact]
    public void PenDrawsLinesAndBackRemovesOnlyThem()
    {
        Load();
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_pen");
        Assert.False(Go("uiMain").activeSelf);
        Assert.True(Go("uiOrth/ui_box_pen").activeSelf);
        Drag(100, 100, 300, 200);
        Transform pen = Go("uiOrth/ui_box_pen").transform;
        // Three children: the exit and back buttons plus the one drawn line at index 2.
        Assert.Equal(3, pen.childCount);
        VectorLine line = pen.GetChild(2).GetComponent<VectorObject>().vectorLine;
        Assert.Equal(new Vector2(100, 100), line.points2[0]);
        Assert.Equal(new Vector2(300, 200), line.points2[line.points2.Count - 1]);
        Host.Press(Root + "uiOrth/ui_box_pen/ui_bt_pen_exit");  // held over a second, another button leaves the drawing
        Host.RunFrames(30);
        Host.Release(Root + "uiOrth/ui_box_pen/ui_bt_pen_exit");
        Host.RunFrames(1);
        // The count is still 3 after the long hold, so leaving the drawing that way kept the line.
        Assert.Equal(3, pen.childCount);
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_pen");
        Host.Click(Root + "uiOrth/ui_box_pen/ui_bt_pen_back");
        // The second back press finds no line left, and the buttons still remain.
        Host.Click(Root + "uiOrth/ui_box_pen/ui_bt_pen_back");
        Assert.Equal(new[] { "ui_bt_pen_exit", "ui_bt_pen_back" }, pen.Cast<Transform>().Select(t => t.name));
        Host.Click(Root + "uiOrth/ui_box_pen/ui_bt_pen_exit");
        Assert.True(Go("uiMain").activeSelf);
        Assert.False(Go("uiOrth/ui_box_pen").activeSelf);
    }

    [Fact]
    public void ShowBoxButtonsHideAndShowTheUi()
    {
        Load();
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_showBox");
        Assert.False(Go("uiMain").activeSelf);
        Assert.True(Go("uiOrth/ui_bt_showBox").activeSelf);
        Host.Click(Root + "uiOrth/ui_bt_showBox");
        Assert.True(Go("uiMain").activeSelf);
        Assert.False(Go("uiOrth/ui_bt_showBox").activeSelf);
    }

    [Fact]
    public void FloorButtonTakesAScreenshotWithoutTheUi()
    {
        string data = Load();
        Host.Click(Root + "uiMain/ui_box_btn/ui_bt_selectFloor");
        Assert.False(Go("uiMain").activeSelf);
        string[] shots = Directory.GetFiles(Path.Combine(data, "StreamingAssets", "ScreenImg"), "*.png");
        byte[] png = File.ReadAllBytes(Assert.Single(shots));
        // PNG stores the IHDR width big-endian at bytes 16–19 and the height at 20–23. Reading
        // only the low two bytes holds for sizes below 65536.
        Assert.Equal(Screen.width, (png[18] << 8) | png[19]);
        Assert.Equal(Screen.height, (png[22] << 8) | png[23]);
        // The UI stays hidden for the shot and must be back within six frames.
        Host.RunFrames(6);
        Assert.True(Go("uiMain").activeSelf);
    }

    [Fact]
    public void AnimatedPlayerRunsAlongItsLineAndStopsAtItsEnd()
    {
        Load("API_LoodXmlScend", "u3d_data|1");
        Transform player = Child("OkPlayer(Clone)", 0);
        // Before the animation runs, the player stands at the second point of the straight line
        // drawn in this screen.
        Near(new Vector3(-300, 0, 0), player.position);
        Host.RunFrames(40);
        // While the OkMove clone carries the motion, the player object is hidden, and the mover's
        // x must lie strictly between the line's ends.
        Assert.False(player.gameObject.activeSelf);
        Vector3 mover = Host.Object("OkMove(Clone)").transform.position;
        Assert.True(mover.x > -300 && mover.x < 300);
        Host.RunFrames(200);
        Assert.True(player.gameObject.activeSelf);
        // After the run the player shows again at the line's first point.
        Near(new Vector3(300, 0, -300), player.position);
    }

    [Fact]
    public void EscapeAndBackButtonQuitOnTheDesktop()
    {
        Load();
        Host.SetKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        Assert.True(Host.QuitRequested);
        Assert.Contains("API_Break", Host.Log);
        // A fresh Load starts a new data folder, so the second quit request comes from the break
        // button alone.
        Load();
        Host.Click(Root + "uiMain/ui_box_title/ui_bt_break");
        Assert.True(Host.QuitRequested);
    }
}

/// <summary>
/// Finds the drawn line under a holder built from OkPfb_Line.
/// </summary>
static class LineLookup
{
    /// <summary>The VectorLine that OkPfb_Line drew under a line holder.</summary>
    public static VectorLine GetComponentInChildrenLine(this Transform holder)
    {
        // Searches only direct children, not deeper ones, and First throws
        // InvalidOperationException when none of them has a VectorObject.
        return holder.Cast<Transform>().Select(t => t.GetComponent<VectorObject>()).First(v => v != null).vectorLine;
    }
}
