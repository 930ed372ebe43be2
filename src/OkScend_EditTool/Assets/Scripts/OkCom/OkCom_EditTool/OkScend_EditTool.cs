/*
 * Runs an editing scene for one screen of a training plan that is loaded from XML. Start finds
 * child objects, adds the helper components, wires the UI listeners and then starts a chain of
 * calls: __loadingXml, then the __loadHtml coroutine, then the __init coroutine. __init parses the
 * plan, picks a screen and builds the pitch, equipment, players, lines and texts from it, then
 * sets myLoading_Status. The floor, look, camera-select and camera-control handlers, plus
 * LateUpdate and FixedUpdate, do nothing until that flag is true. While the left mouse button is
 * held, a camera button's action is applied every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using static Ok_Obj;
using UnityEngine;
using UnityEngine.UI;

public class OkScend_EditTool : MonoBehaviour
{
    /// <summary>
    /// UI根目录 
    /// /// </summary>
    public GameObject myUI_mian;
    /// <summary>
    /// 预设背景地图 root
    /// </summary>
    GameObject myGo_OKPitchFloor;
    /// <summary>
    /// 主摄像机父对象
    /// </summary>
    GameObject myCa_main;
    /// <summary>
    /// 主摄像机朝向目标父对象
    /// </summary>
    GameObject myCa_to;
    /// <summary>
    /// 主摄像机执行器obj——obj
    /// </summary>
    obj_CamereX1 myCa_Action;
    /// <summary>
    /// 播放器接口应用——obj
    /// </summary>
    OkScend_API myApi;
    /// <summary>
    /// 播放器接口组件缓存——item（0）
    /// </summary>
    OkCom_EditCallBack myCallBack;
    /// <summary>
    /// 播放器教案工具组件缓存——item（1）
    /// </summary>
    OkCom_EditTool myTool;
    /// <summary>
    /// 播放器UI——教案标题
    /// </summary>
    Text myTxt_Title;
    /// <summary>
    /// 播放器UI——分镜标题
    /// </summary>
    Text myTxt_TitleItem;
    /// <summary>
    /// One-based index into the plan's screens. __init reads screens[mySession_ScreenId - 1], so
    /// the default 2 selects the second screen.
    /// </summary>
    public static int mySession_ScreenId = 2;
    /// <summary>
    /// Cached plan XML text, shared by all instances because it is static. When it is not empty,
    /// __loadHtml skips the file read and parses this text directly.
    /// </summary>
    public static string mySession_Xml = "";

    /// <summary>
    /// mouse 事件捕捉状态
    /// </summary>
    obj_MouseStatus.MouseStatus myVar_mouseStatus = new obj_MouseStatus.MouseStatus();
    /// <summary>
    /// Action chosen by the most recently pressed camera button. The value _ means no action, and
    /// remove_press restores it when the mouse is released.
    /// </summary>
    obj_Enum.CamereAction myCa_camereAction = obj_Enum.CamereAction._;



    /// <summary>
    /// 无需记录，主要 记录分镜进度
    /// </summary>
    Ok_Obj.Plan mySession_PlanObj = new Plan();
    /// <summary>
    /// File name without extension, read from the XmlData directory. Start always sets it to
    /// "u3d_data", so loading always begins from Start.
    /// </summary>
    public static string mySession_FileName = ""; // u3d_data  //assists data //AutoSave info
    /// <summary>
    /// Screen being edited. __init replaces it with the entry that mySession_ScreenId selects from
    /// the parsed plan, and the title callbacks and __edit_update write into it.
    /// </summary>
    Ok_Obj.OBase.screen mySession_ScreenObj = new Ok_Obj.OBase.screen();



    /// <summary>
    /// Static handle to this object's transform, set in Start. If several instances start, the last
    /// one to run Start is the one kept.
    /// </summary>
    public static Transform ___tr;

    // Use this for initialization
    void Start()
    {
        #region ==configt
        ___tr = this.transform;

        myUI_mian = transform.Find("uiMain").gameObject;
        // Clamps the shared scale to at least 0.5 before OkCom_UIAuto is added to the UI root; for
        // example, 0.3 becomes 0.5.
        if (OkUtils_Var.Scale_Num < 0.5f)
            OkUtils_Var.Scale_Num = 0.5f;
        myUI_mian.AddComponent<OkCom_UIAuto>();
        this.gameObject.AddComponent<OkCom_EditCallBack>();
        myCallBack = this.gameObject.GetComponent<OkCom_EditCallBack>();
        myTool = this.gameObject.AddComponent<OkCom_EditTool>();
        this.gameObject.AddComponent<OkScend_API>();
        myApi = this.gameObject.GetComponent<OkScend_API>();
        // Renames the GameObject so that API_SetPlayType always receives "OkScend_EditTool",
        // whatever the object was called before.
        this.name = "OkScend_EditTool";
        myApi.API_SetPlayType(this.name);

        myCa_main = transform.Find("MainCamera").gameObject;
        myCa_to = transform.Find("Ccamera_To").gameObject;




        myTxt_Title = myUI_mian.transform.Find("ui_box_title/ui_txt_title").GetComponent<Text>();
        myTxt_TitleItem = myUI_mian.transform.Find("ui_box_title/ui_txt_titleitem").GetComponent<Text>();
        // Title texts turn gray on press and white on release, and their click opens an edit
        // dialog.
        myEve_TxtOnClick(myTxt_Title.gameObject, __eve_title_onlick);
        myEve_TxtOnClick(myTxt_TitleItem.gameObject, __eve_titleitems_onlick);
        // Image buttons swap their sprite through __eve_img on both press and release, and act on
        // click.
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_bottom/ui_bt_selectFloor"), __eve_ui_bt_selectFloor_onlick);
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_bottom/ui_bt_scaleLook"), __eve_ui_bt_scaleLook_onlick);
        myEve_ImgOnClick(myUI_mian.transform.Find("ui_box_bottom/ui_bt_selectCamera"), __eve_ui_bt_selectCamera_onlick);


        // Camera buttons act on press rather than click; the action then keeps running until the
        // mouse button goes up.
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_rotationXR"), __eve_ui_bt_caAction);
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_rotationXL"), __eve_ui_bt_caAction);
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_rotationYU"), __eve_ui_bt_caAction);
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_rotationYD"), __eve_ui_bt_caAction);
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_scaleMax"), __eve_ui_bt_caAction);
        myEve_CoAction(myUI_mian.transform.Find("ui_box_bottom/ui_bt_scaleMin"), __eve_ui_bt_caAction);

        // The look-at target is hidden because only its position is used as the camera's rotation
        // target.
        myCa_to.SetActive(false);
        myApi.API_Init();


        #endregion EditTool


        mySession_FileName = "u3d_data";

        // Always true here, because the name was set just above.
        if (mySession_FileName != "")
            __loadingXml();




    }


    #region __事件封装函数
    /// <summary>
    /// l (半透) UI+1
    /// </summary>
    /// <param name="go"></param>
    void __eve_text_Down(GameObject go)
    {
        go.GetComponent<Text>().color = Color.gray;
    }
    void __eve_text_Up(GameObject go)
    {
        go.GetComponent<Text>().color = Color.white;
    }
    /// <summary>
    /// 图片状态切换b
    /// </summary>
    /// <param name="go"></param>
    void __eve_img(GameObject go)
    {
        // Toggles between a sprite name and the same name with a trailing "1", e.g. "btn" becomes
        // "btn1" and "btn1" becomes "btn". The new sprite comes from Resources/Images, and the
        // current one is kept if nothing loads.
        string spritName1 = go.GetComponent<Image>().sprite.name;
        if (spritName1.Substring(spritName1.Length - 1, 1) == "1")
            spritName1 = spritName1.Substring(0, spritName1.Length - 1);
        else
            spritName1 += "1";
        Sprite loadSP = Resources.Load(("Images/" + spritName1), typeof(Sprite)) as Sprite;
        if (loadSP != null)
            go.GetComponent<Image>().sprite = loadSP;
    }




    void myEve_TxtOnClick(GameObject game, Eve_TriggerListener.VoidDelegate eve)
    {
        // Each Get(game) assignment replaces any earlier delegate, so calling this again on the
        // same object overrides its handlers.
        Eve_TriggerListener.Get(game).onClick = eve;
        Eve_TriggerListener.Get(game).onDown = __eve_text_Down;
        Eve_TriggerListener.Get(game).onUp = __eve_text_Up;
    }
    void myEve_TxtOnClick(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {
        myEve_TxtOnClick(game.gameObject, eve);
    }
    void myEve_ImgOnClick(GameObject game, Eve_TriggerListener.VoidDelegate eve)
    {
        Eve_TriggerListener.Get(game).onClick = eve;
        // Press and release both call the toggle, so a press shows the alternate sprite and the
        // release switches it back.
        Eve_TriggerListener.Get(game).onDown = __eve_img;
        Eve_TriggerListener.Get(game).onUp = __eve_img;

    }
    void myEve_ImgOnClick(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {
        myEve_ImgOnClick(game.gameObject, eve);
    }





    #endregion

    #region ==UI事件处理
    #region 点击事件（游戏物体 OR font）
    /// <summary>
    /// 启动文本编辑框 —— 标题
    /// </summary>
    void __eve_title_onlick(GameObject go)
    {
        // Opens a two-field text editor seeded from the hidden session-info text. The edited
        // values come back through __callback_edit_Session.
        OkUtils_Edit.txtTow_Open(go, myUI_mian.transform.Find("ui_box_hide/ui_txt_sessionInfo").gameObject, myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_TwoString(__callback_edit_Session));
    }

    void __callback_edit_Session(string _title, string _info)
    {
        // Only the plan data is updated here.
        mySession_PlanObj.session._sessionTitle = _title;
        mySession_PlanObj.session._sessionOverallDescription = _info;
    }
    void __eve_titleitems_onlick(GameObject go)
    {
        OkUtils_Edit.txtTow_Open(go, myUI_mian.transform.Find("ui_box_hide/ui_txt_screenInfo").gameObject, myUI_mian.transform,
            new OkCom_EditCallBack.CallBack_TwoString(__callback_edit_Screen));
    }
    void __callback_edit_Screen(string _title, string _info)
    {
        // Writes the edited screen title and comments into the current screen object, which
        // __edit_update also changes before saving.
        mySession_ScreenObj._screenTitle = _title;
        mySession_ScreenObj._screenComments = _info;
    }
    #endregion

    #region 切换场地
    void __eve_ui_bt_selectFloor_onlick(GameObject go)
    {
        // Ignored until __init has finished building the scene.
        if (!myLoading_Status)
            return;


        OkPfb_PitchFloor script = myGo_OKPitchFloor.GetComponent<OkPfb_PitchFloor>();
        // Cycles the floor id through 1 to 4. "2" becomes "3", and "4" or any larger value wraps
        // to "1".
        if (int.Parse(mySession_ScreenObj._pitchFloorId) >= 4)
            mySession_ScreenObj._pitchFloorId = "1";
        else
            mySession_ScreenObj._pitchFloorId = (int.Parse(mySession_ScreenObj._pitchFloorId) + 1).ToString();
        script.set_Texture(mySession_ScreenObj._pitchFloorId);

        // Hides the UI and asks FixedUpdate for a screenshot. FixedUpdate shows the UI again 50
        // fixed steps after the capture.
        myUI_mian.SetActive(false);
        _paizhao = true;
    }


    #endregion


    #region 场地放大
    void __eve_ui_bt_scaleLook_onlick(GameObject go)
    {
        if (!myLoading_Status)
            return;
        // Toggles the camera executor's look mode and sets the button sprite to the matching look
        // state.
        if (myCa_Action.my_lookStatus)
        {
            myCa_Action.my_lookStatus = false;
            go.GetComponent<Image>().sprite = Resources.Load("Images/play_bt_lookend", typeof(Sprite)) as Sprite;
        }
        else
        {
            myCa_Action.my_lookStatus = true;
            go.GetComponent<Image>().sprite = Resources.Load("Images/play_bt_looking", typeof(Sprite)) as Sprite;
        }
    }
    void __eve_ui_bt_selectCamera_onlick(GameObject go)
    {
        if (!myLoading_Status)
            return;

        // Passes the current target id to the camera picker; the chosen id comes back through
        // __callback_edit_selectCamera.
        OkUtils_Edit.camera_select(myUI_mian.transform, mySession_ScreenObj._cameraTarget, __callback_edit_selectCamera);
    }

    void __callback_edit_selectCamera(string _selectId)
    {
        mySession_ScreenObj._cameraTarget = _selectId;
        // Repositions the main camera and target from the updated screen data, then aims the
        // executor at the target's new position.
        OkUtils_Camera.get_CameraTarget(mySession_ScreenObj, myCa_main, myCa_to);
        myCa_Action.TargetRotationTo = myCa_to.transform.position;
    }

    #endregion

    #region 场景控制 —放大 缩小 转向

    void myEve_CoAction(Transform game, Eve_TriggerListener.VoidDelegate eve)
    {
        // Press starts the action; release only restores the sprite. The action itself is cleared
        // by remove_press when LateUpdate sees the mouse button go up.
        Eve_TriggerListener.Get(game).onDown = eve;
        Eve_TriggerListener.Get(game).onUp = __eve_img;
    }


    /// <summary>
    /// 控制处理
    /// </summary>
    /// <param name="go"></param>
    void __eve_ui_bt_caAction(GameObject go)
    {
        if (!myLoading_Status)
            return;
        // Marks the camera executor busy while a control is held; remove_press sets it ready
        // again.
        myCa_main.GetComponent<obj_CamereX1>().ReadyStatus = false;

        string _evp_name = go.name;

        // Chooses the action by substring of the button's name; an unmatched name sets no action.
        if (_evp_name.Contains("rotationXR"))
            myCa_camereAction = obj_Enum.CamereAction.rotationRight;
        else if (_evp_name.Contains("rotationXL"))
            myCa_camereAction = obj_Enum.CamereAction.rotationLift;
        else if (_evp_name.Contains("ui_bt_rotationYU"))
            myCa_camereAction = obj_Enum.CamereAction.rotationUp;
        else if (_evp_name.Contains("ui_bt_rotationYD"))
            myCa_camereAction = obj_Enum.CamereAction.rotationDow;
        else if (_evp_name.Contains("scaleMax"))
            myCa_camereAction = obj_Enum.CamereAction.scaleMax;
        else if (_evp_name.Contains("scaleMin"))
            myCa_camereAction = obj_Enum.CamereAction.scaleMin;
        else
            myCa_camereAction = obj_Enum.CamereAction._;

        // Switches to the pressed sprite. The onUp handler switches it back.
        __eve_img(go);

    }
    #endregion
    #endregion

    #region == 核心功能区
    #region 方法组合
    void __loadingXml()
    {
        OkUtils_Edit.loading_open(myUI_mian.transform);
        myApi.API_LoadingStart();
        string path = sollavo_Tool.Get_DirPath("XmlData/");
        string url = "file:///" + path + mySession_FileName + ".xml";
        StartCoroutine(__loadHtml(url));
    }

    #endregion
    IEnumerator __loadHtml(string url)
    {
        myApi.API_Message(url);
        // Reads the file only when no XML has been cached yet.
        if (mySession_Xml == "")
        {
            bool _load_over = false;
            WWW loadHTML = new WWW(url);
            // Polls once per frame until the request finishes or reports an error.
            while (!_load_over)
            {
                if (loadHTML.isDone)
                    _load_over = true;
                if (!string.IsNullOrEmpty(loadHTML.error))
                    _load_over = true;
                yield return new WaitForEndOfFrame();
            }
            // On error the cache stays empty, which sends control to the API_Error branch below.
            if (!string.IsNullOrEmpty(loadHTML.error))
                mySession_Xml = "";
            else
                mySession_Xml = System.Text.Encoding.UTF8.GetString(loadHTML.bytes);
            loadHTML.Dispose();
        }
        // Text that is empty or only whitespace is treated as a failed load.
        if (mySession_Xml.Trim() != "")
        {
            // Starts scene building as a separate coroutine; this coroutine does not wait for it.
            StartCoroutine(__init());
        }
        else
        {
            myApi.API_Error("29:XML文件加载失败！");
        }

        yield return new WaitForEndOfFrame();
    }

    IEnumerator __init()
    {
        float _progress = 0;
        #region === 数据解析

        #region==var
        // Parses the XML into the plan, then selects the screen by mySession_ScreenId.
        mySession_PlanObj.Get(mySession_Xml);
        this.mySession_ScreenObj = mySession_PlanObj.screens[mySession_ScreenId - 1];
        // Publishes the plan and screen through static fields of OkScend_PlayTool.
        OkScend_PlayTool.okPlan = mySession_PlanObj;
        OkScend_PlayTool.okScreen = mySession_ScreenObj;
        // Equipment, players, texts and lines are stored per screen and fetched by the selected
        // screen's _screenId.
        List<OBase.equipment> myEquipmentObjs = mySession_PlanObj.screenEquipment[mySession_ScreenObj._screenId];
        List<OBase.player> myPlayerObjs = mySession_PlanObj.screenPlayers[mySession_ScreenObj._screenId];
        List<OBase.text> myTextObjs = mySession_PlanObj.screenTexts[mySession_ScreenObj._screenId];
        List<OBase.line> myLineObjs = mySession_PlanObj.screenLines[mySession_ScreenObj._screenId];

        #endregion
        #endregion
        #region === 场地加载
        //加载场地
        myGo_OKPitchFloor = OkUtils_Plan.pitch_create(mySession_ScreenObj, transform);
        // Moves the pitch under this object's parent so it sits beside this object rather than
        // under it.
        myGo_OKPitchFloor.transform.parent = this.transform.parent;
        #endregion
        #region === 设备加载
        _progress = 40;
        for (int i = 0; i <= myEquipmentObjs.Count - 1; i++)
        {
            OkUtils_Plan.equipment_create(myEquipmentObjs[i], transform, myUI_mian.transform);

            _progress += (10 / myEquipmentObjs.Count);
            // Yielding after each object builds one equipment item per frame.
            yield return new WaitForEndOfFrame();
        }

        #endregion
        #region === 球员加载
        _progress = 50;
        for (int i1 = 0; i1 <= myPlayerObjs.Count - 1; i1++)
        {
            OkUtils_Plan.player_create(myPlayerObjs[i1], myApi, transform, "");
            _progress += 15 / myPlayerObjs.Count;
            // Players are likewise created one per frame.
            yield return new WaitForEndOfFrame();
        }
        #endregion
        #region === UI加载
        _progress = 65;

        myTxt_Title.text = mySession_PlanObj.session._sessionTitle;                // x1.8
        myTxt_TitleItem.text = mySession_ScreenObj._screenTitle;   //x1.4
        // Empty or whitespace titles get placeholder names.
        if (myTxt_Title.text.Trim() == "")
            myTxt_Title.text = "未命名教案";
        if (myTxt_TitleItem.text.Trim() == "")
            myTxt_TitleItem.text = "未命名";
        // The hidden texts hold the descriptions that the title edit dialogs start from.
        myUI_mian.transform.Find("ui_box_hide/ui_txt_sessionInfo").GetComponent<Text>().text = mySession_PlanObj.session._sessionOverallDescription;
        myUI_mian.transform.Find("ui_box_hide/ui_txt_screenInfo").GetComponent<Text>().text = mySession_ScreenObj._screenComments;

        yield return new WaitForEndOfFrame();

        #endregion
        yield return new WaitForEndOfFrame();
        #region === 预加载 完成
        // Closes the loading overlay before lines, texts and the camera are set up.
        __loodingEnd();
        foreach (OBase.line _line in myLineObjs)
            OkUtils_Plan.line_create(_line, myTool.my_AddObject.transform);
        foreach (OBase.text _text in myTextObjs)
            OkUtils_Plan.text_create(_text, transform);
        // myCa_Action is assigned only here. Handlers that use it are guarded by myLoading_Status,
        // and __fun_camereAction also checks it for null.
        myCa_Action = myCa_main.GetComponent<obj_CamereX1>();
        OkUtils_Camera.get_CameraTarget(mySession_ScreenObj, myCa_main, myCa_to);
        myCa_Action.TargetRotationTo = myCa_to.transform.position;
        myCa_Action.ReadyStatus = true;
        // Enables input handling in the handlers and in LateUpdate and FixedUpdate.
        myLoading_Status = true;

        #endregion

    }
    void __loodingEnd()
    {
        OkUtils_Edit.loading_close(myUI_mian.transform);
        myApi.API_LoadingEnd();
    }



    #endregion

    #region===事件捕捉
    void remove_press()
    {
        // Any exception from the reset is caught and ignored.
        try
        {
            if (!myLoading_Status)
                return;

            // Clears the held action, marks the camera ready and resets the mouse state.
            myCa_camereAction = obj_Enum.CamereAction._;
            myCa_Action.ReadyStatus = true;
            myVar_mouseStatus.init();
        }
        catch { }

    }


    // Update is called once per frame
    /// <summary>
    /// ESC 入口
    /// </summary>
    void Update()
    {

        // GetKey is true on every frame the key is held, so API_Break is called each of those
        // frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            myApi.API_Break();
        }
        else if (!myLoading_Status)
        {
        }
    }

    void LateUpdate()
    {
        if (!myLoading_Status)
            return;

        #region== 事件捕捉 左右中键
        // Records one button press. Left takes precedence over middle, then right, when several go
        // down in the same frame.
        if (!myVar_mouseStatus.isPress)
        {
            if (Input.GetMouseButtonDown(0))
                myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Left);
            else if (Input.GetMouseButtonDown(2))
                myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Midle);
            else if (Input.GetMouseButtonDown(1))
                myVar_mouseStatus.setStatus(obj_Enum.MouseButton.MouseButton_Right);
        }
        else
        {
            // Releasing left, middle or right ends the press, whichever button started it.
            if (Input.GetMouseButtonUp(0))
                remove_press();
            else if (Input.GetMouseButtonUp(2))
                remove_press();
            else if (Input.GetMouseButtonUp(1))
                remove_press();
        }

        #endregion

        #region == 相机控制
        // Runs every frame after the mouse state is updated, so a held button applies its action
        // continuously.
        __fun_camereAction();
        #endregion

    }

    /// <summary>
    /// 摄像机 执行器
    /// </summary>
    void __fun_camereAction()
    {
        if (!myVar_mouseStatus.isPress)
            return;
        // Only a left-button press drives the camera.
        if (myVar_mouseStatus.button != obj_Enum.MouseButton.MouseButton_Left)
            return;
        if (myCa_Action == null)
            return;

        // Each action maps to a fixed fun_rotation or fun_scale argument combination on the
        // executor.
        if (myCa_camereAction == obj_Enum.CamereAction.rotationRight)
            myCa_Action.fun_rotation(true, true);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationLift)
            myCa_Action.fun_rotation(true, false);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationUp)
            myCa_Action.fun_rotation(false, true);
        else if (myCa_camereAction == obj_Enum.CamereAction.rotationDow)
            myCa_Action.fun_rotation(false, false);
        else if (myCa_camereAction == obj_Enum.CamereAction.scaleMin)
            myCa_Action.fun_scale(false);
        else if (myCa_camereAction == obj_Enum.CamereAction.scaleMax)
            myCa_Action.fun_scale(true);
    }
    #endregion
    private void FixedUpdate()
    {
        if (!myLoading_Status)
            return;
        // Advances the mouse status timer once per fixed step.
        myVar_mouseStatus.upTime();              //mouse 倒记时

        #region == 截屏处理
        if (_paizhao)
        {
            _paizhao = false;
            // The file name is the current time down to microsecond digits, saved in the ScreenImg
            // directory.
            string s = sollavo_Tool.Get_DirPath("ScreenImg/") + System.DateTime.Now.ToString("yyyyMMddHHmmssffffff") + ".png";//用系统时间表示截屏文件名称
            // A supersize of 10 saves the image at ten times the screen resolution.
            Application.CaptureScreenshot(s, 10);   //超采样数
            _showMain = true;
            // Starts the countdown that brings back the UI hidden by the floor switch.
            __i = 0;
        }

        if (_showMain)
        {
            __i++;
            // The UI returns after 50 fixed steps, about one second at Unity's default 0.02 s
            // step.
            if (__i > 50)
            {
                myUI_mian.SetActive(true);              //恢复UI显示                
                _showMain = false;
            }
        }

        #endregion


    }


    #region =====临时变量
    /// <summary>
    /// Set by the floor switch and consumed by FixedUpdate to take one screenshot.
    /// </summary>
    bool _paizhao = false;
    /// <summary>
    /// True while FixedUpdate counts down to showing the UI again.
    /// </summary>
    bool _showMain = false;
    /// <summary>
    /// Counts fixed steps since the capture.
    /// </summary>
    int __i = 0;
    #endregion

    #region ===按钮控制功能
    /// <summary>
    /// Only writes the camera angles into the current screen object.
    /// </summary>
    public void myFun_Save()
    {
        __edit_update();


    }


    void __edit_update()
    {
        // Euler angles lie between 0 and 360 and are stored with two decimals using the invariant
        // culture, e.g. 35.456 becomes "35.46".
        mySession_ScreenObj._cameraTiltAngle = myCa_main.transform.eulerAngles.x.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
        
        mySession_ScreenObj._cameraPanAngle = myCa_main.transform.eulerAngles.y.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
    }
    #endregion


    /// <summary>
    /// 可自定义参数
    /// </summary>
    #region===public属性变量
    public static bool myLoading_Status = false;


    #endregion
}
