/*
 * A modal list of up to nine session buttons, named session_0 to session_8. bing_obj shows one
 * button per name, highlights the current index and stores the callback. Clicking a session hides
 * the panel and passes its index as a string. Clicking the backdrop or "bt_closs" hides it and
 * passes "".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OkPfb_WinSessionSelect : MonoBehaviour
{
    public static string my_name = "Pfb_SessionSelect";
    public static string my_pfb = "OKPrefab/ViewTool/Pfb_SessionSelect";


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
    }

    void __eve_close(GameObject go)
    {
        transform.gameObject.SetActive(false);
        my_callBack("");
    }

    public void bing_obj(List<string> _sessions, int _nowId, OkCom_EditCallBack.CallBack_OneObj _callBack)
    {
        // If a lookup fails, for example with more than nine names, the exception is swallowed and
        // the remaining buttons stay hidden. The callback is still stored because that assignment
        // sits outside the try.
        try
        {

            for (int i = 0; i < 9; i++)
            {
                string _key = "session_" + i;

                // Every slot is hidden first, so slots left over from a longer earlier list do not
                // stay visible.
                transform.Find("box_info/" + _key).gameObject.SetActive(false);
            }


            for (int i = 0; i < _sessions.Count; i++)
            {
                string _key = "session_" + i;

                transform.Find("box_info/" + _key).gameObject.SetActive(true);
                transform.Find("box_info/" + _key + "/Text").GetComponent<Text>().text = _sessions[i];

                // The current index gets the btn1_play_session sprite with white text. All others
                // get btn1_play_session1 with dark gray text.
                if (_nowId == i)
                {
                    transform.Find("box_info/" + _key).GetComponent<Image>().sprite = Resources.Load("Images/btn1_play_session", typeof(Sprite)) as Sprite;
                    transform.Find("box_info/" + _key + "/Text").GetComponent<Text>().color = new Color(1f, 1f, 1f);
                }
                else
                {
                    transform.Find("box_info/" + _key).GetComponent<Image>().sprite = Resources.Load("Images/btn1_play_session1", typeof(Sprite)) as Sprite;
                    transform.Find("box_info/" + _key + "/Text").GetComponent<Text>().color = new Color(0.1f, 0.1f, 0.1f);
                }



                Eve_TriggerListener.Get(transform.Find("box_info/" + _key)).onClick = __eve_ui_bt_SessionSelect_onlick;
            }
        }
        catch
        {

        }

        my_callBack = _callBack;
    }

    void __eve_ui_bt_SessionSelect_onlick(GameObject go)
    {
        transform.gameObject.SetActive(false);
        // "session_4" splits into "session" and "4", so the callback receives "4".
        string[] _vs = go.name.Split('_');
        my_callBack(_vs[1]);
    }

    void Update()
    {

    }
}
