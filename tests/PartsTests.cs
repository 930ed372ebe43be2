/*
 * Drives the game's input controllers, cameras, dialogs, plan reader and helper tools the way a
 * caller would, and checks the results. Run.Start loads a scene and returns the folder whose
 * StreamingAssets files the tests read back. Host then advances frames, feeds mouse, touch and
 * click input, finds objects by path, switches the platform and collects the log. Calls on a
 * component follow the order a scene would use: Init or setup fields first, then input, then
 * frames. Some tests set shared state (OkScend_PlayTool's static plan, screen and load flag, the
 * current culture, the platform) before the code under test reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Galdalin.Util;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The project's parts that no scene calls, used the way a caller would use them.</summary>
public class PartsTests
{
    /// <summary>
    /// Absolute tolerance for every Near check, so it stays 0.001 even for values in the hundreds
    /// such as a camera 500 units away.
    /// </summary>
    const float Eps = 1e-3f;

    /// <summary>
    /// Passes when the gap between the two values is at most eps, with the boundary counted as a
    /// pass, and puts both values in the failure message.
    /// </summary>
    static void Near(double expected, double actual, double eps = Eps)
    {
        Assert.True(Math.Abs(expected - actual) <= eps, "expected " + expected + " but got " + actual);
    }
    /// <summary>
    /// Checks a vector one axis at a time with the same absolute tolerance, so the axis that fails
    /// shows up in the message.
    /// </summary>
    static void Near(double x, double y, double z, Vector3 actual, double eps = Eps)
    {
        Near(x, actual.x, eps); Near(y, actual.y, eps); Near(z, actual.z, eps);
    }
    /// <summary>p turned by angle degrees around an axis through the origin (Rodrigues), as Unity turns a point.</summary>
    static double[] Turn(double[] p, double[] axis, double angle)
    {
        // The axis is normalised here, so callers can pass any length: the down case's (-1,0,-1)
        // becomes about (-0.707,0,-0.707).
        double n = Math.Sqrt(axis[0] * axis[0] + axis[1] * axis[1] + axis[2] * axis[2]);
        double kx = axis[0] / n, ky = axis[1] / n, kz = axis[2] / n;
        double a = angle * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a);
        // The cross product of the unit axis with p, the term that is scaled by the sine.
        double cx = ky * p[2] - kz * p[1], cy = kz * p[0] - kx * p[2], cz = kx * p[1] - ky * p[0];
        double d = kx * p[0] + ky * p[1] + kz * p[2];
        // Rodrigues: p·cos + (k×p)·sin + k(k·p)(1−cos). Example: p=(0,5,-10) around (0,1,0) by
        // 2.4° gives cross (-10,0,0) and dot 5, so the result is about (-0.419, 5, -9.991).
        return new[] { p[0] * c + cx * s + kx * d * (1 - c), p[1] * c + cy * s + ky * d * (1 - c), p[2] * c + cz * s + kz * d * (1 - c) };
    }

    // ---------------- obj_Controller ----------------

    static List<string> Controlled<T>() where T : obj_Controller.Platform
    {
        // Lets one frame pass after the scene starts and before the scene's object is looked up,
        // so the controller is added to an object that already exists.
        Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(1);
        List<string> calls = new List<string>();
        T controller = Host.Object("OkScend_PlayTool").AddComponent<T>();
        // Each of the five callbacks writes its own label, so the list keeps the exact order in
        // which the controller calls them within and across frames. Moves and scales are formatted
        // with up to three decimals in the current culture, so 3.0 prints as "3" and the expected
        // strings assume a dot decimal.
        controller.Init(
            () => calls.Add("begin"),
            v => calls.Add(string.Format("move {0:0.###},{1:0.###}", v.x, v.y)),
            f => calls.Add(string.Format("scale {0:0.###}", f)),
            () => calls.Add("update"),
            () => calls.Add("end"));
        return calls;
    }

    /// <summary>
    /// The mouse path: a press calls begin and a zero move, a held move reports the pixel change
    /// scaled, a release calls end, and the wheel calls scale. Update comes last in every frame.
    /// </summary>
    [Fact]
    public void MouseController_LeftButtonBeginsMovesAndEnds_WheelScales_EveryFrameUpdates()
    {
        List<string> calls = Controlled<obj_Controller.MouseController>();

        Host.MouseMove(100, 100);
        Host.RunFrames(1);                       // a move with no button held: only update
        Host.MouseButton(0, true);
        Host.RunFrames(1);                       // press: begin, and the held button moves by nothing yet
        Host.MouseMove(130, 120);
        Host.RunFrames(1);                       // held move: the mouse's axes (0.1 a pixel here)
        Host.MouseButton(0, false);
        Host.MouseMove(200, 200);
        Host.RunFrames(1);                       // release: end, no more moves
        Host.Scroll(0.5f);
        Host.RunFrames(1);

        // Each frame's entries end with "update". The held move of (130−100, 120−100) = (30, 20)
        // pixels is recorded as "move 3,2".
        Assert.Equal(new[] {
            "update",
            "begin", "move 0,0", "update",
            "move 3,2", "update",
            "end", "update",
            "scale 0.5", "update" }, calls);
    }

    /// <summary>
    /// The touch path: one finger moves by its delta divided by 50, and two fingers scale by the
    /// change in their gap divided by 50. A new pair of fingers starts a new baseline.
    /// </summary>
    [Fact]
    public void TouchController_OneFingerBeginsMovesByDeltaOver50AndEnds_TwoFingersScaleByDistanceChange()
    {
        List<string> calls = Controlled<obj_Controller.TouchController>();

        Host.Touches(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began });
        Host.RunFrames(1);
        Host.Touches(new Touch { fingerId = 0, position = new Vector2(150, 75), deltaPosition = new Vector2(50, -25), phase = TouchPhase.Moved });
        Host.RunFrames(1);
        Host.RunFrames(1);                       // the finger rests: update only
        Host.Touches(new Touch { fingerId = 0, position = new Vector2(150, 75), phase = TouchPhase.Ended });
        Host.RunFrames(1);
        // Two fingers beginning together call neither begin nor scale; the frame records only
        // update.
        Host.Touches(new Touch { fingerId = 0, position = new Vector2(90, 100), phase = TouchPhase.Began },
                     new Touch { fingerId = 1, position = new Vector2(210, 100), phase = TouchPhase.Began });
        Host.RunFrames(1);                       // a pinch begins 120 apart: no scale yet
        Host.Touches(new Touch { fingerId = 0, position = new Vector2(80, 100), phase = TouchPhase.Moved },
                     new Touch { fingerId = 1, position = new Vector2(220, 100), phase = TouchPhase.Moved });
        Host.RunFrames(1);                       // 140 - 120
        Host.Touches(new Touch { fingerId = 0, position = new Vector2(80, 100), phase = TouchPhase.Moved },
                     new Touch { fingerId = 1, position = new Vector2(220, 100), phase = TouchPhase.Stationary });
        Host.RunFrames(1);                       // only one of the two moved: no scale
        Host.Touches(new Touch { fingerId = 2, position = new Vector2(100, 100), phase = TouchPhase.Began },
                     new Touch { fingerId = 3, position = new Vector2(160, 100), phase = TouchPhase.Began });
        Host.RunFrames(1);                       // a new pinch 60 apart
        Host.Touches(new Touch { fingerId = 2, position = new Vector2(95, 100), phase = TouchPhase.Moved },
                     new Touch { fingerId = 3, position = new Vector2(165, 100), phase = TouchPhase.Moved });
        Host.RunFrames(1);                       // 70 - 60, not against the last pinch's 140

        // The expected order of calls. The delta (50,−25)/50 gives "move 1,-0.5". The pinch change
        // 140−120 = 20 gives 20/50 = 0.4. The new pair's 70−60 = 10 gives 0.2.
        Assert.Equal(new[] {
            "begin", "update",
            "move 1,-0.5", "update",
            "update",
            "end", "update",
            "update",
            "scale 0.4", "update",
            "update",
            "update",
            "scale 0.2", "update" }, calls);
    }

    // ---------------- obj_Camere ----------------

    static obj_Camere Camera(Vector3 at)
    {
        // Builds the camera with an object initializer instead of attaching it to an object. Its
        // methods are then called directly and run once each, with no frames. The camera looks at
        // the origin from the given point.
        GameObject cam = new GameObject("freeCam");
        cam.transform.position = at;
        return new obj_Camere { TargetRotation = cam.transform, TargetRotationTo = Vector3.zero };
    }

    /// <summary>
    /// Rotation turns the camera's transform around the origin by 2.4° per call, choosing the axis
    /// from the sign of the stronger input component.
    /// </summary>
    [Fact]
    public void ObjCamere_Rotation_TurnsAroundTheTarget_UpMovesBackWhileHigh()
    {
        Run.Start("OkScend_PlayToolV1");
        // 120 × 0.02 = 2.4 degrees for a single call.
        double step = 120 * 0.02;                // RotationSpeed * deltaTime degrees

        obj_Camere left = Camera(new Vector3(0, 5, -10));
        left.Rotation(new Vector2(-1, 0));
        // A left input turns around −y; the expected point comes from Turn with the same step.
        double[] l = Turn(new double[] { 0, 5, -10 }, new double[] { 0, -1, 0 }, step);
        Near(l[0], l[1], l[2], left.TargetRotation.position);
        // Turning around the origin keeps the distance: √(0² + 5² + 10²) = √125 ≈ 11.18, and
        // Rotation records it in TransformDistance.
        Near(Math.Sqrt(125), left.TransformDistance);

        obj_Camere right = Camera(new Vector3(0, 5, -10));
        right.Rotation(new Vector2(1, 0));
        double[] r = Turn(new double[] { 0, 5, -10 }, new double[] { 0, 1, 0 }, step);
        Near(r[0], r[1], r[2], right.TargetRotation.position);

        obj_Camere down = Camera(new Vector3(0, 5, -10));
        down.Rotation(new Vector2(0, -1));
        // Down turns around the tilted axis (−1,0,−1), which Turn normalises before use.
        double[] d = Turn(new double[] { 0, 5, -10 }, new double[] { -1, 0, -1 }, step);
        Near(d[0], d[1], d[2], down.TargetRotation.position);

        obj_Camere upLow = Camera(new Vector3(0, 5, -10));   // z not above (720/2)/100 = 3: up turns as down does
        upLow.Rotation(new Vector2(0, 1));
        Near(d[0], d[1], d[2], upLow.TargetRotation.position);

        obj_Camere upHigh = Camera(new Vector3(0, 5, 10));   // z above 3: up moves back 10 * deltaTime
        upHigh.Rotation(new Vector2(0, 1));
        // 10 − 10 × 0.02 = 9.8 on z, while x and y stay unchanged.
        Near(0, 5, 9.8, upHigh.TargetRotation.position);

        // With |x| equal to |y|, neither direction is chosen. The position stays put and
        // TransformDistance keeps its unset 0, so Rotation records a distance only when it turns.
        obj_Camere diagonal = Camera(new Vector3(0, 5, -10)); // as much across as up: nothing
        diagonal.Rotation(new Vector2(1, -1));
        Near(0, 5, -10, diagonal.TargetRotation.position);
        Assert.Equal(0f, diagonal.TransformDistance);
    }

    /// <summary>
    /// Scaling steps 5 × 0.02 = 0.1 along the line to the target. It stays still when the current
    /// distance is already at or beyond the limit in the direction of the step.
    /// </summary>
    [Fact]
    public void ObjCamere_Scaling_MovesNearerOrFartherWithinItsLimits()
    {
        Run.Start("OkScend_PlayToolV1");
        obj_Camere nearer = Camera(new Vector3(0, 0, -5));
        nearer.Scaling(1);                       // ScalingSpeed 5 * deltaTime toward the target
        Near(0, 0, -4.9, nearer.TargetRotation.position);
        // After the step, TransformDistance holds the new distance, 5 − 0.1 = 4.9.
        Near(4.9, nearer.TransformDistance);

        obj_Camere atMin = Camera(new Vector3(0, 0, -1.4f));
        atMin.Scaling(1);                        // within DistanceMin 1.5: stays
        Near(0, 0, -1.4, atMin.TargetRotation.position);

        obj_Camere farther = Camera(new Vector3(0, 0, -5));
        farther.Scaling(-1);
        Near(0, 0, -5.1, farther.TargetRotation.position);

        obj_Camere atMax = Camera(new Vector3(0, 0, -7.5f));
        atMax.Scaling(-1);                       // beyond DistanceMax 7: stays
        Near(0, 0, -7.5, atMax.TargetRotation.position);
        // The distance 7.5 is still recorded even though the camera did not move.
        Near(7.5, atMax.TransformDistance);
    }

    /// <summary>
    /// UpData aims the transform at the origin. It moves the camera only when TransformDistance is
    /// more than 0.2 away from the actual distance.
    /// </summary>
    [Fact]
    public void ObjCamere_UpData_LooksAtTheTarget_AndPullsBackToItsDistance()
    {
        Run.Start("OkScend_PlayToolV1");
        obj_Camere cam = Camera(new Vector3(3, 4, -12));
        cam.UpData();
        // (3,4,−12) has length √(9+16+144) = 13. With TransformDistance unset the camera does not
        // move, and the distance is then recorded.
        Near(13, cam.TransformDistance);
        // Facing the origin gives a forward of −position/13.
        Near(-3 / 13.0, -4 / 13.0, 12 / 13.0, cam.TargetRotation.forward);
        Near(3, 4, -12, cam.TargetRotation.position);

        obj_Camere tooFar = Camera(new Vector3(3, 4, -12));
        tooFar.TransformDistance = 10;           // farther than 10.2: a step of deltaTime * 0.5 toward the target
        tooFar.UpData();
        // The step lerps from p toward the origin by 0.02 × 0.5 = 0.01, which leaves 0.99·p.
        Near(3 * 0.99, 4 * 0.99, -12 * 0.99, tooFar.TargetRotation.position);
        Near(-3 / 13.0, -4 / 13.0, 12 / 13.0, tooFar.TargetRotation.forward);

        obj_Camere tooNear = Camera(new Vector3(3, 4, -12));
        tooNear.TransformDistance = 16;          // nearer than 15.8: a step toward 2.2 times the position
        tooNear.UpData();
        // The step lerps from p toward 2.2·p by 0.01, giving p + 0.01 × 1.2·p = 1.012·p.
        Near(3 * 1.012, 4 * 1.012, -12 * 1.012, tooNear.TargetRotation.position);
    }

    // ---------------- obj_CamereX1 ----------------

    static obj_CamereX1 PhoneCamera()
    {
        // The platform is switched to Android before the component is added, and the tests below
        // drive it with touches. The camera starts 100 units behind the origin, marked ready, and
        // one frame runs before it is returned.
        Run.Start("OkScend_PlayToolV1");
        Host.Platform = RuntimePlatform.Android;
        obj_CamereX1 cam = new GameObject("cam").AddComponent<obj_CamereX1>();
        cam.transform.position = new Vector3(0, 0, -100);
        cam.TargetRotationTo = Vector3.zero;
        cam.ReadyStatus = true;
        Host.RunFrames(1);
        return cam;
    }
    /// <summary>
    /// One finger (id 0) moving by (dx, dy) for one frame; the position does not change, only the
    /// delta matters here.
    /// </summary>
    static void Finger(float dx, float dy)
    {
        Host.Touches(new Touch { position = new Vector2(300, 300), deltaPosition = new Vector2(dx, dy), phase = TouchPhase.Moved });
        Host.RunFrames(1);
    }

    [Fact]
    public void ObjCamereX1_OnAPhone_OneFingerTurnsTheView_NotWhileLooking()
    {
        obj_CamereX1 cam = PhoneCamera();
        Near(0, 0, -100, cam.transform.position);

        Finger(10, 3);                           // across: 0.5 * XRotationSpeed * 0.02 = 2 degrees around y
        double a = 2 * Math.PI / 180;
        // Turning (0,0,−100) by 2° around y moves it to (−100·sin a, 0, −100·cos a).
        Near(-100 * Math.Sin(a), 0, -100 * Math.Cos(a), cam.transform.position);

        Finger(1, -10);                          // down: 2 degrees of tilt
        // A 2° tilt lifts y to 100·sin a and shrinks the horizontal radius to 100·cos a, so the
        // earlier x and z are each scaled by cos a.
        Near(-100 * Math.Sin(a) * Math.Cos(a), 100 * Math.Sin(a), -100 * Math.Cos(a) * Math.Cos(a), cam.transform.position);

        Finger(0, 10);                           // up: tilt back, held at YLimitMin 0
        Finger(0, 10);
        // The first up brings the tilt from 2° back to 0. The second would reach −2° but is held
        // at 0, so the camera is back at its tilt-0 point.
        Near(-100 * Math.Sin(a), 0, -100 * Math.Cos(a), cam.transform.position);

        // While looking, a finger leaves the view unchanged.
        cam.my_lookStatus = true;
        Finger(-10, 0);
        Near(-100 * Math.Sin(a), 0, -100 * Math.Cos(a), cam.transform.position);
    }

    /// <summary>
    /// Each two-finger frame changes Distance by a fixed 40, whatever the size of the gap change.
    /// The direction follows whether the gap between the fingers grew or shrank since the previous
    /// pinch frame.
    /// </summary>
    [Fact]
    public void ObjCamereX1_OnAPhone_TwoFingersPinchDistanceWithinItsLimits()
    {
        obj_CamereX1 cam = PhoneCamera();
        // Feeds a two-finger move for one frame and returns the camera's Distance afterwards.
        Func<float, float, float> pinch = (x0, x1) =>
        {
            Host.Touches(new Touch { fingerId = 0, position = new Vector2(x0, 300), phase = TouchPhase.Moved },
                         new Touch { fingerId = 1, position = new Vector2(x1, 300), phase = TouchPhase.Moved });
            Host.RunFrames(1);
            return cam.Distance;
        };
        cam.Distance = 500;
        Assert.Equal(460f, pinch(500, 700));     // fingers apart: nearer by 0.2 * ScalingSpeed
        // A gap of 100 after 200 is a shrink, so the distance goes back up by 40 to 500.
        Assert.Equal(500f, pinch(550, 650));     // together: farther
        // The frame also places the camera at Distance along its view: 500 units behind the
        // origin.
        Near(0, 0, -500, cam.transform.position);

        cam.Distance = 120;
        // A gap of 400 after 100 is a grow: 120 − 40 = 80, held at 100.
        Assert.Equal(100f, pinch(400, 800));     // held at DistanceMin
        cam.Distance = 9990;
        // A gap of 200 after 400 is a shrink: 9990 + 40 = 10030, held at 10000.
        Assert.Equal(10000f, pinch(500, 700));   // held at DistanceMax
        cam.my_lookStatus = true;
        // While looking, even a wider gap leaves the distance unchanged.
        Assert.Equal(10000f, pinch(300, 900));
    }

    // ---------------- OkCom_EditTool.my_ScreenShot ----------------

    [Fact]
    public void ScreenShot_HidesTheUi_WritesThePictureUnderItsName_AndShowsTheUiAgain()
    {
        // The pictures land in the folder returned by Run.Start, under StreamingAssets/ScreenImg.
        string dir = Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(1);
        OkCom_EditTool tool = Host.Object("OkScend_PlayTool").GetComponent<OkCom_EditTool>();
        GameObject ui = Host.Object("OkScend_PlayTool/uiMain");
        string shots = Path.Combine(dir, "StreamingAssets", "ScreenImg");

        // StartCoroutine runs the coroutine at once up to its first yield, so the UI is already
        // hidden when the next line checks it.
        tool.StartCoroutine(tool.my_ScreenShot("a.png"));
        Assert.False(ui.activeSelf);
        Host.RunFrames(1);
        Assert.True(ui.activeSelf);
        byte[] png = File.ReadAllBytes(Path.Combine(shots, "a.png"));
        // The first four bytes of a PNG signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        // Width and height are read big-endian from the IHDR chunk at bytes 16–19 and 20–23: 8
        // signature bytes, then 4 length bytes and 4 type bytes.
        Assert.Equal(Screen.width, (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19]);
        Assert.Equal(Screen.height, (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);

        tool.StartCoroutine(tool.my_ScreenShot("  "));     // a blank name: the time to the microsecond, "yyyyMMddHHmmssffffff"
        Host.RunFrames(1);
        // Every file except a.png; the Single check proves the blank name produced exactly one new
        // file.
        string[] timed = Directory.GetFiles(shots).Select(Path.GetFileName).Where(f => f != "a.png").ToArray();
        Assert.Single(timed);
        Assert.Matches(@"^\d{20}\.png$", timed[0]);
        // Only the first 14 digits, down to the second, are parsed; the last six are the fraction
        // of a second. The stamp must fall within a minute of local time.
        DateTime taken = DateTime.ParseExact(timed[0].Substring(0, 14), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        Assert.True(Math.Abs((DateTime.Now - taken).TotalMinutes) < 1);
        Assert.True(ui.activeSelf);
    }

    // ---------------- OkPfb_InputOne ----------------

    static OkPfb_InputOne InputWindow(out Text bound, out List<string> called)
    {
        // Opens a fresh scene and puts a Text holding "Old title" under uiMain as the bound
        // object. It then instantiates the prefab from OkPfb_InputOne.my_pfb under the same parent
        // and binds the two.
        Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(1);
        Transform ui = Host.Object("OkScend_PlayTool/uiMain").transform;
        bound = new GameObject("bound").AddComponent<Text>();
        bound.transform.SetParent(ui);
        bound.text = "Old title";
        GameObject win = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(OkPfb_InputOne.my_pfb));
        win.transform.SetParent(ui);
        // C# does not allow an out parameter inside a lambda, so the callback fills this local
        // list and the out parameter is pointed at it.
        List<string> got = new List<string>();
        called = got;
        OkPfb_InputOne input = win.GetComponent<OkPfb_InputOne>();
        input.bing_obj(bound.gameObject, s => got.Add(s));
        // One frame lets the window take the bound text into its field before a test reads it.
        Host.RunFrames(1);
        return input;
    }
    /// <summary>
    /// The path from the scene root to the window, used to reach its field and buttons.
    /// </summary>
    const string Win = "OkScend_PlayTool/uiMain/OkPfb_InputOne";

    [Fact]
    public void InputOne_Ok_WritesTheFieldBack_OrTheDefaultForABlankField_CallsBack_AndCloses()
    {
        OkPfb_InputOne input = InputWindow(out Text bound, out List<string> called);
        InputField field = Host.Object(Win + "/box/text").GetComponent<InputField>();
        // The window opens with the bound object's text in its field.
        Assert.Equal("Old title", field.text);
        field.text = "New title";
        Host.Click(Win + "/box/okbtn");
        Assert.Equal("New title", bound.text);
        Assert.Equal(new[] { "New title" }, called);
        Assert.False(input.gameObject.activeSelf);

        OkPfb_InputOne blank = InputWindow(out Text bound2, out List<string> called2);
        Host.Object(Win + "/box/text").GetComponent<InputField>().text = "   ";
        Host.Click(Win + "/box/okbtn");
        // A field of only spaces writes "" back and passes "" to the callback.
        Assert.Equal("", bound2.text);           // the default value: "" as the window keeps it
        Assert.Equal(new[] { "" }, called2);
        Assert.False(blank.gameObject.activeSelf);
    }

    [Fact]
    public void InputOne_Close_ClosesAndChangesNothing()
    {
        // Typing and then closing leaves the bound text as it was and never calls the callback.
        OkPfb_InputOne input = InputWindow(out Text bound, out List<string> called);
        Host.Object(Win + "/box/text").GetComponent<InputField>().text = "Typed";
        Host.Click(Win + "/box/okclose");
        Assert.Equal("Old title", bound.text);
        Assert.Empty(called);
        Assert.False(input.gameObject.activeSelf);
    }

    // ---------------- Ok_Obj.Plan ----------------

    const string PlanXml = @"<?xml version=""1.1"" encoding=""utf-8""?>
<session_data>
  <session>
    <_sessionTitle>Plan A</_sessionTitle>
    <_teamNameOurs>Reds</_teamNameOurs>
    <kit><_kitId>7</_kitId><_kitTypeId>2</_kitTypeId><_topColor>0xFF0000</_topColor><_socksColor>0xFFFFFF</_socksColor></kit>
    <kit><_kitId>7</_kitId><_kitTypeId>3</_kitTypeId><_topColor>0x0000FF</_topColor></kit>
    <lines_library><_linesLibraryId>5</_linesLibraryId><_lineType>2</_lineType><_lineColor>0x00FF00</_lineColor></lines_library>
    <screen>
      <_screenId>21</_screenId><_screenTitle>One</_screenTitle><_pitchFloorId>2</_pitchFloorId>
      <equipment><_equipmentLibraryId>3</_equipmentLibraryId><_x>10</_x><_z>-4</_z></equipment>
      <player><_kitId>7</_kitId><_kitTypeId>3</_kitTypeId><_x>-5</_x><_playerNumber>9</_playerNumber></player>
      <player><_kitId>8</_kitId><_kitTypeId>3</_kitTypeId><_x>6</_x></player>
      <text><_textContent>Go &amp; run</_textContent><_z>300</_z></text>
      <line><_linesLibraryId>5</_linesLibraryId><_pathData>0|0|10|10</_pathData></line>
    </screen>
    <screen>
      <_screenId>22</_screenId><_screenTitle>Two</_screenTitle>
      <line><_linesLibraryId>6</_linesLibraryId><_pathData>1|2</_pathData></line>
    </screen>
  </session>
</session_data>";

    /// <summary>
    /// Flattens a plan into one line per item; fields that are null concatenate as empty text. It
    /// indexes the four per-screen dictionaries by _screenId, so each screen that was read needs an
    /// entry in each of them, even an empty list, or the indexer throws.
    /// </summary>
    static string Describe(Ok_Obj.Plan p)
    {
        List<string> s = new List<string> { "session " + p.session._sessionTitle + "/" + p.session._teamNameOurs };
        s.AddRange(p.kits.Select(k => "kit " + k._kitId + "_" + k._kitTypeId + " " + k._topColor + " " + k._socksColor));
        s.AddRange(p.lines.Select(l => "lib " + l._linesLibraryId + " " + l._lineType + " " + l._lineColor));
        foreach (Ok_Obj.OBase.screen sc in p.screens)
        {
            s.Add("screen " + sc._screenId + " " + sc._screenTitle + " " + sc._pitchFloorId);
            s.AddRange(p.screenEquipment[sc._screenId].Select(e => " equipment " + e._equipmentLibraryId + " " + e._x + "," + e._z));
            s.AddRange(p.screenPlayers[sc._screenId].Select(e => " player " + e._kitId + "_" + e._kitTypeId + " " + e._x + " " + e._playerNumber));
            s.AddRange(p.screenTexts[sc._screenId].Select(e => " text " + e._textContent + " " + e._z));
            s.AddRange(p.screenLines[sc._screenId].Select(e => " line " + e._linesLibraryId + " " + e._pathData));
        }
        return string.Join("\n", s);
    }
    /// <summary>
    /// The trailing spaces come from null fields: kit 7_3 has no socks colour, player 8_3 no
    /// number, screen 22 no pitch floor. "&amp;amp;" is read back as "&amp;".
    /// </summary>
    const string PlanRead = @"session Plan A/Reds
kit 7_2 0xFF0000 0xFFFFFF
kit 7_3 0x0000FF 
lib 5 2 0x00FF00
screen 21 One 2
 equipment 3 10,-4
 player 7_3 -5 9
 player 8_3 6 
 text Go & run 300
 line 5 0|0|10|10
screen 22 Two 
 line 6 1|2";

    [Fact]
    public void Plan_Get_ReadsSessionKitsLibraryScreensAndEachScreensObjects()
    {
        Ok_Obj.Plan plan = new Ok_Obj.Plan();
        plan.Get(PlanXml);

        // Line breaks are removed because the verbatim literal's line endings follow the source
        // file.
        Assert.Equal(PlanRead, Describe(plan).Replace("\r", ""));
        Assert.Equal(12, plan.allObj.Count);     // session, 2 kits, 1 library line, 2 screens, 5 + 1 objects of the screens
        // allObj is keyed by each object's _myid and holds the very instance kept in the
        // per-screen list.
        Assert.Same(plan.screenPlayers["21"][0], plan.allObj[plan.screenPlayers["21"][0]._myid]);
    }

    [Fact]
    public void Plan_GetKitAndLinesLibrary_FindTheEntry_OrGiveAnEmptyOne()
    {
        Ok_Obj.Plan plan = new Ok_Obj.Plan();
        plan.Get(PlanXml);
        List<Ok_Obj.OBase.player> players = plan.screenPlayers["21"];

        // Get_kit matches on both _kitId and _kitTypeId, so player 7/3 gets the second kit and not
        // kit 7/2.
        Assert.Same(plan.kits[1], plan.Get_kit(players[0]));          // kit 7 of type 3, not type 2
        // With no match, a new kit whose fields are null is returned; it is not added to kits.
        Ok_Obj.OBase.kit none = plan.Get_kit(players[1]);              // kit 8 is not in the session
        Assert.DoesNotContain(none, plan.kits);
        Assert.Null(none._kitId);
        Assert.Null(none._topColor);

        // Screen 21's line names library 5, the first entry. Screen 22's line names 6, which is
        // absent, so it gets a new empty entry.
        Assert.Same(plan.lines[0], plan.Get_lines_library(plan.screenLines["21"][0]));
        Ok_Obj.OBase.lines_library noLib = plan.Get_lines_library(plan.screenLines["22"][0]);
        Assert.DoesNotContain(noLib, plan.lines);
        Assert.Null(noLib._linesLibraryId);
    }

    [Fact]
    public void Plan_Get_EmptyOrErrorOrBrokenText_ReadsNothing_BrokenIsLogged()
    {
        string dir = Run.Start("OkScend_PlayToolV1");
        // Empty, whitespace, an error message and truncated XML each leave the plan empty. Get_kit
        // still answers with an empty kit instead of throwing.
        foreach (string text in new[] { "", "  \r\n ", "ERROR: session not found", "<session_data><session>" })
        {
            Ok_Obj.Plan plan = new Ok_Obj.Plan();
            plan.Get(text);
            Assert.Empty(plan.allObj);
            Assert.Null(plan.session);
            Assert.Null(plan.screens);
            Assert.Null(plan.Get_kit(new Ok_Obj.OBase.player { _kitId = "7", _kitTypeId = "2" })._kitId);
        }
        // Today's log file, named yyyy_MM_dd, must record the XmlException and the method that
        // caught it.
        string log = File.ReadAllText(Path.Combine(dir, "StreamingAssets", "Log", DateTime.Now.ToString("yyyy_MM_dd") + ".log"));
        Assert.Contains("System.Xml.XmlException", log);
        Assert.Contains("Ok_Obj.Plan.Get", log);
    }

    [Fact]
    public void Plan_ExportXml_WritesThePlanThatGetReadsBack()
    {
        // the export goes to the data folder, Session/_<yyyyMMddHHmmss>/xml_content.xml
        string dir = Run.Start("OkScend_PlayToolV1");
        Ok_Obj.Plan plan = new Ok_Obj.Plan();
        plan.Get(PlanXml);
        // Export_Xml reports success with true.
        Assert.True(plan.Export_Xml());

        string file = Assert.Single(Directory.GetFiles(Path.Combine(dir, "StreamingAssets", "Session"), "xml_content.xml", SearchOption.AllDirectories));
        // The parent folder is "_" followed by a 14-digit timestamp.
        Assert.Matches(@"^_\d{14}$", Path.GetFileName(Path.GetDirectoryName(file)));
        string written = File.ReadAllText(file);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(written);
        Assert.Equal("session_data", doc.DocumentElement.Name);
        // Internal _myid values stay out of the exported file.
        Assert.Empty(doc.GetElementsByTagName("_myid").Cast<XmlNode>());

        Ok_Obj.Plan back = new Ok_Obj.Plan();
        back.Get(written);
        // Reading the export back gives the same description and the same object count as the
        // source, so the export round-trips through Get.
        Assert.Equal(PlanRead, Describe(back).Replace("\r", ""));
        Assert.Equal(plan.allObj.Count, back.allObj.Count);
    }

    // ---------------- the plan's pieces ----------------

    static string MoverPlayer(int x, string anim)
    {
        // A player XML element at (x,0,0) with library id 1, every colour set to 0x000000 and the
        // given animation id. Its animation runs from time 0 to 1.
        return "<player><_playerLibraryId>1</_playerLibraryId><_x>" + x + "</_x><_y>0</_y><_z>0</_z><_rotationY>0</_rotationY>" +
            string.Concat(new[] { "skin", "top", "bottom", "shoes", "socks", "hair" }.Select(c => "<_" + c + "Color>0x000000</_" + c + "Color>")) +
            "<_animObjectId>" + anim + "</_animObjectId><_animTimeFrom>0</_animTimeFrom><_animTimeTo>1</_animTimeTo></player>";
    }

    [Fact]
    public void Player_RunsAlongItsPathFacingEachNextPoint_WithoutALineOfItsOwnStaysWhereItStands()
    {
        Run.Start("OkScend_PlayToolV1");
        Ok_Obj.Plan plan = new Ok_Obj.Plan();
        plan.Get("<session_data><session><screen><_screenId>5</_screenId>" + MoverPlayer(0, "run") + MoverPlayer(500, "lost") +
            "<line><_animObjectId>run</_animObjectId><_pathData>M|0|0|0|200|0|0|200|0|200</_pathData></line></screen></session></session_data>");
        // The plan, its screen and the load flag are set on OkScend_PlayTool before the players
        // are created and any frame runs.
        OkScend_PlayTool.okPlan = plan;
        OkScend_PlayTool.okScreen = plan.screens[0];
        OkScend_PlayTool.loodStatus = true;
        Transform pitch = new GameObject("pitch").transform;
        // Child 0 of the created object is the model that is hidden and moved.
        Transform runner = OkUtils_Plan.player_create(plan.screenPlayers["5"][0], null, pitch, "").transform.GetChild(0);
        Transform lost = OkUtils_Plan.player_create(plan.screenPlayers["5"][1], null, pitch, "").transform.GetChild(0);

        Host.RunFrames(3);                       // the runner hands over to its mover, which heads along x
        Transform mover = Host.Object("OkMove(Clone)").transform;
        Assert.False(runner.gameObject.activeSelf);
        Near(1, 0, 0, mover.forward);
        // About 1.74 per frame × 150 ≈ 261 units, which is past the corner at 200, so the mover
        // now faces +z.
        Host.RunFrames(150);                     // past the corner (about 1.74 a frame): toward (200, 0, 200)
        Near(0, 0, 1, mover.forward);
        Host.RunFrames(150);
        // About 522 units after 300 frames exceeds the 400-unit path. The runner is shown again at
        // the last point.
        Assert.True(runner.gameObject.activeSelf);
        Near(200, 0, 200, runner.position);

        Assert.True(lost.gameObject.activeSelf);
        // The player whose animation id no line uses stays at its start and stays visible.
        Near(500, 0, 0, lost.position);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void Pieces_ScaleTheModelOnceInPlace_ARestyleReplacesTheMarks_TextStyleBeforeStart()
    {
        Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(1);
        // set_Scale multiplies the model's world scale by the factor while its world position
        // stays where set_Position put it.
        OkPfb_Player player = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("OKPrefab/OkPlayer/OkPlayer"))).GetComponent<OkPfb_Player>();
        player.set_Player("1", "model");
        player.set_Position(new Vector3(100, 0, 0));
        Transform model = player.transform.Find("model");
        Vector3 size = model.lossyScale;
        player.set_Scale(2);
        Near(2 * size.x, 2 * size.y, 2 * size.z, model.lossyScale);
        Near(100, 0, 0, model.position);
        OkPfb_Equipment cone = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("OKPrefab/OkEquipment/OkEquipment"))).GetComponent<OkPfb_Equipment>();
        cone.set_Equipment("3", "cone");
        cone.set_Position(new Vector3(50, 0, 0));
        size = cone.transform.Find("cone").lossyScale;
        cone.set_Scale(2);
        Near(2 * size.x, 2 * size.y, 2 * size.z, cone.transform.Find("cone").lossyScale);
        Near(50, 0, 0, cone.transform.Find("cone").position);

        OkPfb_PitchMarks marks = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("OKPrefab/OKPitchMarks/OKPitchMarks"))).GetComponent<OkPfb_PitchMarks>();
        // Both set_Style calls come after ok_StyleId is set and before the first frame runs Start.
        marks.ok_StyleId = "1";                  // a preset style, set before Start
        marks.set_Style("3");
        marks.set_Style("5");
        Host.RunFrames(1);
        // After the frame only one mark child remains, so a later style replaces the earlier marks
        // instead of adding to them.
        Assert.Equal(new[] { "PitchMarksRectangle(Clone)" }, marks.transform.Cast<Transform>().Select(t => t.name));

        OkPfb_Text text = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("OKPrefab/OkText/OkText"))).GetComponent<OkPfb_Text>();
        // Three comma-separated parts become bold, red from 0xFF0000, and font size 35, as the
        // asserts below check.
        text.set_Style("1,0xFF0000,2");
        TextMesh info = text.transform.Find("textInfo").GetComponent<TextMesh>();
        Assert.Equal(FontStyle.Bold, info.fontStyle);
        Assert.Equal(new Color(1, 0, 0), info.color);
        Assert.Equal(35, info.fontSize);
    }

    [Fact]
    public void PlanPieces_UnderACommaLocale_ReadThePlansDotDecimals()
    {
        Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(1);
        // The plan's numbers use dot decimals while the current culture uses a comma. The finally
        // block puts back the invariant culture so later tests format and parse as expected.
        CultureInfo.CurrentCulture = Run.Comma();
        try
        {
            Ok_Obj.Plan plan = new Ok_Obj.Plan();
            plan.Get(@"<session_data><session>
  <lines_library><_linesLibraryId>1</_linesLibraryId><_lineType>0</_lineType><_lineStyle>0</_lineStyle><_useArrowHead>0</_useArrowHead><_lineColor>0x00FF00</_lineColor></lines_library>
  <lines_library><_linesLibraryId>2</_linesLibraryId><_lineType>2</_lineType><_lineColor>0x00FF00</_lineColor></lines_library>
  <screen><_screenId>1</_screenId><_cameraTarget>7.0</_cameraTarget><_cameraTiltAngle>0</_cameraTiltAngle><_cameraPanAngle>0</_cameraPanAngle><_cameraZoom>1500.5</_cameraZoom>
    <equipment><_equipmentLibraryId>3</_equipmentLibraryId><_x>10.5</_x><_y>0</_y><_z>-4.25</_z><_rotationY>0</_rotationY><_equipColor>-1</_equipColor></equipment>
    <text><_textContent>Go</_textContent><_textStyle>0</_textStyle><_x>1.5</_x><_y>0</_y><_z>300.5</_z></text>
    <line><_linesLibraryId>1</_linesLibraryId><_lineType>-1</_lineType><_lineStyle>-1</_lineStyle><_useArrowHead>-1</_useArrowHead><_lineColor>-1</_lineColor><_pathData>M|0.5|0|1.5|10.5|0|-2.5</_pathData></line>
    <line><_linesLibraryId>2</_linesLibraryId><_lineType>-1</_lineType><_lineColor>-1</_lineColor><_pathData>M|-8.5|0|-6.5|4.5|0|2.5</_pathData></line>
  </screen></session></session_data>");
            OkScend_PlayTool.okPlan = plan;
            Transform pitch = new GameObject("pitch").transform;

            // The equipment model's local position takes the dot-decimal x and z as written: 10.5
            // and −4.25.
            Near(10.5, 0, -4.25, OkUtils_Plan.equipment_create(plan.screenEquipment["1"][0], pitch, null).transform.GetChild(0).localPosition);
            Near(1.5, 0, 300.5, OkUtils_Plan.text_create(plan.screenTexts["1"][0], pitch).transform.localPosition);
            // The line's two path points come out in reverse order: (10.5,0,−2.5) first, then
            // (0.5,0,1.5).
            Assert.Equal(new[] { new Vector3(10.5f, 0, -2.5f), new Vector3(0.5f, 0, 1.5f) },
                OkUtils_Plan.line_create(plan.screenLines["1"][0], pitch).GetComponent<OkPfb_Line>().lineGame.points3);
            // The area line's mesh has the second path point as vertex 0 and the first as vertex
            // 3.
            Vector3[] area = OkUtils_Plan.line_create(plan.screenLines["1"][1], pitch).GetComponent<MeshFilter>().mesh.vertices;
            Assert.Equal(new Vector3(4.5f, 0, 2.5f), area[0]);
            Assert.Equal(new Vector3(-8.5f, 0, -6.5f), area[3]);

            GameObject cam = new GameObject("cam"), to = new GameObject("to");
            OkUtils_Camera.get_CameraTarget(plan.screens[0], cam, to);   // preset 7 is the centre
            // With tilt and pan at 0, the camera sits 1500.5 behind the centre on −z; the .5 shows
            // the zoom was parsed as a dot decimal.
            Near(0, 0, -1500.5, cam.transform.position);
        }
        finally { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }
    }

    // ---------------- the tools ----------------

    [Fact]
    public void XmlUtil_SerializerAndEachDeserialize_GiveTheSameKitBack()
    {
        // The "<" in _hairType must be escaped by Serializer and unescaped on the way back.
        Ok_Obj.OBase.kit kit = new Ok_Obj.OBase.kit { _kitId = "4", _kitTypeId = "1", _topColor = "0x00FF00", _hairType = "a<b" };
        string xml = sollavo_XmlUtil.Serializer(typeof(Ok_Obj.OBase.kit), kit);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        Assert.Equal("kit", doc.DocumentElement.Name);
        Assert.Equal("a<b", doc.DocumentElement["_hairType"].InnerText);

        // Null fields show as empty text, so the unset _skinColor ends the expected string with
        // "|".
        Func<object, string> show = o => { var k = (Ok_Obj.OBase.kit)o; return k._kitId + "|" + k._kitTypeId + "|" + k._topColor + "|" + k._hairType + "|" + k._skinColor; };
        string expected = "4|1|0x00FF00|a<b|";
        Assert.Equal(expected, show(sollavo_XmlUtil.Deserialize(typeof(Ok_Obj.OBase.kit), xml)));
        // DocumentElement is typed XmlElement, so this picks the element overload; the next line
        // casts to XmlNode to pick the node overload at compile time.
        Assert.Equal(expected, show(sollavo_XmlUtil.Deserialize(typeof(Ok_Obj.OBase.kit), doc.DocumentElement)));
        Assert.Equal(expected, show(sollavo_XmlUtil.Deserialize(typeof(Ok_Obj.OBase.kit), (XmlNode)doc.DocumentElement)));
        using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)))
            Assert.Equal(expected, show(sollavo_XmlUtil.Deserialize(typeof(Ok_Obj.OBase.kit), stream)));
    }

    [Fact]
    public void XmlUtil_BadXml_StringAndElementGiveNull_NodeAndStreamThrow()
    {
        Type kit = typeof(Ok_Obj.OBase.kit);
        // The string and element overloads return null on truncated XML, on text that is not XML,
        // and on a root that is not kit.
        Assert.Null(sollavo_XmlUtil.Deserialize(kit, "<kit><_kitId>4</_kitId>"));
        Assert.Null(sollavo_XmlUtil.Deserialize(kit, "not xml"));
        XmlDocument other = new XmlDocument();
        other.LoadXml("<line><_linesLibraryId>5</_linesLibraryId></line>");
        Assert.Null(sollavo_XmlUtil.Deserialize(kit, other.DocumentElement));
        // The node and stream overloads let XmlSerializer's InvalidOperationException through
        // instead of returning null.
        Assert.Throws<InvalidOperationException>(() => sollavo_XmlUtil.Deserialize(kit, (XmlNode)other.DocumentElement));
        using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<kit>")))
            Assert.Throws<InvalidOperationException>(() => sollavo_XmlUtil.Deserialize(kit, stream));
    }

    [Fact]
    public void GetObjXml_ListsPublicMembersWithValues_EscapesThem_AndNullIsTheNullNode()
    {
        // null gives this fixed Null node and no wrapper.
        Assert.Equal("<Null>空對象</Null>", sollavo_Debug.GetObjXml(null));

        // The output opens with an element named xml that looks like a declaration, so XmlDocument
        // loads it as the root. The object's node follows as its first child.
        string xml = sollavo_Debug.GetObjXml(new Ok_Obj.OBase.line { _linesLibraryId = "5", _pathData = "0|0", _lineColor = "\"a\" & <b>" });
        Assert.StartsWith("<xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"><line>", xml);
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlElement line = (XmlElement)doc.DocumentElement.FirstChild;
        // Members are sorted by ordinal name because the check does not fix their order. The
        // escaped quotes, ampersand and angle brackets come back intact.
        Assert.Equal(new[] { "_lineColor=\"a\" & <b>", "_linesLibraryId=5", "_pathData=0|0" },
            line.ChildNodes.Cast<XmlElement>().Select(e => e.Name + "=" + e.InnerText).OrderBy(s => s, StringComparer.Ordinal));

        // bool, enum and float properties by their text; a list as its items
        obj_MouseStatus.MouseStatus status = new obj_MouseStatus.MouseStatus();
        status.setStatus(obj_Enum.MouseButton.MouseButton_Right);
        status.upTime();
        // The exact text: each property ends with \r\n, a bool is written as True, an enum by its
        // name, and a float as 0.1.
        Assert.Equal("<xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"><MouseStatus><isPress>True</isPress>\r\n" +
            "<button>MouseButton_Right</button>\r\n<timeLenght>0.1</timeLenght>\r\n</MouseStatus></xml>", sollavo_Debug.GetObjXml(status));
        // Each list element is written under /xml/MainObject/object/item. Members left null are
        // absent, so each item shows only the one field that was set.
        doc.LoadXml(sollavo_Debug.GetObjXml(new List<Ok_Obj.OBase.text> { new Ok_Obj.OBase.text { _textContent = "a" }, new Ok_Obj.OBase.text { _x = "2" } }));
        Assert.Equal(new[] { "_textContent=a", "_x=2" },
            doc.SelectNodes("/xml/MainObject/object/item/*").Cast<XmlElement>().Select(e => e.Name + "=" + e.InnerText));

        // a property whose getter rewrites the stored text is written as the getter gives it
        string screen = sollavo_Debug.GetObjXml(new Ok_Obj.OBase.screen { _screenId = "3", _screenComments = "<p>a</p><p>b</p>" });
        doc.LoadXml(screen);
        // The getter turns each <p>…</p> into a line break followed by its text.
        Assert.Equal("\na\nb", doc.DocumentElement["screen"]["_screenComments"].InnerText);
        Assert.Equal("3", doc.DocumentElement["screen"]["_screenId"].InnerText);
    }

    [Fact]
    public void GetColor_ReadsHexWithItsPrefix_OrADecimalNumber()
    {
        // "0x" plus six hex digits read as RRGGBB: FF→1, 80→128/255, 00→0, with alpha 1.
        Color hex = OkUtils_Tool.get_Color("0xFF8000");
        Near(1, hex.r); Near(128 / 255.0, hex.g); Near(0, hex.b); Near(1, hex.a);
        // 0xFF8000 = 255·65536 + 128·256 = 16744448, so the decimal form gives the same colour.
        Assert.Equal(hex, OkUtils_Tool.get_Color("16744448"));    // the same number in decimal, also 8 digits
        // A decimal 255 fills only the low byte, the blue channel.
        Assert.Equal(new Color(0, 0, 1, 1), OkUtils_Tool.get_Color("255"));
        Color blue = OkUtils_Tool.get_Color("0x0000FF");
        Assert.Equal(new Color(0, 0, 1, 1), blue);
        // Three hex digits, or six digits with no prefix, both throw FormatException.
        Assert.Throws<FormatException>(() => OkUtils_Tool.get_Color("0xFFF"));   // hex is read only as 0xRRGGBB
        Assert.Throws<FormatException>(() => OkUtils_Tool.get_Color("FF8000"));
    }

    [Fact]
    public void SetRotation_TurnsTheObjectHalfRoundPlusItsY()
    {
        Run.Start("OkScend_PlayToolV1");
        GameObject go = new GameObject("turned");
        // A single y of 30 gives 30 + 180 = 210°, so forward is (sin 210°, 0, cos 210°) = (−0.5,
        // 0, −0.866).
        OkUtils_Tool.set_Rotation(go, 30f);
        double a = 210 * Math.PI / 180;
        Near(Math.Sin(a), 0, Math.Cos(a), go.transform.forward);
        // With y 0, the yaw is 180. Pitching 90 points forward straight down.
        OkUtils_Tool.set_Rotation(go, 90f, 0f);  // x 90 then y 180: facing down
        Near(0, -1, 0, go.transform.forward);
        // y −180 + 180 = 0, so only the roll of 90 on z remains, turning up to (−1,0,0).
        OkUtils_Tool.set_Rotation(go, 0f, -180f, 90f);   // z 90 and y 0: up turns to the left
        Near(-1, 0, 0, go.transform.rotation * Vector3.up);
    }

    [Fact]
    public void CountDistance_SumsThePathsSegments()
    {
        // |(3,4,0)| = 5 plus the 12 along z gives 17.
        Assert.Equal(17f, OkUtils_Tool.count_Distance(new ArrayList { new Vector3(0, 0, 0), new Vector3(3, 4, 0), new Vector3(3, 4, 12) }));
        // With fewer than two points there is no segment, so the sum is 0.
        Assert.Equal(0f, OkUtils_Tool.count_Distance(new ArrayList { new Vector3(5, 5, 5) }));
        Assert.Equal(0f, OkUtils_Tool.count_Distance(new ArrayList()));
    }

    [Fact]
    public void GetDirPath_DesktopAndPhone_MakeTheFolder_FileSaveWritesOrSaysFalse()
    {
        string dir = Run.Start("OkScend_PlayToolV1");
        // On the desktop the folder sits under dataPath/StreamingAssets and is created by the
        // call.
        string desktop = sollavo_Tool.Get_DirPath("Shots/");
        Assert.Equal(Application.dataPath + "/StreamingAssets/Shots/", desktop);
        Assert.True(Directory.Exists(desktop));

        Host.Platform = RuntimePlatform.Android;
        // On Android the folder sits under persistentDataPath instead.
        string phone = sollavo_Tool.Get_DirPath("PhoneShots/");
        Assert.Equal(Application.persistentDataPath + "/PhoneShots/", phone);
        Assert.True(Directory.Exists(phone));

        // File_Save writes the text so that File.ReadAllText reads the ü back unchanged, and a
        // second save replaces the content.
        Assert.True(sollavo_Tool.File_Save(phone + "plan.xml", "<a>ü</a>"));
        Assert.Equal("<a>ü</a>", File.ReadAllText(phone + "plan.xml"));
        Assert.True(sollavo_Tool.File_Save(phone + "plan.xml", "b"));
        Assert.Equal("b", File.ReadAllText(phone + "plan.xml"));
        // Saving into a folder that does not exist returns false and creates no file, so File_Save
        // does not make missing folders.
        Assert.False(sollavo_Tool.File_Save(phone + "missing/plan.xml", "c"));
        Assert.False(File.Exists(phone + "missing/plan.xml"));
    }
}
