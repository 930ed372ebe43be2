/*
 * Opens editor popup windows under a given parent. Each show method gets its window through
 * __load_pfb, turns it on, then passes it the data and callback through bing_obj. __load_pfb
 * reuses a child of the parent that already has the window's name, so repeated calls on one parent
 * rebind the same instance instead of adding copies.
 */
using UnityEngine;
using UnityEngine.UI;
using System .Collections ;
using System.Collections.Generic;
/// <summary>
/// 元件管理
/// </summary>
public class OkUtils_Pfb : MonoBehaviour
{
    #region 影片選擇

    public static void show_VideoSelect(int _nowId, Transform _mainTf, OkCom_EditCallBack.CallBack_OneObj callBack)
    {
        GameObject win = __load_pfb(OkPfb_WinViodeSelect.my_name, OkPfb_WinViodeSelect.my_pfb, _mainTf);
        // A reused window may have been deactivated, so it is switched back on before its data is
        // rebound.
        win.SetActive(true);
        win.GetComponent<OkPfb_WinViodeSelect>().bing_obj(_nowId, callBack);
    }
    #endregion
    #region 場次選擇
    public static void show_SessionSelect(List<string> _session, int _nowId, Transform _mainTf, OkCom_EditCallBack.CallBack_OneObj callBack)
    {
        GameObject win = __load_pfb(OkPfb_WinSessionSelect.my_name, OkPfb_WinSessionSelect.my_pfb, _mainTf);
        win.SetActive(true);
        win.GetComponent<OkPfb_WinSessionSelect>().bing_obj(_session, _nowId, callBack);
    }
    #endregion

    #region 文字
    public static void show_TextInfo(string _title, string _info, Transform _mainTf, OkCom_EditCallBack.CallBack_fun callBack)
    {
        GameObject win = __load_pfb(OkPfb_WinShowTitleAndInfo.my_name, OkPfb_WinShowTitleAndInfo.my_pfb, _mainTf);
        win.SetActive(true);
        win.GetComponent<OkPfb_WinShowTitleAndInfo>().bing_obj(_title,_info, callBack);
    }
    #endregion

    /// <summary>
    /// 載入物件靜態物件WIN元件通用方法
    /// </summary>
    /// <param name="__my_name"></param>
    /// <param name="__my_pfb"></param>
    /// <param name="_mainTf"></param>
    /// <returns></returns>
    public static GameObject __load_pfb(string __my_name, string __my_pfb, Transform _mainTf)
    {
        // Find matches a child name or path under _mainTf only, not the whole scene.
        Transform tf = _mainTf.Find(__my_name);
        if (tf == null)
        {
            GameObject win = Instantiate(Resources.Load(__my_pfb) as GameObject);
            win.transform.SetParent(_mainTf);
            // Instantiate adds a "(Clone)" suffix to the name, and renaming it here lets the Find
            // above hit this window on the next call.
            win.name = __my_name;
            return win; 
        }
        else
        {
            return tf.gameObject ;
        }

    }


}
