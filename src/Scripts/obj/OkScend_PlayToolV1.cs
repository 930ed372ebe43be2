/*
 * Plays back one screen of a plan stored as XML. On the first Update it opens a loading overlay
 * and, if a file name is set, reads the XML or reuses the cached static string. It parses the XML
 * into a plan and builds the chosen screen's equipment, players, texts and lines one per frame,
 * then creates the pitch and aims the camera. Start wires the UI buttons, and most of them swap to
 * a pressed sprite while held. Once myLoading_Status is true, Update draws freehand strokes,
 * LateUpdate tracks mouse presses and drives the held camera buttons, and FixedUpdate handles
 * hold-to-clear and screenshots.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using static Ok_Obj;
using Vectrosity;

/// <summary>
/// Start and the handlers find children by path ("uiMain", "MainCamera", "Ccamera_To", "OkButton",
/// "uiOrth/..."), so the object must have that hierarchy.
/// </summary>
public class OkScend_PlayToolV1 : MonoBehaviour
{
    public GameObject myUI_mian;
    /// <summary>
    /// Set to the pitch object that fun_ScendLoading creates.
    /// </summary>
    GameObject myGo_OKPitchFloor;

    GameObject myCa_main;
    /// <summary>
    /// Positioned by OkUtils_Camera.get_CameraTarget; only its position is read, as the main
    /// camera's rotation target.
    /// </summary>
    GameObject myCa_to;
    /// <summary>
    /// Null until fun_ScendLoading assigns it from the main camera.
    /// </summary>
    obj_CamereX1 myCa_Action;
    /// <summary>
    /// Chosen on press of a camera button, applied every LateUpdate while the left button is held,
    /// and reset to "_" by remove_press.
    /// </summary>
    obj_Enum.CamereAction myCa_camereAction = obj_Enum.CamereAction._;
    

    OkScend_API myApi;
    OkCom_EditCallBack myCallBack;
    OkCom_EditTool myTool;
    
    Text myTxt_Title;
    Text myTxt_TitleItem;

    VectorLine lineTool;

    /// <summary>
    /// Exposes this object's transform statically to other scripts; set at the top of Start.
    /// </summary>
    public static Transform ___tr;

    #region 
    /// <summary>
    /// Index into the plan's screens list that __init loads; it is also shown as the current entry
    /// in the screen picker.
    /// </summary>
    public static int mySession_ScreenId = 0;




    /// <summary>
    /// XML cache: when it is not empty, __loadHtml skips the file read; a failed read leaves it
    /// empty.
    /// </summary>
    public static string mySession_Xml = "";
    /// <summary>
    /// Base file name without ".xml"; No1Start skips loading when it is empty.
    /// </summary>
    public static string mySession_FileName = "";
    #endregion


    
    /// <summary>
    /// Cleared together with my_SelectMove in remove_press whenever a mouse button is released.
    /// </summary>
    bool my_SelectArrow;
    bool my_SelectMove;
    /// <summary>
    /// When set, its OkPfb_Arrow is recoloured to 0.3 on release.
    /// </summary>
    GameObject selectObj;
    GameObject selectBottom;

    /// <summary>
    /// 鼠标长按状态
    /// </summary>
    obj_MouseStatus.MouseStatus myVar_mouseStatus = new obj_MouseStatus.MouseStatus();
    /// <summary>
    /// 全脚本公用方案对象
    /// </summary>
    Ok_Obj.Plan mySession_PlanObj = new Ok_Obj.Plan();
    /// <summary>
    /// 全脚本公用模块对象
    /// </summary>
    Ok_Obj.OBase.screen mySession_ScreenObj = new Ok_Obj.OBase.screen();
    /// <summary>
    /// UI显示状态
    /// </summary>
    bool myUI_ViewStatus = true;
    /// <summary>
    /// 是否加载完毕
    /// </summary>
    public static bool myLoading_Status = false;
    /// <summary>
    /// 划线的路径map
    /// </summary>
    ArrayList linePath = new ArrayList();
    /// <summary>
    /// 是否可划线
    /// </summary>
    bool lineBtnStatus = false;
    /// <summary>
    /// 是否启用模拟调试器
    /// </summary>
    bool my_debug = false;
    /// <summary>
    /// Set by __eve_img on each press or release of an image button, and cleared by remove_press;
    /// while it is true, FixedUpdate deletes the last stroke every step once the hold time exceeds
    /// 1.
    /// </summary>
    bool __status_bt_text_clear = false;

    /// <summary>
    /// Reset to (-1,-1,-1) by remove_press.
    /// </summary>
    Vector3 my_moveUpAddress = new Vector3(-1, -1, -1);


    /// <summary>
    /// Components are added before they are looked up, and the object is renamed before
    /// API_SetPlayType, which receives that name.
    /// </summary>
    void Start()
    {
        ___tr = transform;
        myUI_mian = transform.Find("uiMain").gameObject;
        // Keeps the global scale at 0.5 or more, e.g. 0.3 becomes 0.5, before OkCom_UIAuto is
        // added.
        if (OkUtils_Var.Scale_Num < 0.5f) OkUtils_Var.Scale_Num = 0.5f;
        myUI_mian.AddComponent<OkCom_UIAuto>();

        transform.gameObject.AddComponent<OkCom_EditCallBack>();
        myCallBack = transform.gameObject.GetComponent<OkCom_EditCallBack>();
        myTool = transform.gameObject.AddComponent<OkCom_EditTool>();
        transform.gameObject.AddComponent<OkScend_API>();
        myApi = transform.gameObject.GetComponent<OkScend_API>();

        name = "OkScend_PlayTool";
        myApi.API_SetPlayType(name);

        myCa_main = transform.Find("MainCamera").gameObject;
        myCa_to = transform.Find("Ccamera_To").gameObject;
        selectBottom = transform.Find("OkButton").gameObject;

        myTxt_Title = myUI_mian.transform.Find("ui_box_title/ui_txt_title").GetComponent<Text>();
        myTxt_TitleItem = myUI_mian.transform.Find("ui_box_title/ui_txt_titleitem").GetComponent<Text>();

        // Image buttons toggle their sprite on down and up; text labels turn gray on press and
        // back to white.
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_title/ui_bt_break"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_break_onlick));
        myEve_TxtOnClick(myTxt_Title.gameObject, new Eve_TriggerListener.VoidDelegate(__eve_title_onlick));
        myEve_TxtOnClick(myTxt_TitleItem.gameObject, new Eve_TriggerListener.VoidDelegate(__eve_titleitems_onlick));
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_title/ui_bt_itemlist"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_SessionSelect_onlick));

        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_btn/ui_bt_selectFloor"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_selectFloor_onlick));
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_btn/ui_bt_scaleLook"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_scaleLook_onlick));
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_btn/ui_bt_selectCamera"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_selectCamera_onlick));
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_btn/ui_bt_showBox"), new Eve_TriggerListener.VoidDelegate(__eve_ui_status_onlick));
        // The uiOrth copy of the show button is visible while the main UI is hidden, so the UI can
        // always be brought back.
        myEve_ImgOnClick(transform.Find("uiOrth/ui_bt_showBox"), new Eve_TriggerListener.VoidDelegate(__eve_ui_status_onlick));

        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_btn/ui_bt_pen"), new Eve_TriggerListener.VoidDelegate(__eve_ui_pen_onlick));
        // The main pen button and the pen box's exit button share one toggle.
        myEve_ImgOnClick(transform.Find("uiOrth/ui_box_pen/ui_bt_pen_exit"), new Eve_TriggerListener.VoidDelegate(__eve_ui_pen_onlick));
        myEve_ImgOnClick(transform.Find("uiOrth/ui_box_pen/ui_bt_pen_back"), new Eve_TriggerListener.VoidDelegate(__eve_ui_text_clear));

        // Camera buttons start their action on press rather than on click; see myEve_CoAction.
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_rotationXR"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_rotationXL"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_rotationYU"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_rotationYD"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_scaleMax"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));
        myEve_CoAction(myUI_mian.transform.Find("ui_box_btn/ui_bt_scaleMin"), new Eve_TriggerListener.VoidDelegate(__eve_ui_bt_caAction));

        // A title that is only whitespace becomes empty.
        if (myTxt_Title.text.Trim() == "") myTxt_Title.text = "";
        if (myTxt_TitleItem.text.Trim() == "") myTxt_TitleItem.text = "";

        myCa_to.SetActive(false);
    }

    #region  功能函数 Function
    /// <summary>
    /// The main UI and the uiOrth show button are always set to opposite states.
    /// </summary>
    void fun_UI_Show()
    {
        myUI_mian.SetActive(true);
        myUI_ViewStatus = true;

        transform.Find("uiOrth/ui_bt_showBox").gameObject.SetActive(false);
    }
    void fun_UI_Hide()
    {
        myUI_mian.SetActive(false);
        transform.Find("uiOrth/ui_bt_showBox").gameObject.SetActive(true);
        myUI_ViewStatus = false;
    }
    #endregion
    #region 触发事件
    void __eve_text_Down(GameObject go)
    {
        go.GetComponent<Text>().color = Color.gray;
    }
    void __eve_text_Up(GameObject go)
    {
        go.GetComponent<Text>().color = Color.white;
    }
    /// <summary>
    /// Pressed sprites are named like their normal sprite plus a trailing "1", so calling this on
    /// both down and up swaps between them, e.g. "btn_pen" becomes "btn_pen1" and back. If no
    /// sprite with the new name exists in Resources/Images, the sprite is left unchanged.
    /// </summary>
    void __eve_img(GameObject go)
    {
        __status_bt_text_clear = go.name == "ui_bt_pen_back"; //只有长按回退键才连续清除画线
        string mm = go.GetComponent<Image>().sprite.name;
        if (mm.Substring(mm.Length - 1, 1) == "1") mm = mm.Substring(0, mm.Length - 1);
        else mm += "1";

        Sprite sp = Resources.Load("Images/" + mm, typeof(Sprite)) as Sprite;
        if (sp != null) go.GetComponent<Image>().sprite = sp;
    }
    /// <summary>
    /// Each assignment replaces any earlier handler for that event on the listener.
    /// </summary>
    void myEve_TxtOnClick(GameObject game, Eve_TriggerListener.VoidDelegate eve)
    {
        Eve_TriggerListener.Get(game).onClick = eve;
        Eve_TriggerListener.Get(game).onDown = new Eve_TriggerListener.VoidDelegate(__eve_text_Down);
        Eve_TriggerListener.Get(game).onUp = new Eve_TriggerListener.VoidDelegate(__eve_text_Up);
    }
    void myEve_TxtOnClick(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {

        myEve_TxtOnClick(game.gameObject, eve);
    }
    void myEve_ImgOnClick(GameObject game, Eve_TriggerListener.VoidDelegate eve)
    {
        Eve_TriggerListener.Get(game).onClick = eve;
        Eve_TriggerListener.Get(game).onDown = new Eve_TriggerListener.VoidDelegate(__eve_img);
        Eve_TriggerListener.Get(game).onUp = new Eve_TriggerListener.VoidDelegate(__eve_img);
    }
    void myEve_ImgOnClick(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {
        myEve_ImgOnClick(game.gameObject, eve);
    }
    /// <summary>
    /// Popups set this true when they open and take the false setter as their close callback.
    /// </summary>
    void __callback_set_acton_status_ture()
    {
        myCa_Action.my_lookStatus = true;
    }
    void __callback_set_acton_status_false()
    {
        myCa_Action.my_lookStatus = false;
    }

    /// <summary>
    /// Uses the legacy active property. Opening pen mode hides the main UI and sets my_lookStatus
    /// true; closing reverses both.
    /// </summary>
    void __eve_ui_pen_onlick(GameObject go)
    {
        if (transform.Find("uiOrth/ui_box_pen").gameObject.active)
        {

            myCa_Action.my_lookStatus = false;
            myUI_mian.SetActive(true);
            transform.Find("uiOrth/ui_box_pen").gameObject.SetActive(false);
        }
        else
        {

            myCa_Action.my_lookStatus = true;
            myUI_mian.SetActive(false);
            transform.Find("uiOrth/ui_box_pen").gameObject.SetActive(true);
        }
    }
    void __eve_ui_text_clear(GameObject go)
    {
        fun_text_clear();
    }
    /// <summary>
    /// Removes only the last child of the pen box, and only when its name does not start with "ui",
    /// so the box's own controls are kept. For example, with children ui_bt_pen_exit,
    /// ui_bt_pen_back and a stroke, the stroke is destroyed; when a ui control is last, nothing
    /// happens.
    /// </summary>
    void fun_text_clear()
    {
        if (transform.Find("uiOrth/ui_box_pen").GetChild(transform.Find("uiOrth/ui_box_pen").GetChildCount() - 1).gameObject.name.Substring(0, 2) != "ui") Destroy(transform.Find("uiOrth/ui_box_pen").GetChild(transform.Find("uiOrth/ui_box_pen").GetChildCount() - 1).gameObject);
    }



    void __eve_ui_status_onlick(GameObject go)
    {
        if (myUI_ViewStatus) fun_UI_Hide();
        else fun_UI_Show();
    }
    void __eve_ui_bt_break_onlick(GameObject go)
    {
        myApi.API_Break();
    }

    void __eve_title_onlick(GameObject go)
    {
        __callback_set_acton_status_ture();
        OkUtils_Pfb.show_TextInfo("教案总述",
            mySession_PlanObj.session._sessionOverallDescription, myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_fun(__callback_set_acton_status_false));
    }
    void __eve_titleitems_onlick(GameObject go)
    {
        __callback_set_acton_status_ture();
        OkUtils_Pfb.show_TextInfo("环节介绍",
            mySession_ScreenObj._screenComments, myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_fun(__callback_set_acton_status_false));
    }
    /// <summary>
    /// Titles are listed in plan order, so a list position matches mySession_ScreenId.
    /// </summary>
    void __eve_ui_bt_SessionSelect_onlick(GameObject go)
    {
        if (!myLoading_Status) return;
        __callback_set_acton_status_ture();
        List<string> selectText = new List<string>();
        for (int i = 0; i < mySession_PlanObj.screens.Count; i++)
        {
            selectText.Add(mySession_PlanObj.screens[i]._screenTitle);
        }
        OkUtils_Pfb.show_SessionSelect(selectText, mySession_ScreenId, myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_OneObj(__callback_SessionSelect));
    }
    /// <summary>
    /// The picked id is passed on as a string to API_LoodScend; an empty result loads nothing.
    /// </summary>
    void __callback_SessionSelect(object _sessionId)// 模块选择
    {
        __callback_set_acton_status_false();
        if (_sessionId.ToString() != "")
            myApi.API_LoodScend(_sessionId.ToString());
    }

    /// <summary>
    /// Only hides the UI and raises _paizhao; FixedUpdate takes the screenshot on its next step and
    /// then restores the UI.
    /// </summary>
    void __eve_ui_bt_selectFloor_onlick(GameObject go)
    {
        myUI_mian.SetActive(false);
        _paizhao = true;
    }

    /// <summary>
    /// Toggles my_lookStatus and shows the "lock1" icon when it becomes true and "lock" when it
    /// becomes false.
    /// </summary>
    void __eve_ui_bt_scaleLook_onlick(GameObject go)
    {
        if (!myLoading_Status) return;
        if (myCa_Action.my_lookStatus)
        {
            myCa_Action.my_lookStatus = false;
            go.GetComponent<Image>().sprite = Resources.Load("Images/btn1_play_lock", typeof(Sprite)) as Sprite;
        }
        else
        {
            myCa_Action.my_lookStatus = true;
            go.GetComponent<Image>().sprite = Resources.Load("Images/btn1_play_lock1", typeof(Sprite)) as Sprite;
        }
    }
    void __eve_ui_bt_selectCamera_onlick(GameObject go)
    {
        if (!myLoading_Status) return;
        __callback_set_acton_status_ture();
        Debug.Log(mySession_ScreenObj._cameraTarget);
        // _cameraTarget is stored as text and parsed with the invariant culture, then truncated to
        // int, e.g. "2.0" gives 2; text that is not a number throws.
        OkUtils_Pfb.show_VideoSelect((int)float.Parse(mySession_ScreenObj._cameraTarget, System.Globalization.CultureInfo.InvariantCulture), myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_OneObj(__callback_selectCamera)
            );

    }

    /// <summary>
    /// Stores the chosen target, moves myCa_to to it, and aims the main camera at the new position.
    /// </summary>
    void __callback_selectCamera(object _selectId)
    {
        __callback_set_acton_status_false();
        if (_selectId.ToString() != "")
        {
            mySession_ScreenObj._cameraTarget = _selectId.ToString();
            OkUtils_Camera.get_CameraTarget(mySession_ScreenObj, myCa_main, myCa_to);
            myCa_Action.TargetRotationTo = myCa_to.transform.position;
        }
    }

    /// <summary>
    /// There is no onClick: the action starts on press, onUp only restores the sprite, and
    /// remove_press stops the action on mouse release.
    /// </summary>
    void myEve_CoAction(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {
        Eve_TriggerListener.Get(game).onDown = eve;
        Eve_TriggerListener.Get(game).onUp = new Eve_TriggerListener.VoidDelegate(__eve_img);
    }

    /// <summary>
    /// ReadyStatus stays false while a camera button is held and is set back to true by
    /// remove_press. The action is picked by a substring of the button name, and unknown names give
    /// "_".
    /// </summary>
    void __eve_ui_bt_caAction(GameObject go)
    {
        if (!myLoading_Status) return;
        myCa_main.GetComponent<obj_CamereX1>().ReadyStatus = false;
        string me = go.name;
        if (me.Contains("rotationXR")) myCa_camereAction = obj_Enum.CamereAction.rotationRight;
        else if(me.Contains("rotationXL")) myCa_camereAction = obj_Enum.CamereAction.rotationLift;
        else if (me.Contains("ui_bt_rotationYU")) myCa_camereAction = obj_Enum.CamereAction.rotationUp;
        else if (me.Contains("ui_bt_rotationYD")) myCa_camereAction = obj_Enum.CamereAction.rotationDow;
        else if (me.Contains("scaleMax")) myCa_camereAction = obj_Enum.CamereAction.scaleMax;
        else if (me.Contains("scaleMin")) myCa_camereAction = obj_Enum.CamereAction.scaleMin;
        else myCa_camereAction = obj_Enum.CamereAction._;
        __eve_img(go);

    }
    #endregion



    /// <summary>
    /// Makes No1Start run once, on the first Update, after Start has wired the UI.
    /// </summary>
    bool _No1Start = false;

    #region default



    void __loadingXml()
    {
        myApi.API_LoadingStart();
        string xml_dir = sollavo_Tool.Get_DirPath("XmlData/");


        string url = "file:///" + xml_dir + mySession_FileName + ".xml";

        if (my_debug) url = "file:///E:\\Debug\\Tools\\xml_content.xml";

        StartCoroutine(__loadHtml(url));
    }
    /// <summary>
    /// Polls the WWW request once per frame until it is done or reports an error. On success the
    /// bytes are decoded as UTF-8 into the static cache. A cached string is used even when the URL
    /// differs.
    /// </summary>
    IEnumerator __loadHtml(string url)
    {
        myApi.API_Message(url);
        if (mySession_Xml == "")
        {
            bool xml_end = false;
            WWW htmlWww = new WWW(url);
            while (!xml_end)
            {
                if (htmlWww.isDone) xml_end = true; // if the downloading  is over
                if (!string.IsNullOrEmpty(htmlWww.error)) xml_end = true;
                yield return new WaitForEndOfFrame();
            }

            if (string.IsNullOrEmpty(htmlWww.error))
                mySession_Xml = System.Text.Encoding.UTF8.GetString(htmlWww.bytes);
            else mySession_Xml = "";
            htmlWww.Dispose();
        }
        if (mySession_Xml.Trim() != "")
        {
            StartCoroutine(__init());
        }
        else
        {
            myApi.API_Error("29:XML文件加载失败！");
        }
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Parses the XML, then picks the screen by index; an index outside the list throws. The plan
    /// and screen are also published on OkScend_PlayTool's static fields, and play time restarts at
    /// 0.
    /// </summary>
    IEnumerator __init()
    {

        mySession_PlanObj.Get(mySession_Xml);
        mySession_ScreenObj = mySession_PlanObj.screens[mySession_ScreenId];
        OkScend_PlayTool.okPlan = mySession_PlanObj;
        OkScend_PlayTool.okScreen = mySession_ScreenObj;
        OkScend_PlayTool.okPlayTime = 0;
        // The per-screen collections are keyed by _screenId; each item waits one frame before it
        // is created, so building spreads across frames.
        foreach (Ok_Obj.OBase.equipment v in mySession_PlanObj.screenEquipment[mySession_ScreenObj._screenId])
        {
            yield return new WaitForEndOfFrame();
            OkUtils_Plan.equipment_create(v, transform, myUI_mian.transform);
        }

        foreach (Ok_Obj.OBase.player v in mySession_PlanObj.screenPlayers[mySession_ScreenObj._screenId])
        {
            yield return new WaitForEndOfFrame();
            OkUtils_Plan.player_create(v, myApi, transform, "");
        }

        foreach (Ok_Obj.OBase.text v in mySession_PlanObj.screenTexts[mySession_ScreenObj._screenId])
        {
            yield return new WaitForEndOfFrame();
            OkUtils_Plan.text_create(v, transform.Find("uiOrth/ui_box_text"));
        }

        foreach (Ok_Obj.OBase.line v in mySession_PlanObj.screenLines[mySession_ScreenObj._screenId])
        {
            yield return new WaitForEndOfFrame();
            OkUtils_Plan.line_create(v, myTool.my_AddObject.transform);
        }

        // The overlay is closed one frame before the scene is finalised.
        __loodingEnd();
        yield return new WaitForEndOfFrame();
        fun_ScendLoading();
    }
    /// <summary>
    /// myLoading_Status is set last, so the input handlers only start once the camera and its
    /// target exist.
    /// </summary>
    void fun_ScendLoading()
    {
        myGo_OKPitchFloor = OkUtils_Plan.pitch_create(mySession_ScreenObj, transform);

        myTxt_Title.text = mySession_PlanObj.session._sessionTitle;
        myTxt_TitleItem.text = mySession_ScreenObj._screenTitle;

        myCa_Action = myCa_main.GetComponent<obj_CamereX1>();
        OkUtils_Camera.get_CameraTarget(mySession_ScreenObj, myCa_main, myCa_to);
        myCa_Action.TargetRotationTo = myCa_to.transform.position;
        myCa_Action.ReadyStatus = true;

        myLoading_Status = OkScend_PlayTool.loodStatus = true;
    }
    void __loodingEnd()
    {
        OkUtils_Edit.loading_close(myUI_mian.transform);
        myApi.API_LoadingEnd();
    }
    /// <summary>
    /// 取消按住操作
    /// </summary>
    void remove_press()
    {
        // Any exception in the reset is swallowed by the empty catch.
        try
        {
            if (!myLoading_Status) return;
            myCa_camereAction = obj_Enum.CamereAction._;
            myCa_Action.ReadyStatus = true;
            myVar_mouseStatus.init();
            __status_bt_text_clear = false;
            my_SelectArrow = false;
            my_SelectMove = false;

            my_moveUpAddress = new Vector3(-1, -1, -1);
            if (selectObj != null)
                selectObj.GetComponent<OkPfb_Arrow>().setColor(0.3f);

            // The OkButton object shows colour 0 with no bound object and 0.3 with one.
            if (selectBottom.GetComponent<OkPfb_Button>().bind_Obj == null)
                selectBottom.GetComponent<OkPfb_Button>().setColor(0);
            else selectBottom.GetComponent<OkPfb_Button>().setColor(0.3f);
        }
        catch
        {
        }

    }

    void Update()
    {
        if (!_No1Start) No1Start();
        //关闭窗口的快捷键
        if (Input.GetKey(KeyCode.Escape))
        {
            myApi.API_Break();
            return;
        }

        if (!myLoading_Status) return;
        // Play time accumulates only after loading.
        OkScend_PlayTool.okPlayTime += Time.deltaTime;
        #region 移动线操作
        // Drawing works only while the pen box is open. Mouse down clears lineTool so the next
        // stroke becomes a new VectorLine; mouse up empties the path, and earlier strokes stay as
        // children of the pen box.
        if (transform.Find("uiOrth/ui_box_pen").gameObject.active)
        {
            if (Input.GetMouseButtonDown(0))
            {
                lineTool = null;
                lineBtnStatus = true;
            }
            if (Input.GetMouseButtonUp(0)) { lineBtnStatus = false; linePath = new ArrayList(); }
            if (lineBtnStatus)
            {
                Vector2 presspos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (linePath.Count > 0)
                {
                    // A point is added only when it lies more than 5 pixels from the last one,
                    // e.g. (100,100) to (103,104) is exactly 5 and is skipped, while (104,104) at
                    // about 5.66 is added.
                    if (Vector2.Distance(presspos, (Vector2)linePath[linePath.Count - 1]) > 5)
                    {
                        linePath.Add(presspos);
                    }

                    // The path is copied to an array every frame while the button is held; the
                    // line is created only once there are at least three points, and is then
                    // resized and redrawn.
                    Vector2[] tempArr = new Vector2[linePath.Count];
                    for (int i = 0; i < linePath.Count; i++) { tempArr[i] = (Vector2)linePath[i]; }
                    if (tempArr.Length > 2)
                    {
                        if (lineTool == null)
                        {
                            #region create Line

                            Material mate = UnityEngine.Object.Instantiate(Resources.Load("OKPrefab/OkLine/Material/OkMate_Line", typeof(Material))) as Material;
                            lineTool = new VectorLine("Line", tempArr, mate, 5.0f, LineType.Continuous);
                            lineTool.Draw();
                            lineTool.vectorObject.transform.SetParent(transform.Find("uiOrth/ui_box_pen"));

                            #endregion
                        }
                        else
                        {

                            lineTool.Resize(tempArr);
                            lineTool.Draw();
                        }
                    }
                }
                else
                {
                    linePath.Add(presspos);
                }

            }
        }
        #endregion

    }
    void LateUpdate()
    {
        if (!myLoading_Status) return;
        #region 鼠标操作

        // Records only the first button pressed; while a press is active, other presses are
        // ignored, and releasing any of the three buttons ends the press.
        if (!myVar_mouseStatus.isPress)
        {
            //左键按下
            if (Input.GetMouseButtonDown(0)) myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Left);
            //中间按下
            else if (Input.GetMouseButtonDown(2)) myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Midle);
            //右键按下
            else if (Input.GetMouseButtonDown(1)) myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Right);
        }
        else
        {
            //左键按下
            if (Input.GetMouseButtonUp(0)) remove_press();
            //中间按下
            else if (Input.GetMouseButtonUp(2)) remove_press();
            //右键按下
            else if (Input.GetMouseButtonUp(1)) remove_press();
        }
        #endregion
        #region 按钮操作
        __fun_camereAction();
        #endregion
    }
    /// <summary>
    /// Runs every LateUpdate, so a held camera button keeps rotating or zooming, but only while the
    /// left button is the recorded press and the camera component is known.
    /// </summary>
    void __fun_camereAction()
    {
        if (!myVar_mouseStatus.isPress) return;
        if (myVar_mouseStatus.button != obj_Enum.MouseButton.MouseButton_Left) return;
        if (myCa_Action == null) return;
        if (myCa_camereAction == obj_Enum.CamereAction.rotationRight) myCa_Action.fun_rotation(true, true);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationLift) myCa_Action.fun_rotation(true, false);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationUp) myCa_Action.fun_rotation(false, true);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationDow) myCa_Action.fun_rotation(false, false);
        else if (myCa_camereAction == obj_Enum.CamereAction.scaleMin) myCa_Action.fun_scale(false);
        else if (myCa_camereAction == obj_Enum.CamereAction.scaleMax) myCa_Action.fun_scale(true);

    }
    #endregion



    /// <summary>
    /// The flag is set first so this runs only once. The overlay opens even when the file name is
    /// empty; then nothing loads and the overlay stays open.
    /// </summary>
    void No1Start()
    {
        _No1Start = true;
        myApi.API_Init();

        if (my_debug) mySession_FileName = "u3d_data";

        OkUtils_Edit.loading_open(myUI_mian.transform);
        if(mySession_FileName!="")
        __loadingXml();
    }

    /// <summary>
    /// upTime advances the press timer once per physics step, so hold times depend on the fixed
    /// timestep.
    /// </summary>
    void FixedUpdate()
    {
        if (!myLoading_Status) return;

        #region  鼠标按下按钮被移除操作 单次点击问题

        myVar_mouseStatus.upTime();


        if (__status_bt_text_clear)
        {
            if (myVar_mouseStatus.timeLenght > 1)
            {

                fun_text_clear();
            }
        }


        #endregion

        #region 模拟技巧板拍照

        if (_paizhao)
        {
            _paizhao = false;
            // The file name is the local time down to six fractional-second digits, plus ".png".
            string file = sollavo_Tool.Get_DirPath("ScreenImg/") + DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".png";

            // The second argument is Unity's supersize factor, so the image is taken at ten times
            // the screen resolution while the main UI is still hidden.
            Application.CaptureScreenshot(file, 10);// 屏幕截图
            _showMain = true;
            __i = 0;
        }

        // The counter reaches 1 on the capture step, so the UI comes back five fixed steps later,
        // when it exceeds 5.
        if (_showMain)
        {
            __i++;
            if (__i > 5)
            {
                myUI_mian.SetActive(true);
                _showMain = false;
            }
        }

        #endregion

    }


    /// <summary>
    /// Raised by the floor button and cleared by FixedUpdate when the screenshot is taken.
    /// </summary>
    bool _paizhao = false;
    bool _showMain = false;
    int __i = 0;
}
