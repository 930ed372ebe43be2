/*
 * A camera picker panel with fifteen buttons named c0 to c14. Pressing or releasing a button swaps
 * its sprite for a pressed look. A click marks the button, passes its number to the callback
 * stored by bing_obj and hides the panel. select shows the chosen button with the play_camera_true
 * sprite and all others with play_camera_null.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_WinCameraSelect : MonoBehaviour
{
    public static string my_name = "OkEditCameraSelect";
    public static string my_pfb = "OKPrefab/OkEditTool/OkEditCameraSelect";


    GameObject camera_select_box;
    OkCom_EditCallBack.CallBack_OneString my_callBack;

    void Start()
    {


        name = my_name;
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-20f, 140f);

        camera_select_box = transform.Find("camera_select_box").gameObject;


        for (int i = 0; i <= 14; i++)
        {
            string _key1 = "c" + i;

            Eve_TriggerListener.Get(camera_select_box.transform.Find(_key1)).onDown = eve_selectView;
            Eve_TriggerListener.Get(camera_select_box.transform.Find(_key1)).onUp = eve_selectView;
            Eve_TriggerListener.Get(camera_select_box.transform.Find(_key1)).onClick = eve_selectClick;
        }


    }

    /// <summary>
    /// Toggles on a trailing "1": "play_camera_null" becomes "play_camera_null1" on press and
    /// reverts on release. Both sprites are loaded from Resources/Images.
    /// </summary>
    void eve_selectView(GameObject go)
    {

        string _img = go.GetComponent<Image>().sprite.name;
        if (_img.Substring(_img.Length - 1, 1) == "1")
            _img = _img.Substring(0, _img.Length - 1);
        else
            _img = _img + "1";

        go.GetComponent<Image>().sprite= Resources.Load("Images/" + _img, typeof(Sprite)) as Sprite;
    }

    void eve_selectClick(GameObject go)
    {

        // Drops the leading "c", so "c7" gives "7".
        string _click = go.name.Substring(1);
        select(_click);
        my_callBack(_click);
        transform.gameObject.SetActive(false);
    }

    public void bing_obj(string _selectId, OkCom_EditCallBack.CallBack_OneString callBack)
    {
        // bing_obj can run before Start, which is why select looks up camera_select_box itself
        // when it is still null.
        select(_selectId);
        my_callBack = callBack;
        
    }

    void select(string num)
    {
        // Parses invariantly and prints with no decimals, so "3" and "3.0" both give "c3" and
        // "2.6" rounds to "c3". A number outside 0–14 leaves every button unselected.
        string _key = "c" + float.Parse(num, System.Globalization.CultureInfo.InvariantCulture).ToString("f0");

        if (camera_select_box == null)
            camera_select_box = transform.Find("camera_select_box").gameObject;

        for (int i = 0; i <= 14; i++)
        {
            if (_key == "c" + i)
                camera_select_box.transform.Find(_key).GetComponent<Image>().sprite = Resources.Load("Images/play_camera_true", typeof(Sprite)) as Sprite;
            else
                camera_select_box.transform.Find("c" + i).GetComponent<Image>().sprite = Resources.Load("Images/play_camera_null", typeof(Sprite)) as Sprite;
        }
    }

    void Update()
    {
       
    }
}
