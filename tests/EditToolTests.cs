/*
 * Runs the editor build, with OkScend_EditTool as its only scene, through the test host. Load
 * starts it, can swap a file from tests/Data in as u3d_data.xml, and runs 20 frames so the session
 * and screen are built before the tests click, type into InputFields, hold bottom-bar buttons or
 * send myFun_Save. Helpers read texts, sprite names, input fields, the MainCamera transform and
 * the Ccamera_To target, and AssertLooksAtTarget checks the camera's aim. Dispose puts
 * CurrentCulture back to invariant, because the save test can switch it to a comma culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The editor (OkScend_EditTool) as its build runs it: scene 0, file u3d_data, screen 2 (_screenId 12 of tests/Data/u3d_data.xml).</summary>
public class EditToolTests : IDisposable
{
    const string UI = "OkScend_EditTool/uiMain/";

    /// <summary>
    /// xUnit calls Dispose after each test of this class, so a culture one test changes does not
    /// carry over into the next.
    /// </summary>
    public void Dispose() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

    static string Load(string dataFile = null)
    {
        string dir = Run.Start("OkScend_EditTool");
        // Overwrite is true so the copy replaces the data file the build starts with. A null
        // argument keeps that file.
        if (dataFile != null)
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", dataFile), Path.Combine(dir, "StreamingAssets", "XmlData", "u3d_data.xml"), true);
        Host.RunFrames(20);
        return dir;
    }
    static string Txt(string path) { return Host.Object(path).GetComponent<Text>().text; }
    static string Sprite(string path) { return Host.Object(path).GetComponent<Image>().sprite.name; }
    static InputField Field(string name) { return Host.Object(UI + "OkPfb_InputTow/box/" + name).GetComponent<InputField>(); }
    static Transform Camera() { return Host.Object("OkScend_EditTool/MainCamera").transform; }
    static Vector3 Target() { return Host.Object("OkScend_EditTool/Ccamera_To").transform.position; }
    /// <summary>
    /// The button stays down for the given frames, and one more frame after the release lets the
    /// release take effect before the asserts run.
    /// </summary>
    static void Hold(string button, int frames) { Host.Press(UI + "ui_box_bottom/" + button); Host.RunFrames(frames); Host.Release(UI + "ui_box_bottom/" + button); Host.RunFrames(1); }
    static void AssertLooksAtTarget()
    {
        Vector3 to = Target() - Camera().position;
        // A dot product above 0.99999 between the forward vector and the unit direction to the
        // target keeps the angle under about 0.26 degrees (acos 0.99999 ≈ 0.0045 rad).
        Assert.True(Vector3.Dot(Camera().forward, to.normalized) > 0.99999f, "camera looks at Ccamera_To");
    }

    [Fact]
    public void Load_ShowsScreen2OfTheSession()
    {
        Run.Start("OkScend_EditTool");
        // One frame in, the loading window is showing. After twenty more it is closed and
        // API_LoadingEnd has been logged.
        Host.RunFrames(1);
        Assert.True(Host.Object(UI + "OkPfb_WinLoading").activeSelf);
        Host.RunFrames(20);
        Assert.False(Host.Object(UI + "OkPfb_WinLoading").activeSelf);
        Assert.Contains("API_LoadingEnd", Host.Log);

        Assert.Equal("Test session", Txt(UI + "ui_box_title/ui_txt_title"));
        Assert.Equal("Small game", Txt(UI + "ui_box_title/ui_txt_titleitem"));
        // The session and screen info texts both start with a newline before their content.
        Assert.Equal("\nFirst part.\nSecond part.", Txt(UI + "ui_box_hide/ui_txt_sessionInfo"));
        Assert.Equal("\nFour against four.", Txt(UI + "ui_box_hide/ui_txt_screenInfo"));

        // The counts below are the content of the shown screen: one floor with texture 1, one set
        // of marks, two each of equipment, players and lines, one rectangle and one text.
        Assert.Equal("pitch_texture_1", UnityEngine.Object.FindObjectsOfType<OkPfb_PitchFloor>().Single().GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<OkPfb_PitchMarks>());
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<OkPfb_Equipment>().Length);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<OkPfb_Player>().Length);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<OkPfb_Line>().Length);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<OkPfb_Rectangle>());
        Assert.Equal("Attack", UnityEngine.Object.FindObjectsOfType<OkPfb_Text>().Single().transform.Find("textInfo").GetComponent<TextMesh>().text);
        // The shown screen's id is "12", which is screens[1] of the plan, as the screen-text test
        // shows.
        Assert.Equal("12", OkScend_PlayTool.okScreen._screenId);
        AssertLooksAtTarget();
    }

    [Fact]
    public void SessionTexts_OkWritesTitleAndOverviewToThePlan()
    {
        Load();
        Host.Click(UI + "ui_box_title/ui_txt_title");
        Host.RunFrames(1);
        Assert.Equal("Test session", Field("text_title").text);
        Assert.Equal("\nFirst part.\nSecond part.", Field("text_info").text);

        Field("text_title").text = "Pressing";
        Field("text_info").text = "Win the ball back.";
        // OK closes the dialog and writes both fields to the title text and to the plan's session.
        Host.Click(UI + "OkPfb_InputTow/box/okbtn");
        Assert.False(Host.Object(UI + "OkPfb_InputTow").activeSelf);
        Assert.Equal("Pressing", Txt(UI + "ui_box_title/ui_txt_title"));
        Assert.Equal("Pressing", OkScend_PlayTool.okPlan.session._sessionTitle);
        Assert.Equal("Win the ball back.", OkScend_PlayTool.okPlan.session._sessionOverallDescription);
    }

    [Fact]
    public void ScreenTexts_OkWritesToTheShownScreenOnly()
    {
        Load();
        Host.Click(UI + "ui_box_title/ui_txt_titleitem");
        Host.RunFrames(1);
        Assert.Equal("Small game", Field("text_title").text);
        Assert.Equal("\nFour against four.", Field("text_info").text);

        Field("text_title").text = "Rondo";
        Field("text_info").text = "Five against two.";
        Host.Click(UI + "OkPfb_InputTow/box/okbtn");
        Assert.Equal("Rondo", Txt(UI + "ui_box_title/ui_txt_titleitem"));
        // Only screens[1], the shown screen, takes the new texts, and screens[0] keeps its title.
        Assert.Equal("Rondo", OkScend_PlayTool.okPlan.screens[1]._screenTitle);
        Assert.Equal("Five against two.", OkScend_PlayTool.okPlan.screens[1]._screenComments);
        Assert.Equal("Warm-up", OkScend_PlayTool.okPlan.screens[0]._screenTitle);
    }

    [Fact]
    public void Floor_CyclesTextureAndTakesAScreenshot()
    {
        string dir = Load();
        OkPfb_PitchFloor floor = UnityEngine.Object.FindObjectsOfType<OkPfb_PitchFloor>().Single();
        // After each click the stored id reads 1, 2, 3 and then 4 while the texture goes 2, 3, 4
        // and back to 1, so four clicks return to the loaded texture.
        string[] ids = { "1", "2", "3", "4" }, textures = { "pitch_texture_2", "pitch_texture_3", "pitch_texture_4", "pitch_texture_1" };
        for (int i = 0; i < 4; i++)
        {
            Host.Click(UI + "ui_box_bottom/ui_bt_selectFloor");
            // uiMain is hidden straight after the click and visible again within 50 frames. During
            // that window a png must land in StreamingAssets/ScreenImg.
            Assert.False(Host.Object("OkScend_EditTool/uiMain").activeSelf);
            Assert.Equal(ids[i], OkScend_PlayTool.okScreen._pitchFloorId);
            Assert.Equal(textures[i], floor.GetComponent<MeshRenderer>().material.mainTexture.name);
            Host.RunFrames(50);
            Assert.True(Host.Object("OkScend_EditTool/uiMain").activeSelf);
        }
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(dir, "StreamingAssets", "ScreenImg"), "*.png"));
    }

    [Fact]
    public void Lock_SwitchesPictureAndStopsTheMouseTurningTheView()
    {
        Load();
        Host.Click(UI + "ui_box_bottom/ui_bt_scaleLook");
        Assert.Equal("play_bt_looking", Sprite(UI + "ui_box_bottom/ui_bt_scaleLook"));
        Quaternion before = Camera().rotation;
        Drag();
        // When locked, a drag turns the camera by less than 0.01 degrees. Once unlocked, the same
        // drag must turn it by more than 1 degree.
        Assert.True(Quaternion.Angle(before, Camera().rotation) < 0.01f);

        Host.Click(UI + "ui_box_bottom/ui_bt_scaleLook");
        Assert.Equal("play_bt_lookend", Sprite(UI + "ui_box_bottom/ui_bt_scaleLook"));
        Drag();
        Assert.True(Quaternion.Angle(before, Camera().rotation) > 1f);
    }
    static void Drag()
    {
        Host.MouseButton(0, true);
        Host.RunFrames(1);
        // The mouse moves 100 pixels right of its current x, to a y of 300, while button 0 stays
        // held across the frames.
        Host.MouseMove(Input.mousePosition.x + 100, 300);
        Host.RunFrames(1);
        Host.MouseButton(0, false);
        Host.RunFrames(1);
    }

    [Fact]
    public void CameraPreset_OpensOnCurrentAndPickAimsTheCamera()
    {
        Load();
        Vector3 before = Target();
        Host.Click(UI + "ui_box_bottom/ui_bt_selectCamera");
        Host.RunFrames(1);
        // The preset panel opens with c12 marked as the current preset, while the other presets
        // such as c3 show the null sprite.
        Assert.Equal("play_camera_true", Sprite(UI + "OkEditCameraSelect/camera_select_box/c12"));
        Assert.Equal("play_camera_null", Sprite(UI + "OkEditCameraSelect/camera_select_box/c3"));

        Host.Click(UI + "OkEditCameraSelect/camera_select_box/c3");
        Host.RunFrames(1);
        Assert.False(Host.Object(UI + "OkEditCameraSelect").activeSelf);
        // Picking c3 closes the panel, stores "3" as the camera target and moves Ccamera_To, and
        // the camera must then aim at the new target.
        Assert.Equal("3", OkScend_PlayTool.okScreen._cameraTarget);
        Assert.NotEqual(before, Target());
        AssertLooksAtTarget();
    }

    [Fact]
    public void CameraButtons_TurnAndZoomWhileHeld()
    {
        Load();
        float yaw = Camera().eulerAngles.y;
        Hold("ui_bt_rotationXR", 5);
        float turned = Camera().eulerAngles.y;
        // The NotEqual check at two decimals requires a real change in yaw. The five frames after
        // the release must leave the yaw as it was, to three decimals.
        Assert.NotEqual(yaw, turned, 2);
        Host.RunFrames(5);
        Assert.Equal(turned, Camera().eulerAngles.y, 3);

        float distance = Vector3.Distance(Camera().position, Target());
        Hold("ui_bt_scaleMax", 5);
        float nearer = Vector3.Distance(Camera().position, Target());
        // Five held frames must bring the camera more than one unit nearer, and the distance must
        // not drift after the release.
        Assert.True(nearer < distance - 1f);
        Host.RunFrames(5);
        Assert.Equal(nearer, Vector3.Distance(Camera().position, Target()), 2);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Save_WritesTheCameraTurnThatReaimingReproduces(bool commaLocale)
    {
        Load();
        if (commaLocale) CultureInfo.CurrentCulture = Run.Comma();   // the plan's numbers stay dot decimals
        Hold("ui_bt_rotationXL", 6);
        Hold("ui_bt_rotationYU", 4);
        Vector3 turn = Camera().eulerAngles;
        Host.Send("OkScend_EditTool", "myFun_Save", null);
        // The tilt and pan are parsed with InvariantCulture, so the saved text must use a dot even
        // while a comma culture is current. Each value must match the camera's euler x and y to
        // within a tenth of a degree.
        Assert.Equal(turn.x, float.Parse(OkScend_PlayTool.okScreen._cameraTiltAngle, CultureInfo.InvariantCulture), 1);
        Assert.Equal(turn.y, float.Parse(OkScend_PlayTool.okScreen._cameraPanAngle, CultureInfo.InvariantCulture), 1);

        // the saved angles, read back by the preset pick, give the same view
        Host.Click(UI + "ui_box_bottom/ui_bt_selectCamera");
        Host.RunFrames(1);
        // Picking c12 again reapplies the saved angles, so the rotation must come back to within
        // 0.1 degree of the one that was saved.
        Host.Click(UI + "OkEditCameraSelect/camera_select_box/c12");
        Host.RunFrames(1);
        Assert.True(Quaternion.Angle(Quaternion.Euler(turn), Camera().rotation) < 0.1f);
    }

    [Fact]
    public void Escape_BreaksAndQuitsOnTheDesktop()
    {
        Load();
        Host.SetKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        Assert.Contains("API_Break", Host.Log);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TextEditor_CloseChangesNothing()
    {
        Load();
        Host.Click(UI + "ui_box_title/ui_txt_title");
        Host.RunFrames(1);
        Field("text_title").text = "Changed";
        Field("text_info").text = "Changed";
        // okclose hides the dialog and leaves the title text, the info text and the plan as they
        // were, whatever was typed.
        Host.Click(UI + "OkPfb_InputTow/box/okclose");
        Assert.False(Host.Object(UI + "OkPfb_InputTow").activeSelf);
        Assert.Equal("Test session", Txt(UI + "ui_box_title/ui_txt_title"));
        Assert.Equal("\nFirst part.\nSecond part.", Txt(UI + "ui_box_hide/ui_txt_sessionInfo"));
        Assert.Equal("Test session", OkScend_PlayTool.okPlan.session._sessionTitle);
    }

    [Fact]
    public void Load_EmptyTitlesShowUntitled()
    {
        Load("u3d_untitled.xml");
        // A data file with empty titles shows these placeholder strings for the session and the
        // screen.
        Assert.Equal("未命名教案", Txt(UI + "ui_box_title/ui_txt_title"));
        Assert.Equal("未命名", Txt(UI + "ui_box_title/ui_txt_titleitem"));
    }

    [Fact]
    public void Load_MissingFileLogsErrorAndButtonsWait()
    {
        string dir = Run.Start("OkScend_EditTool");
        // The data file is deleted before any frame runs, so the load fails with error 29, no
        // floor is built and the floor button does not hide uiMain.
        File.Delete(Path.Combine(dir, "StreamingAssets", "XmlData", "u3d_data.xml"));
        Host.RunFrames(20);
        Assert.Contains(Host.Log, l => l.Contains("29:XML文件加载失败！"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<OkPfb_PitchFloor>());
        Host.Click(UI + "ui_box_bottom/ui_bt_selectFloor");
        Assert.True(Host.Object("OkScend_EditTool/uiMain").activeSelf);
    }
}
