/*
 * Static helpers for Unity event binding and file storage. Eve_Bind adds a callback to an object's
 * EventTrigger, creating the component when it is missing. The file helpers pick a base folder for
 * each platform and create subfolders on demand. File_Save writes whole files, and File_Log
 * appends text to a daily log in a folder obtained from Get_DirPath.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.IO;//檔案用
using System.Collections.Generic;
using UnityEngine.Events;

public class sollavo_Tool
{
    /// <summary>
    ///  建構視線事件方法
    /// </summary>
    /// <param name="game"></param>
    /// <param name="eveType"></param>
    /// <param name="eveData"></param>
    public static void Eve_Bind(GameObject game, EventTriggerType eveType, UnityAction<BaseEventData> eveData)
    {
        EventTrigger _event = game.GetComponent<EventTrigger>();
        // Each call adds a new entry, so binding the same event type twice runs the handler twice.
        if (_event == null) _event = game.AddComponent<EventTrigger>();
        if (_event.triggers == null) _event.triggers = new List<EventTrigger.Entry>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eveType;
        entry.callback.AddListener(eveData);
        _event.triggers.Add(entry);
    }
    #region  檔案系統
    private static string Get_DirPath()
    {
        string url = "";
        // On iOS the persistent path gets /private in front and its Documents folder swapped for
        // Library/Caches. The slash appended first lets /Documents/ match at the end of the path,
        // so /var/x/Documents becomes /private/var/x/Library/Caches/.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            url = Application.persistentDataPath + "/";
            url = "/private" + url;
            url = url.Replace("/Documents/", "/Library/Caches/");
        }
        else if (Application.platform == RuntimePlatform.Android) url = Application.persistentDataPath + "/";
        else url = Application.dataPath + "/StreamingAssets/";
        return url;
    }
    public static string Get_DirPath(string dirName)
    {
        string DirPath = Get_DirPath();
        DirPath += dirName;
        // The folder is created if it is absent, so callers can write into the returned path at
        // once. The path has no trailing slash, so callers must add their own separator.
        if (!System.IO.Directory.Exists(DirPath))
        {
            System.IO.Directory.CreateDirectory(DirPath);
        }
        return DirPath;
    }
    /// <summary>
    /// 跨平台資料儲存
    /// </summary>
    /// <param name="FilePath">儲存完整路徑+檔名+後綴</param>
    /// <param name="content">儲存內容</param>
    /// <returns></returns>
    public static bool File_Save(string FilePath, string content)
    {
        string path = FilePath;
        try
        {
            // CreateText replaces any existing file, and any exception returns false instead of
            // propagating.
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.Write(content);
                sw.Flush();
                sw.Close();
                return true;
            }
        }
        catch
        {
            return false;
        }
    }
    /// <summary>
    /// 記錄日誌
    /// </summary>
    /// <param name="ex"></param>
    public static void File_Log(System.Exception ex)
    {
        File_Log(ex.ToString());
    }
    /// <summary>
    /// 記錄日誌
    /// </summary>
    /// <param name="log"></param>
    public static void File_Log(string log)
    {
        // Directory creation runs before the try block, so an error there reaches the caller.
        string PATH = Get_DirPath("Log");
        // One file per day, named from the local date in yyyy_MM_dd.log form.
        PATH = PATH + "/" + System.DateTime.Now.ToString("yyyy_MM_dd") + ".log";
        try
        {
            if (System.IO.File.Exists(PATH))
            {
                StreamWriter sw = System.IO.File.AppendText(PATH);
                // A line break is written before each entry after the first, so the file neither
                // starts nor ends with one.
                sw.Write("\r\n" + log);
                sw.Flush();
                sw.Close();
            }
            else
            {
                try
                {
                    using (StreamWriter sw = File.CreateText(PATH))
                    {
                        sw.Write(log);
                        sw.Flush();
                        sw.Close();
                        return;
                    }
                }
                catch { }
            }

        }
        catch { }

    }
    #endregion
}
