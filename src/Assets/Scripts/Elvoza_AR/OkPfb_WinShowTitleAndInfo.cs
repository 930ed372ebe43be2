/*
 * A popup that shows a title and a body text. Clicking the backdrop or "bt_closs" hides it and
 * calls the parameterless callback stored by bing_obj.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_WinShowTitleAndInfo : MonoBehaviour
{
    public static string my_name = "Pfb_ShowText";
    public static string my_pfb = "OKPrefab/ViewTool/Pfb_ShowText";


    OkCom_EditCallBack.CallBack_fun my_callBack;

    void Start()
    {
        name = my_name;

        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);

        Eve_TriggerListener.Get(transform).onClick = __eve_close;
        Eve_TriggerListener.Get(transform.Find("box_info").Find("bt_closs")).onClick = __eve_close;

        Eve_TriggerListener.Get(transform.Find("box_info")).onClick = null;
    }

    void __eve_close(GameObject go)
    {
        transform.gameObject.SetActive(false);
        // bing_obj must have stored a callback before a close click arrives.
        my_callBack();
    }

    public void bing_obj(string _title,  string _info,OkCom_EditCallBack.CallBack_fun _callBack)
    {
        // If either text object is missing, the exception is swallowed and the callback is still
        // stored.
        try
        {
            transform.Find("box_info/txt_title").GetComponent<Text>().text = _title;
            transform.Find("box_info/Panel/txt_info").GetComponent<Text>().text = _info;
        }
        catch
        {

        }

        my_callBack = _callBack;
    }

    void Update()
    {

    }
}
