/*
 * Bridges Unity and the host app. Incoming API_ methods take string arguments, set static fields
 * on OkScend_PlayToolV1 or OkScend_PlayAnimation, and load build scene 0 or 1. Outgoing methods
 * call a named method on the Android current activity through AndroidJavaClass. The iPhone
 * branches do nothing, and other platforms do nothing except API_Break, which quits. Every Unity
 * log message reaches OnLog, which writes it to file through sollavo_Tool.File_Log and forwards it
 * to the host. Error strings sent to the host start with a numeric code.
 */
using UnityEngine;
using System;

public class OkScend_API : MonoBehaviour 
{
    /// <summary>
    /// Static, so unity_init is sent at most once per process, across scene loads and new
    /// instances.
    /// </summary>
    public static bool api_initStatus=false;


    void Awake ()
    {
        // Subscribed in Awake and removed in OnDestroy, so a destroyed instance stops receiving
        // log events.
        Application.logMessageReceived+=OnLog;
    }

    void OnDestroy ()
    {
        Application.logMessageReceived-=OnLog;
    }

    void OnLog(string message, string stacktrace, LogType _type)
    {
        string _str=System.DateTime.Now.ToString("HH:mm:ss")+":";
        _str+=_type.ToString();
        _str+="\r\n      transform => "+transform.name;
        _str+="\r\n      message => "+message;
        // Drops the last character of the stack trace and indents its continuation lines. Math.Max
        // turns an empty trace into Substring(0, 0) instead of a negative length.
        _str+="\r\n      stacktrace => "+stacktrace.Substring(0, Math.Max(stacktrace.Length-1, 0)).Replace("\n", "\n                 => ");
        _str+="\r\n---------------------------------------------------";
        
        sollavo_Tool.File_Log(_str);
        
        
        // A message longer than ten characters that starts with "Scene" is also reported to the
        // host as an error.
        if (message.Length > 10)
        {
            if (message.Substring(0,5)=="Scene") API_Error(message);
        }

        API_Message(_str);

    }

    public void API_LoodAnimation(string _par)
    {
        try
        {
            // Expects "file|title". A missing second part throws, which is caught and reported as
            // error 14.
            string[] pars=_par.Split('|');

            string _fileName1=pars[0];
            string _fileName2=pars[1];

            API_Message("API_LoodAnimation:"+_fileName1);
            OkScend_PlayAnimation.loodFileName = _fileName1;
            OkScend_PlayAnimation.loodFileTitle = _fileName2;

            // The statics are assigned before this check, so an empty file name still overwrites
            // them before error 11 is returned.
            if (OkScend_PlayAnimation.loodFileName == "")
            {
                API_Error ("11:Animation文件名不能为空");
                return;
            }

            // Loads the scene at build index 1.
            Application.LoadLevel (1);

        }
        catch
        {
            API_Error ("14:参数类型错误");
        }
    }


    public void API_LoodXml(string _fileName)//unity读取XML
    {
        

        API_Message("API_LoodXml:"+_fileName);
        
        // Sets the new file name, clears mySession_Xml, then loads screen 0 through API_LoodScend.
        // An empty name stops at error 01.
        OkScend_PlayToolV1.mySession_FileName=_fileName;
        OkScend_PlayToolV1.mySession_Xml="";

        if (OkScend_PlayToolV1.mySession_FileName == "")
        {
            API_Error ("01:XML文件名不能为空");
        }
        else API_LoodScend("0");
    }

    public void API_LoodScend(string _id)
    {
        try
        {
            // A non-integer id reports error 04 and loads no scene.
            OkScend_PlayToolV1.mySession_ScreenId = System.Convert.ToInt32 (_id);
        }
        catch
        {
            API_Error ("04:参数类型错误");
            return;
        }

        // Resets the loading flag before scene 0 is loaded.
        OkScend_PlayToolV1.myLoading_Status=false;
        Application.LoadLevel (0);
    }

    public void API_LoodXmlScend(string _par)//unity读取XML
    {
      
        
        try
        {
            // Expects "name|id". For example, "demo.xml|3" selects that file at screen 3. A
            // missing or non-numeric id is reported as error 03.
            string[] pars=_par.Split('|');

            string _fileName=pars[0];
            int _id= System.Convert.ToInt32 (pars[1]);
            
            API_Message("API_LoodXmlScend:"+_fileName+"|"+_id);
            
            OkScend_PlayToolV1.mySession_FileName=_fileName;
            OkScend_PlayToolV1.mySession_Xml="";
            
            if (OkScend_PlayToolV1.mySession_FileName == "")
            {
                API_Error ("01:XML文件名不能为空");
                return;
            }

            OkScend_PlayToolV1.myLoading_Status=false;
            OkScend_PlayToolV1.mySession_ScreenId = _id;
            Application.LoadLevel (0);
        }
        catch
        {
            API_Error ("03:参数类型错误");
        }
    }

    public void API_SetPlayType(string _playType)
    {
        API_Message("API_SendPlayType:" + _playType);
        try
        {
        

            // Only Android forwards the play type. The other branches do nothing.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Calls the activity method unity_setdplaytype with the raw string. Any JNI
                    // exception is swallowed.
                    jo.Call("unity_setdplaytype", _playType);
                }
            }
            else
            {

            }
        }
        catch
        {

        }
    }

    public void API_Error(string _err) //unity的错误回调
    {
        try
        {
            // The error is first echoed through API_Message, so on Android the host receives it
            // both as unity_message and as unity_error.
            API_Message("API_Error:" + _err);

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("unity_error", _err);
                }
            }
            else
            {

            }
        }
        catch
        {

        }
    }

    public void API_Message(string _msg)
    {

        // Runs before the try, so the message is logged on every platform even if the Android call
        // fails.
        Debug.Log(_msg);

        try
        {


            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {

            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("unity_message", _msg);
                }
            }
            else
            {

            }
        }
        catch
        {

        }
    }

    public void API_Break()
    {
        try 
        {
            // Clears the session file name before notifying the host. Android calls unity_break,
            // iPhone does nothing, and any other platform quits.
            OkScend_PlayToolV1.mySession_FileName="";
            API_Message ("API_Break"); 
            if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {
            } 
            else if (Application.platform == RuntimePlatform.Android) 
            {
                    using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
                    {					
                    jo.Call ("unity_break");
						
                    }
            } 
            else Application.Quit ();
        } 
        catch 
        {
        }
    }

    public void API_Init()
    {
        try 
        {
            if (api_initStatus) return;

            // The flag is set before the host call, so a failing unity_init is not retried on a
            // later API_Init.
            api_initStatus=true;

            
            API_Message ("API_Init"); 
            if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {
            } 
            else if (Application.platform == RuntimePlatform.Android) 
            {
                using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
                {					
                    jo.Call ("unity_init");
						
                }
            } 

        } 
        catch 
        {
        }
    }

    public void API_LoadingStart()
    {
        try 
        {
            // Logs the event, then tells the Android host that loading has started.
            API_Message ("API_LoadingStart"); 
            if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {
            } 
            else if (Application.platform == RuntimePlatform.Android) 
            {
                using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
                {
                    jo.Call ("unity_loadingstart");

                }
            } 
        } 
        catch 
        {
        }
    }

    public void API_LoadingEnd()
    {
        try 
        {
            // Logs the event, then tells the Android host that loading has finished.
            API_Message ("API_LoadingEnd"); 
            if (Application.platform == RuntimePlatform.IPhonePlayer) 
            {
            } 
            else if (Application.platform == RuntimePlatform.Android) 
            {
                using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) 
                {
                jo.Call ("unity_loadingend");

                }
            } 
        } 
        catch 
        {
        }
    }
}
