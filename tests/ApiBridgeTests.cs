/*
 * Checks OkScend_API as the Android activity sees it. Phone starts a build, switches the host
 * platform to Android and runs two frames, and from then on each log entry and each API call is
 * recorded in Host.AndroidCalls. ApiCalls leaves out the timestamped "unity_message" copies of log
 * entries, so a test can compare the ordered API calls on their own. The tests cover the load
 * sequence, error codes, logging after a reload, Escape on the desktop and the daily log file
 * under StreamingAssets/Log, whose entries are parsed with a regex.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>OkScend_API: what the phone app's activity hears from the player, and the player's log file.</summary>
public class ApiBridgeTests
{
    /// <summary>OnLog passes every log entry on as a unity_message "HH:mm:ss:Type ..."; these are the API's own calls.</summary>
    static List<string> ApiCalls(int from = 0)
    {
        // Skip(from) lets a test look only at calls made after a count it took earlier. The regex
        // drops the log copies, which all begin with an HH:mm:ss: stamp after "unity_message ".
        return Host.AndroidCalls.Skip(from).Where(c => !Regex.IsMatch(c, @"^unity_message \d\d:\d\d:\d\d:")).ToList();
    }

    static string Phone(params string[] scenes)
    {
        string dir = Run.Start(scenes);
        // The platform is set before the two start frames run, so those frames already record
        // calls to the activity.
        Host.Platform = RuntimePlatform.Android;
        Host.RunFrames(2);
        return dir;
    }

    [Fact]
    public void OnAPhone_ALoadReportsPlayTypeInitOnceLoadingMessagesAndEnd_EscapeBreaksWithoutQuitting()
    {
        string dir = Phone("OkScend_PlayToolV1", "OkScend_PlayAnimation");
        Host.Send("OkScend_PlayTool", "API_LoodXml", "u3d_data");
        Host.RunFrames(30);

        Assert.Equal(new[] {
            "unity_message API_SendPlayType:OkScend_PlayTool", "unity_setdplaytype OkScend_PlayTool",
            "unity_message API_Init", "unity_init",
            "unity_message API_LoodXml:u3d_data",
            // the scene loads again: the play type again, but no second unity_init in this run
            "unity_message API_SendPlayType:OkScend_PlayTool", "unity_setdplaytype OkScend_PlayTool",
            "unity_message API_LoadingStart", "unity_loadingstart",
            "unity_message file:///" + dir + "/StreamingAssets/XmlData/u3d_data.xml",
            "unity_message API_LoadingEnd", "unity_loadingend" }, ApiCalls());
        Assert.True(OkScend_API.api_initStatus);
        // each log entry also went to the activity, with its type and the object
        string initEntry = Host.AndroidCalls[Host.AndroidCalls.IndexOf("unity_message API_Init") - 1];
        // A log entry's copy holds the time, the type, and then indented transform and message
        // lines ending in CRLF, in that fixed order.
        Assert.Matches(@"^unity_message \d\d:\d\d:\d\d:Log\r\n +transform => OkScend_PlayTool\r\n +message => API_Init\r\n", initEntry);

        // The count is taken before Escape, so ApiCalls(before) holds only the calls Escape
        // caused.
        int before = Host.AndroidCalls.Count;
        Host.SetKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        Assert.Equal(new[] { "unity_message API_Break", "unity_break" }, ApiCalls(before));
        Assert.False(Host.QuitRequested);
        // The break also clears the session file name kept on OkScend_PlayToolV1.
        Assert.Equal("", OkScend_PlayToolV1.mySession_FileName);
    }

    [Fact]
    public void OnAPhone_ErrorsReportUnityErrorWithTheirCode()
    {
        Phone("OkScend_PlayToolV1", "OkScend_PlayAnimation");
        int start = Host.AndroidCalls.Count;

        Host.Send("OkScend_PlayTool", "API_LoodXml", "");              // no file name
        Host.Send("OkScend_PlayTool", "API_LoodXmlScend", "u3d_data|one"); // a screen that is not a number
        Host.Send("OkScend_PlayTool", "API_LoodAnimation", "|Corner"); // no animation name
        Host.Send("OkScend_PlayTool", "API_LoodXml", "no_such_session"); // a file that is not there
        Host.RunFrames(5);

        // The errors come out as "unity_error NN:text" in the order the messages were sent. Only
        // the missing file gets as far as loading, and its failure with code 29 sends no
        // unity_loadingend.
        List<string> calls = ApiCalls(start);
        Assert.Equal(new[] {
            "unity_error 01:XML文件名不能为空",
            "unity_error 03:参数类型错误",
            "unity_error 11:Animation文件名不能为空",
            "unity_error 29:XML文件加载失败！" }, calls.Where(c => c.StartsWith("unity_error")));
        Assert.Contains("unity_message API_Error:29:XML文件加载失败！", calls);
        int loading = calls.IndexOf("unity_loadingstart");
        // unity_loadingstart must come before the error 29 call, so the failure happens inside a
        // load that had already started.
        Assert.True(loading >= 0 && loading < calls.IndexOf("unity_error 29:XML文件加载失败！"));
        Assert.DoesNotContain("unity_loadingend", calls);
    }

    [Fact]
    public void AfterAReload_OnlyTheNewSceneLogs_AlsoInABuildWithoutStackTraces()
    {
        string dir = Phone("OkScend_PlayToolV1", "OkScend_PlayAnimation");
        Host.Send("OkScend_PlayTool", "API_LoodXml", "u3d_data");    // the scene and its OkScend_API load again
        Host.RunFrames(30);
        // With stack traces turned off, the next error must still be logged and passed on without
        // any exception. Its stacktrace field in the log file stays empty.
        Host.StackTraces = false;
        Host.Send("OkScend_PlayTool", "API_LoodXml", "");

        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
        string log = File.ReadAllText(Path.Combine(dir, "StreamingAssets", "Log", DateTime.Now.ToString("yyyy_MM_dd") + ".log"));
        // Exactly one LoadingEnd entry in the file, although the scene and its OkScend_API were
        // loaded again, shows that only one logger writes after a reload.
        Assert.Single(Regex.Matches(log, "message => API_LoadingEnd\r\n"));
        Assert.Contains("message => API_Error:01:XML文件名不能为空\r\n      stacktrace => \r\n", log);
        Assert.Contains("unity_error 01:XML文件名不能为空", Host.AndroidCalls);
    }

    [Fact]
    public void OnTheDesktop_EscapeQuits_AndTheActivityHearsNothing()
    {
        // Without the switch to Android, Escape quits the program and the activity receives no
        // calls.
        Run.Start("OkScend_PlayToolV1");
        Host.RunFrames(2);
        Host.SetKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        Assert.True(Host.QuitRequested);
        Assert.Contains("API_Break", Host.Log);
        Assert.Empty(Host.AndroidCalls);
    }

    [Fact]
    public void TheLogFile_HoldsEachLineWithTimeTypeObjectAndStack_ASceneErrorIsReportedAsApiError()
    {
        // a build of one scene: the animation player asks for level 1, which is not in it
        string dir = Phone("OkScend_PlayToolV1");
        // With only scene 0 in the build, loading level 1 fails. The scene error is reported again
        // as API_Error and unity_error, yet loodFileName already holds clip_3.
        Host.Send("OkScend_PlayTool", "API_LoodAnimation", "clip_3|Corner");
        Host.RunFrames(1);

        string sceneError = "Scene '1' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.";
        Assert.Contains("API_Error:" + sceneError, Host.Log);
        Assert.Contains("unity_error " + sceneError, Host.AndroidCalls);
        Assert.Equal("clip_3", OkScend_PlayAnimation.loodFileName);

        string path = Path.Combine(dir, "StreamingAssets", "Log", DateTime.Now.ToString("yyyy_MM_dd") + ".log");
        // A dashed line separates the entries. Splitting on it and trimming CR and LF leaves one
        // block per entry, and the blank blocks are dropped.
        string[] entries = File.ReadAllText(path).Split(new[] { "---------------------------------------------------" }, StringSplitOptions.RemoveEmptyEntries)
            .Select(e => e.Trim('\r', '\n')).Where(e => e != "").ToArray();
        // The groups hold the type, the object name, the message and the stack. Further stack
        // frames continue on lines that start with seventeen spaces and "=>".
        Regex entry = new Regex(@"^\d\d:\d\d:\d\d:(\w+)\r\n      transform => (.*)\r\n      message => (.*)\r\n      stacktrace => (.*(?:\n                 => .*)*)$");
        Assert.All(entries, e => Assert.Matches(entry, e));
        var parsed = entries.Select(e => entry.Match(e)).Select(m => new { type = m.Groups[1].Value, obj = m.Groups[2].Value, msg = m.Groups[3].Value, stack = m.Groups[4].Value }).ToList();

        Assert.Equal(new[] { "API_SendPlayType:OkScend_PlayTool", "API_Init", "API_LoodAnimation:clip_3", sceneError },
            parsed.Select(p => p.msg));
        Assert.Equal(new[] { "Log", "Log", "Log", "Error" }, parsed.Select(p => p.type));
        Assert.All(parsed, p => Assert.Equal("OkScend_PlayTool", p.obj));
        // Frames run innermost first: API_Message is listed, and the API_LoodAnimation that called
        // it follows on a continuation line.
        Assert.Equal("OkScend_API:API_Message()\n                 => OkScend_API:API_LoodAnimation()", parsed[2].stack);
        // The Init entry's stack must reach back to No1Start. StartsWith is used because more
        // frames can follow it.
        Assert.StartsWith("OkScend_API:API_Message()\n                 => OkScend_API:API_Init()\n                 => OkScend_PlayToolV1:No1Start()", parsed[1].stack);
    }
}
