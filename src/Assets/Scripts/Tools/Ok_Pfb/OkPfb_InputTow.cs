/*
 * Runs a two-field edit dialog. bing_obj loads a title Text and an info Text into two InputFields
 * and keeps both Texts with a callback. OK copies both fields back into those Texts, passes the
 * two strings to the callback and hides the panel. Unlike the one-field dialog, blank input is
 * written back as is.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_InputTow : MonoBehaviour {

    public static string my_name = "OkPfb_InputTow";
    public static string my_pfb = "OKPrefab/OkEditTool/OkEditTowTxt";
    private GameObject my_bindTitleGame;
    private GameObject my_bindInfoGame;
    private OkCom_EditCallBack.CallBack_TwoString my_callBack;
	// Use this for initialization
	void Start () 
    {
        this.name = my_name;
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        //===当前界面监听事件===
        Eve_TriggerListener.Get(transform.Find("box/okclose")).onClick = __eve_close;
        // A click on the panel itself closes the dialog, while the inner box's listener is given
        // no action.
        Eve_TriggerListener.Get(transform).onClick = __eve_close;
        Eve_TriggerListener.Get(transform.Find("box")).onClick = null;
        //===监听确定按钮===
        Eve_TriggerListener.Get(transform.Find("box/okbtn")).onClick = __eve_save;
	}
    void __eve_save(GameObject go)
    {
        // An exception, such as a missing Text or an unset callback, is swallowed. The title may
        // already be written when the info write fails, and the dialog closes either way.
        try
        {
            my_bindTitleGame.GetComponent<Text>().text = transform.Find("box/text_title").GetComponent<InputField>().text;
            my_bindInfoGame.GetComponent<Text>().text = transform.Find("box/text_info").GetComponent<InputField>().text;
            my_callBack(my_bindTitleGame.GetComponent<Text>().text, my_bindInfoGame.GetComponent<Text>().text); 
        }
        catch { }
        __eve_close(null);
    }
    void __eve_close(GameObject go)
    {
        transform.gameObject.SetActive(false);
    }
    

    /// <summary>
    /// 设置绑定游戏物体
    /// </summary>
    /// <param name="gameTitle"></param>
    /// <param name="gameInfo"></param>
    public void bing_obj(GameObject gameTitle,GameObject gameInfo,OkCom_EditCallBack.CallBack_TwoString callBack)
    {
        // If the title Text is missing, the info field is not loaded and keeps its old contents,
        // but the binding below still happens.
        try
        {
            transform.Find("box/text_title").GetComponent<InputField>().text = gameTitle.GetComponent<Text>().text;
            transform.Find("box/text_info").GetComponent<InputField>().text = gameInfo.GetComponent<Text>().text;
        }
        catch { }
        //保存文本到回调事件中
        my_bindTitleGame = gameTitle;
        my_bindInfoGame = gameInfo;
        my_callBack = callBack;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
