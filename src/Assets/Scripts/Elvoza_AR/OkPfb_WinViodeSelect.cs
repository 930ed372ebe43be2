/*
 * A video picker with fifteen buttons named c_0 to c_14. bing_obj colors the current one orange
 * and the rest green, then stores the callback. Clicking a button hides the panel and passes its
 * number as a string. Clicking the backdrop or "bt_closs" hides it and passes "".
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_WinViodeSelect : MonoBehaviour
{
    public static string my_name = "Pfb_VideoSelect";
    public static string my_pfb = "OKPrefab/ViewTool/Pfb_VideoSelect";


    OkCom_EditCallBack.CallBack_OneObj my_callBack;
    int _selectId = 0;

    void Start()
    {
        name = my_name;

        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);

        Eve_TriggerListener.Get(transform).onClick = __eve_close;
        Eve_TriggerListener.Get(transform.Find("box_info").Find("bt_closs")).onClick = __eve_close;

        Eve_TriggerListener.Get(transform.Find("box_info")).onClick = null;

        for (int i = 0; i <= 14; i++)
        {
            string _key = "c_" + i;
            Eve_TriggerListener.Get(transform.Find("box_info/select_box/" + _key)).onClick = __eve_ui_bt_VideoSelect_onlick;
        }
    }

    void __eve_close(GameObject go)
    {
        transform.gameObject.SetActive(false);
        my_callBack("");
    }

    public void bing_obj(int _nowId,  OkCom_EditCallBack.CallBack_OneObj _callBack)
    {


        for (int i = 0; i <= 14; i++)
        {
            string _key = "c_" + i;

            // A _nowId outside 0–14 leaves every button green.
            if (i == _nowId)
                transform.Find("box_info/select_box/" + _key).GetComponent<Image>().color = new Color(1f, 0.541f, 0f);
            else
                transform.Find("box_info/select_box/" + _key).GetComponent<Image>().color = new Color(0.239f, 0.784f, 0.067f);
        }

        my_callBack = _callBack;
    }

    void __eve_ui_bt_VideoSelect_onlick(GameObject go)
    {
        transform.gameObject.SetActive(false);
        // "c_12" splits into "c" and "12", so the callback receives "12".
        string[] _vs = go.name.Split('_');
        my_callBack(_vs[1]);
    }

    void Update()
    {

    }
}
