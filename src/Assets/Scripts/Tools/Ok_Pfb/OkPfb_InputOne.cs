/*
 * Runs a one-field edit dialog. bing_obj copies a Text's content into the dialog's InputField and
 * stores that Text with a callback. The OK button writes the edited value back to the Text and
 * substitutes my_defaultsValue for blank input. It then passes the result to the callback and
 * hides the dialog. Start wires the buttons, so they only respond after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_InputOne : MonoBehaviour {

    public static string my_name    = "OkPfb_InputOne";
    public static string my_pfb     = "OKPrefab/OkEditTool/OkEditOneTxt";
    private OkCom_EditCallBack.CallBack_OneString my_callBack;
    private  GameObject my_bindObj;
    private string my_defaultsValue = "";
    // Use this for initialization
    void Start()
    {
        this.name = my_name;
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        
        Eve_TriggerListener.Get(transform.Find("box/okclose")).onClick = __eve_close;
        Eve_TriggerListener.Get(transform.Find("box/okbtn")).onClick = __eve_save;
    }
    void __eve_save(GameObject go)
    {
        // Any exception, such as bing_obj never having been called, skips the rest of the
        // write-back, but the dialog still closes.
        try
        {
            my_bindObj.GetComponent<Text>().text = transform.Find("box/text").GetComponent<InputField>().text;
            // Input made only of whitespace counts as blank.
            if (my_bindObj.GetComponent<Text>().text.Trim() == "")
                my_bindObj.GetComponent<Text>().text = my_defaultsValue;
            my_callBack(my_bindObj.GetComponent<Text>().text);
        }
        catch { }
        __eve_close(null);
    }
    void __eve_close(GameObject go)
    {
        transform.gameObject.SetActive(false);
    }


    /// <summary>
    /// 绑定输入框
    /// </summary>
    public void bing_obj(GameObject game, OkCom_EditCallBack.CallBack_OneString callBack)
    {
        try
        {
            transform.Find("box/text").GetComponent<InputField>().text = game.GetComponent<Text>().text;
        }
        catch { }
        //保存文本到回调事件中
        my_bindObj = game;
        my_callBack = callBack;
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
