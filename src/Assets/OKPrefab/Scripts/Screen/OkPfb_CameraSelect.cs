/*
 * Runs a row of fifteen camera buttons named c0 to c14. Pressing and releasing a button flips its
 * sprite between two image variants. A click passes the button's number to OkScend_PlayTool on the
 * grandparent. select gives one button the selected sprite and resets the rest.
 */
using UnityEngine;
using UnityEngine.UI;
public class OkPfb_CameraSelect : MonoBehaviour {
    //所有镜头绑定物体
    GameObject camera_select_box;

    void Start ()
    {
        camera_select_box = transform.Find("camera_select_box").gameObject;
        //1-15监听
        for (int i = 0; i <= 14; i++)
        {
            string str = "c" + i.ToString();
            Eve_TriggerListener.Get(camera_select_box.transform.Find(str)).onDown = eve_selectView;
            Eve_TriggerListener.Get(camera_select_box.transform.Find(str)).onUp = eve_selectView;
            Eve_TriggerListener.Get(camera_select_box.transform.Find(str)).onClick = eve_selectClick;
        }
    }
    /// <summary>
    /// 切换镜头按钮的按下图片
    /// </summary>
    void eve_selectView(GameObject go)
    {
        string imgStr = go.GetComponent<Image>().sprite.name;
        // A sprite name ending in "1" loses that digit and any other name gains one, so the press
        // and the release flip the image there and back, e.g. "cam" to "cam1" and back again.
        if (imgStr.Substring(imgStr.Length-1, 1) == "1")
            imgStr = imgStr.Substring(0, imgStr.Length - 1);
        else
            imgStr += "1";
        go.GetComponent<Image>().sprite = Resources.Load("Images/" + imgStr, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// 点击当前镜头
    /// </summary>
    /// <param name="go"></param>
    void eve_selectClick(GameObject go)
    {
        // Drops the leading "c", so button c12 passes "12".
        string num = go.name.Substring(1);

        transform.parent.parent.GetComponent<OkScend_PlayTool>().select_comeraAddress(num);
    }
    /// <summary>
    /// 设置镜头选择
    /// </summary>
    public void select(string num)
    {
        float f_num = float.Parse(num, System.Globalization.CultureInfo.InvariantCulture);
        // Rounds to a whole number first, so "3.0" and "2.6" both mark c3; a value outside 0 to 14
        // leaves every button unselected.
        string _str = "c"+ f_num.ToString("f0");
        // Looked up here as well because select may be called before Start.
        if (camera_select_box == null)
            camera_select_box = transform.Find("camera_select_box").gameObject;
        for (int i = 0; i <= 14; i++)
        {
            if (_str == "c" + i.ToString())
                camera_select_box.transform.Find(_str).GetComponent<Image>().sprite = Resources.Load("Images/play_camera_true", typeof(Sprite)) as Sprite;
            else
                camera_select_box.transform.Find("c" + i.ToString()).GetComponent<Image>().sprite = Resources.Load("Images/play_camera_null", typeof(Sprite)) as Sprite;
        }
    }

	
	void Update () 
    {
	
	}
}
