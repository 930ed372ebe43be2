/*
 * Static helpers that open editing windows under a given UI transform. Each opener loads its
 * window's prefab through OkUtils_Pfb.__load_pfb with that window's my_name and my_pfb, then
 * activates it. The two-text and camera windows then receive their inputs and the callback for the
 * result through bing_obj. loading_close only hides a loading window found by name under ui, and
 * does nothing when none exists.
 */
using UnityEngine;

/// <summary>
/// 编辑用窗口
/// </summary>
public class OkUtils_Edit
{
    #region 载入中
    public static void loading_open(Transform ui)
    {
        GameObject win = OkUtils_Pfb.__load_pfb(OkPfb_WinLoading.my_name, OkPfb_WinLoading.my_pfb, ui);
        win.SetActive(true);
    }
    public static void loading_close(Transform ui)
    {
        Transform tf = ui.Find(OkPfb_WinLoading.my_name);
        if (tf != null) tf.gameObject.SetActive(false);
    }
    #endregion

    #region 标题+内容
    public static void txtTow_Open(GameObject title, GameObject info, Transform ui, OkCom_EditCallBack.CallBack_TwoString callBack)
    {
        GameObject win = OkUtils_Pfb.__load_pfb(OkPfb_InputTow.my_name, OkPfb_InputTow.my_pfb, ui);
        win.SetActive(true);
        win.GetComponent<OkPfb_InputTow>().bing_obj(title, info, callBack);
    }
    #endregion

    #region 镜头选择
    public static void camera_select(Transform ui, string current, OkCom_EditCallBack.CallBack_OneString callBack)
    {
        GameObject win = OkUtils_Pfb.__load_pfb(OkPfb_WinCameraSelect.my_name, OkPfb_WinCameraSelect.my_pfb, ui);
        win.SetActive(true);
        win.GetComponent<OkPfb_WinCameraSelect>().bing_obj(current, callBack);
    }
    #endregion
}
