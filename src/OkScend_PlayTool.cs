/*
 * Runs a playback viewer for one screen of a plan that is loaded from a local XML file. Start
 * scales and wires the UI, then __loadingXml, loodHtml and init read the text into the static
 * okPlan and build the players, equipment, lines, texts and floor for the chosen screen. The
 * static loodStatus gates every handler until that build finishes. Pointer handlers only set flags
 * or toggle panels and sprites. Update applies those flags each frame to the obj_CamereX1 camera,
 * runs arrow and move dragging, and records freehand strokes while the annotation box is open.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Vectrosity;

public class OkScend_PlayTool : MonoBehaviour {
	/// <summary>
	/// Shared through static fields so other classes can read the loaded plan and current screen as
	/// OkScend_PlayTool.okPlan and okScreen.
	/// </summary>
	public static Ok_Obj.Plan okPlan= new Ok_Obj.Plan();
	public static Ok_Obj.OBase.screen okScreen= new Ok_Obj.OBase.screen();
	/// <summary>
	/// Reset to 0 in init and then advanced by Time.deltaTime in each Update after loading.
	/// </summary>
	public static double okPlayTime=0;
	/// <summary>
	/// Gate for every handler and for most of Update; set true only at the end of init, after the
	/// scene objects exist.
	/// </summary>
	public static bool loodStatus=false;
	public static int okScreenId=0;
	public GameObject myUI_mian;
	public static string htmlInfo="";
	public static string loodFileName="";
	private GameObject plan_Camera=null;//摄像机
	private GameObject plan_Origin=null;//源点
	private GameObject OKPitchFloor=null;//地毯
	private GameObject camera_select=null;//自定义视角
	private GameObject win_scendinfo=null;//场景信息
	private GameObject win_sessioninfo=null;//会议信息
	private GameObject win_scenlist=null;//会场列表
	private GameObject selectObj=null;//箭头
	private GameObject selectBottom=null;//底部圆盘
	private GameObject plan_MousAddress=null;//移动示意
	private GameObject moseSelectObj=null;
	
	/// <summary>
	/// (-1,-1,-1) is a sentinel meaning no move start point yet; remove_press restores it and
	/// Update compares against it.
	/// </summary>
	private Vector3 my_moveUpAddress=new Vector3(-1,-1,-1);
	private GameObject myUI_bt_box=null;
	private GameObject myUI_title_box=null;
	
	
	//——————————————按钮点击状态————————————
	private bool my_SelectArrow=false;//获取箭头点击状态
	private bool my_SelectMove=false;//获取人点击状态
	private bool isPressLeft=false;//获取鼠标按住状态
	private bool is_bt_rotationXR=false;//获取向右按住状态
	private bool is_bt_rotationXL=false;//获取向左按住状态
	private bool is_bt_rotationYU=false;//获取向上按住状态
	private bool is_bt_rotationYD=false;//获取向下按住状态
	private bool is_bt_scaleMax=false;//获取远
	private bool is_bt_scaleMin=false;//获取近
	//——————————————按钮点击状态————————————
	private OkScend_API api=null;
	private Text title=null;//会标题
	private Text itemtitle=null;//会场标题
	private Text txt_scendInfo=null;//会场内容
	private Text txt_sessionInfo=null;//会议内容
	private GameObject txt_box=null;//批注模式
	
	private VectorLine lineTool=null;//线条对象

	/// <summary>
	/// Screen points of the current annotation stroke in pixels, as boxed Vector2 values; cleared
	/// on mouse up.
	/// </summary>
	ArrayList linePath = new ArrayList();//线条路径
	/// <summary>
	/// True between a left press and release while the annotation box is open; Update only records
	/// points while it is set.
	/// </summary>
	bool lineBtnStatus = false;//线条路径记录控制标记
	private int loadingTime=0;
	private string loadingImg="play_bt_looding1";
	void Start () {
		myUI_mian=transform.Find("uiMain").gameObject;//ui界面
		// Floor the UI scale at 0.5 before uiAuto multiplies every size, position and font size by
		// it.
		if(OkUtils_Var.Scale_Num<0.5f)OkUtils_Var.Scale_Num=0.5f;
		// Runs before the handlers are bound, so the scale applies once to the layout the prefab
		// was built with.
		uiAuto();

		gameObject.AddComponent<OkScend_API>();
		api=gameObject.GetComponent<OkScend_API>();
		// Assigning name renames the host GameObject; that same string is then passed to the API
		// as the play type.
		name="OkScend_PlayTool";
		api.API_SetPlayType(name);

		plan_Camera=transform.Find("plan_Camera").gameObject;
		plan_Origin=transform.Find("plan_Origin").gameObject;
		plan_MousAddress=transform.Find("plan_MousAddress").gameObject;
		selectBottom=transform.Find("OkButton").gameObject;
		txt_box=myUI_mian.transform.Find("txt_box").gameObject;//批注

		camera_select=myUI_mian.transform.Find("camera_select").gameObject;//自定义视角
		win_scendinfo=myUI_mian.transform.Find("win_scendinfo").gameObject;//会场信息
		win_sessioninfo=myUI_mian.transform.Find("win_sessioninfo").gameObject;//会议信息
		win_scenlist=myUI_mian.transform.Find("win_scenlist").gameObject;//会场列表

		myUI_bt_box=myUI_mian.transform.Find("bt_box").gameObject;//按钮区域
		myUI_title_box=myUI_mian.transform.Find("title_box").gameObject;//标题区域
		
		//按钮区域
		title=myUI_title_box.transform.Find("play_title").GetComponent<Text>();
		itemtitle=myUI_title_box.transform.Find("play_itemtitle").GetComponent<Text>();
		txt_scendInfo=win_scendinfo.transform.Find("txt_scendInfo").GetComponent<Text>();
		txt_sessionInfo=win_sessioninfo.transform.Find("txt_sessionInfo").GetComponent<Text>();
		
		//场景列表
		for(int i=0;i<7;i++){
			string itemName="text_senditem"+i.ToString();
			Eve_TriggerListener.Get(win_scenlist.transform.Find(itemName)).onDown=eve_bt_text_viewDown;
			Eve_TriggerListener.Get(win_scenlist.transform.Find(itemName)).onUp=eve_bt_text_viewUp;
			Eve_TriggerListener.Get(win_scenlist.transform.Find(itemName)).onClick=eve_bt_itemtextClick;
		}

		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationXR").gameObject).onDown=eve_bt_rotationXR;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationXR").gameObject).onUp=eve_bt_rotationXRUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationXL").gameObject).onDown=eve_bt_rotationXL;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationXL").gameObject).onUp=eve_bt_rotationXLUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationYU").gameObject).onDown=eve_bt_rotationYU;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationYU").gameObject).onUp=eve_bt_rotationYUUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationYD").gameObject).onDown=eve_bt_rotationYD;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_rotationYD").gameObject).onUp=eve_bt_rotationYDUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleMax").gameObject).onDown=eve_bt_scaleMax;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleMax").gameObject).onUp=eve_bt_scaleMaxUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleMin").gameObject).onDown=eve_bt_scaleMin;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleMin").gameObject).onUp=eve_bt_scaleMinUP;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_showscendinfo")).onClick=eve_bt_showscendinfo;
		// Down and up both call the same toggle, so a press swaps to the sprite ending in "1" and
		// the release swaps back.
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_showscendinfo")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_showscendinfo")).onUp=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleLook")).onClick=eve_bt_scaleLook;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleLook")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_scaleLook")).onUp=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectCamera")).onClick=eve_bt_selectCamera;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectCamera")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectCamera")).onUp=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectFloor")).onClick=eve_bt_selectFloor;
		// A pointer down anywhere in the button box stops camera ReadyStatus; the next global
		// mouse up in remove_press sets it back.
		sollavo_Tool.Eve_Bind(myUI_bt_box,EventTriggerType.PointerDown, eve_bt_box);
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectText")).onClick=eve_bt_selectText;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectText")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_bt_box.transform.Find("bt_selectText")).onUp=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(txt_box.transform.Find("bt_text_clear")).onClick=eve_bt_text_clear;
		Eve_TriggerListener.Get(txt_box.transform.Find("bt_text_clear")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(txt_box.transform.Find("bt_text_clear")).onUp=eve_bt_img_viewDown;

		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_houtui")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_houtui")).onUp=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_houtui")).onClick=eve_bt_houtuiClick;
		Eve_TriggerListener.Get(title.gameObject).onClick=eve_bt_sessioninfo;	

		Eve_TriggerListener.Get(title.gameObject).onDown=eve_bt_text_viewDown;
		Eve_TriggerListener.Get(title.gameObject).onUp=eve_bt_text_viewUp;

		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_list")).onClick=eve_bt_scenlist;		
		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_list")).onDown=eve_bt_img_viewDown;
		Eve_TriggerListener.Get(myUI_title_box.transform.Find("bt_list")).onUp=eve_bt_img_viewDown;

		//默认影藏
		plan_Origin.SetActive(false);
		txt_box.SetActive(false);
		camera_select.SetActive(false);
		win_scendinfo.SetActive(false);
		win_sessioninfo.SetActive(false);
		win_scenlist.SetActive(false);
		plan_MousAddress.SetActive(false);

		// Shows the loading overlay; __loodingEnd closes it once init has built the scene.
		OkUtils_Edit.loading_open(myUI_mian.transform);
		api.API_Init();
		//—————————————————————————组装数据—————————————————————— 
		loodFileName="u3d_data";//调试添加方式
		if(loodFileName!="")__loadingXml();	
	}
	private void __loadingXml(){//获取web传来的htmlInfo数据，生成执行xml
		api.API_LoadingStart();
		string xmlName=sollavo_Tool.Get_DirPath("XmlData/");
		string url="file:///"+xmlName+loodFileName+".xml";
		StartCoroutine(loodHtml(url));
	}
	IEnumerator loodHtml(string url){
		api.API_Message(url);
		// Skips the file read when htmlInfo already holds XML from elsewhere; only an empty string
		// triggers the read.
		if (htmlInfo=="") {	
			bool pdLool=false;		
			WWW loadHtmlInfo=new WWW(url);
			// Polls once per frame until the request finishes or reports an error; the flag is
			// checked after the yield, so at least one frame always passes.
			while (true){
					if (loadHtmlInfo.isDone)pdLool=true;
					if(!string.IsNullOrEmpty(loadHtmlInfo.error))pdLool=true;
					yield return new WaitForEndOfFrame();
					if(pdLool) {
						break;
					}
			}
			// On error htmlInfo is set to empty, so the check below reports failure through
			// API_Error and init never runs.
			if (!string.IsNullOrEmpty(loadHtmlInfo.error)) {
				htmlInfo="";
			} else {
				htmlInfo=Encoding.UTF8.GetString(loadHtmlInfo.bytes);
			}
		}
		// Whitespace-only content also counts as a failed load.
		if (htmlInfo.Trim() != "") {		
			StartCoroutine(init());
		} else {
			api.API_Error("29:XML文件加载失败！");
		}
	}
	IEnumerator init () {
		okPlan.Get(htmlInfo);
		// The screen index comes from OkScend_PlayToolV1.mySession_ScreenId, not from okScreenId;
		// the per-screen collections below are then looked up by that screen's _screenId.
		okScreen=okPlan.screens[OkScend_PlayToolV1.mySession_ScreenId];
		//生成人
		foreach(Ok_Obj.OBase.equipment equipment in okPlan.screenEquipment[okScreen._screenId]) OkUtils_Plan.equipment_create(equipment,transform,myUI_mian.transform);
		foreach(Ok_Obj.OBase.player player in okPlan.screenPlayers[okScreen._screenId]) OkUtils_Plan.player_create(player,api,transform,"");
		//生成连线
		foreach (Ok_Obj.OBase.line line in okPlan.screenLines[okScreen._screenId]) OkUtils_Plan.line_create(line,transform);
		foreach (Ok_Obj.OBase.text text in okPlan.screenTexts[okScreen._screenId]) OkUtils_Plan.text_create(text,transform);
		OKPitchFloor=OkUtils_Plan.pitch_create(okScreen,transform);
		title.text=okPlan.session._sessionTitle;
		itemtitle.text=okScreen._screenTitle;
		txt_sessionInfo.text=okPlan.session._sessionOverallDescription;
		txt_scendInfo.text=okScreen._screenComments;
		// Places plan_Origin as the view target for the screen's camera setting; the camera then
		// aims at that point and resumes its ready state.
		OkUtils_Camera.get_CameraTarget(okScreen,plan_Camera,plan_Origin);
		plan_Camera.GetComponent<obj_CamereX1>().TargetRotationTo=plan_Origin.transform.position;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=true;
		okPlayTime=0;
		// Set before closing the overlay, so the buttons respond as soon as the loading screen
		// disappears.
		loodStatus=true;

		loadingTime=0;
		__loodingEnd();
		yield return null;
	}
	private void __loodingEnd(){//数据加载完成
			OkUtils_Edit.loading_close(myUI_mian.transform);
			api.API_LoadingEnd();

	}	
	
	/*eve+++++++start**********************************/

	
	
	//[鼠标-小按钮-图片视觉效果]
	private void eve_bt_text_viewDown(GameObject go){
		go.GetComponent<Text>().color=Color.gray;
	}
	private void eve_bt_text_viewUp(GameObject go){
		go.GetComponent<Text>().color=Color.white;
	}

	//[鼠标-按钮-图片视觉效果]
	private void eve_bt_img_viewDown(GameObject go){
		string imgName=go.GetComponent<Image>().sprite.name;
		if(imgName.Substring(imgName.Length-1,1)=="1"){
			imgName=imgName.Substring(0,imgName.Length-1);
		}else{
			imgName+="1";
		}
		go.GetComponent<Image>().sprite=Resources.Load("Images/"+imgName,typeof(Sprite)) as Sprite;
	}


	//[按钮-返回]:返回
	private void eve_bt_houtuiDown(GameObject go){
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_back1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_houtuiUp(GameObject go){
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_back",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_houtuiClick(GameObject go){
		api.API_Break();

	}

	//[按钮-选择会议]
	private void eve_bt_sessioninfo(GameObject go){
		// The title text doubles as the button, so its colour shows whether the session panel is
		// open: gray for open, white for closed.
		if(!loodStatus)return;//加载数据没完成不能点击
		if(win_sessioninfo.activeSelf){
			title.color=Color.white;
			win_sessioninfo.SetActive(false);
		}else{
			title.color=Color.gray;
			win_sessioninfo.SetActive(true);
		}
	}
	
	
	//[按钮-会场列表]
	private void eve_bt_scenlist(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(win_scenlist.activeSelf){
			win_scenlist.SetActive(false);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_list",typeof(Sprite)) as Sprite;
		}else{
			win_scenlist.SetActive(true);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_list1",typeof(Sprite)) as Sprite;
			// Example: with 3 screens, rows 0 to 2 show "> " plus each title and rows 3 to 6
			// become empty.
			for(int i=0;i<7;i++){
				string itemName="text_senditem"+i.ToString();
				if( i < okPlan.screens.Count){
					win_scenlist.transform.Find(itemName).GetComponent<Text>().text="> "+OkScend_PlayTool.okPlan.screens[i]._screenTitle;
				}else{
					win_scenlist.transform.Find(itemName).GetComponent<Text>().text="";
				}
			}
		}
	}

	/// <summary>
	/// Takes the screen index from the last character of the row's name, so text_senditem3 gives 3;
	/// if parsing fails num stays -1 and is still sent, and the loading overlay opens either way.
	/// </summary>
	private void eve_bt_itemtextClick(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(go.GetComponent<Text>().text.Trim()=="")return;
		int num=-1;
		try{num=System.Convert.ToInt32(go.name.Substring(go.name.Length-1,1));}catch{}
		OkUtils_Edit.loading_open(myUI_mian.transform);
		api.API_LoodScend(num.ToString());
	}
	//[按钮-视角拖动模式]:请记录拖动前按钮底部状态;
	private void eve_bt_box(BaseEventData e){
		if(!loodStatus)return;//加载数据没完成不能点击
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
	}
	
	
	//[按钮-视角状态]
	private void eve_bt_scaleLook(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(plan_Camera.GetComponent<obj_CamereX1>().my_lookStatus){
			plan_Camera.GetComponent<obj_CamereX1>().my_lookStatus=false;
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_lookend",typeof(Sprite)) as Sprite;
		}else{
			plan_Camera.GetComponent<obj_CamereX1>().my_lookStatus=true;
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_looking",typeof(Sprite)) as Sprite;
		}
	}

	//[按钮-信息板]
	private void eve_bt_showscendinfo(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(win_scendinfo.activeSelf){
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_info",typeof(Sprite)) as Sprite;
			win_scendinfo.SetActive(false);
		}else{
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_info1",typeof(Sprite)) as Sprite;
			win_scendinfo.SetActive(true);
		}
	}
	
	
	//[按钮-自定义视角]
	private void eve_bt_selectCamera(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(camera_select.activeSelf){
			camera_select.SetActive(false);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_shijiao",typeof(Sprite)) as Sprite;
		}else{
			// Highlights the current camera target in the selector before showing it.
			camera_select.GetComponent<OkPfb_CameraSelect>().select(OkScend_PlayTool.okScreen._cameraTarget);
			camera_select.SetActive(true);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_shijiao1",typeof(Sprite)) as Sprite;
		}
	}
	/// <summary>
	/// Called with a camera target id: it stores the id on the shared screen, re-aims plan_Origin
	/// and the camera, then calls the toggle so an open selector closes and its button sprite
	/// resets.
	/// </summary>
	public void select_comeraAddress(string _id){
		if(!loodStatus)return;//加载数据没完成不能点击
		OkScend_PlayTool.okScreen._cameraTarget=_id;
		OkUtils_Camera.get_CameraTarget(OkScend_PlayTool.okScreen,plan_Camera,plan_Origin);
		plan_Camera.GetComponent<obj_CamereX1>().TargetRotationTo=plan_Origin.transform.position;
		eve_bt_selectCamera(myUI_bt_box.transform.Find("bt_selectCamera").gameObject);
	}
	
	
	//[按钮-切换地毯样式]
	private void eve_bt_selectFloor(GameObject go){
		if(!loodStatus)return;
		if(loodStatus){
			OkPfb_PitchFloor pitchFloor=OKPitchFloor.GetComponent<OkPfb_PitchFloor>();
			// Cycles the floor id through 1 to 4: "2" becomes "3", and "4" or anything above wraps
			// to "1"; the id must be an integer string or int.Parse throws.
			if(int.Parse(OkScend_PlayTool.okScreen._pitchFloorId)>=4){OkScend_PlayTool.okScreen._pitchFloorId="1";
			}else{OkScend_PlayTool.okScreen._pitchFloorId=(int.Parse(OkScend_PlayTool.okScreen._pitchFloorId)+1).ToString();}
			pitchFloor.set_Texture(OkScend_PlayTool.okScreen._pitchFloorId);
		}
	}
	
	
	//[按钮-批注模式]
	private void eve_bt_selectText(GameObject go){
		// Entering annotation mode turns off camera ReadyStatus so the camera holds still while
		// Update draws strokes.
		if(!loodStatus)return;//加载数据没完成不能点击
		if(txt_box.activeSelf){
			txt_box.SetActive(false);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bi",typeof(Sprite)) as Sprite;
		}else{
			plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
			txt_box.SetActive(true);
			go.GetComponent<Image>().sprite=Resources.Load("Images/play_bi1",typeof(Sprite)) as Sprite;
		}
	}
	/// <summary>
	/// Strokes are parented to txt_box as they are created, so the last child is the newest stroke;
	/// each click removes one, newest first, and stops once only the clear button is last.
	/// </summary>
	private void eve_bt_text_clear(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		if(txt_box.transform.GetChild(txt_box.transform.childCount-1).gameObject.name!="bt_text_clear")Destroy(txt_box.transform.GetChild(txt_box.transform.childCount-1).gameObject);
	}
	
	
	//[按钮-左侧-角度]-按下向右
	private void eve_bt_rotationXR(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_rotationXR=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_right1",typeof(Sprite)) as Sprite;
	}
	/// <summary>
	/// Release only restores the sprite; the rotation flag is cleared by remove_press on the global
	/// mouse up.
	/// </summary>
	private void eve_bt_rotationXRUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_right",typeof(Sprite)) as Sprite;
	}
	//[按钮-左侧-角度]-按下向左
	private void eve_bt_rotationXL(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_rotationXL=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_left1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_rotationXLUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_left",typeof(Sprite)) as Sprite;
	}
	//[按钮-左侧-角度]-按下向上
	private void eve_bt_rotationYU(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_rotationYU=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_up1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_rotationYUUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_up",typeof(Sprite)) as Sprite;
	}
	//[按钮-左侧-角度]-按下向下
	private void eve_bt_rotationYD(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_rotationYD=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_dow1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_rotationYDUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_dow",typeof(Sprite)) as Sprite;
	}
	
	
	//[按钮-左侧-缩放]-远
	private void eve_bt_scaleMax(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_scaleMax=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_max1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_scaleMaxUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_max",typeof(Sprite)) as Sprite;
	}
	//[按钮-左侧-缩放]-近
	private void eve_bt_scaleMin(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_scaleMin=true;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false;
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_min1",typeof(Sprite)) as Sprite;
	}
	private void eve_bt_scaleMinUP(GameObject go){
		if(!loodStatus)return;//加载数据没完成不能点击
		go.GetComponent<Image>().sprite=Resources.Load("Images/play_bt_min",typeof(Sprite)) as Sprite;
	}

	//[全局-解除按钮压住]
	private void remove_press(){
		// Any exception inside is swallowed, so a failure midway leaves the remaining resets
		// undone without an error.
		try{
		if(!loodStatus)return;//加载数据没完成不能点击
		is_bt_rotationXR=false;
		is_bt_rotationXL=false;
		is_bt_rotationYU=false;
		is_bt_rotationYD=false;
		is_bt_scaleMax=false;
		is_bt_scaleMin=false;

		isPressLeft=false;
		plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=true;

		my_SelectArrow=false;
		my_SelectMove=false;
		my_moveUpAddress=new Vector3(-1,-1,-1);

		if(selectObj!=null)selectObj.GetComponent<OkPfb_Arrow>().setColor(0.3f);
		// The base disc is dimmed to 0 when nothing is bound to it and to 0.3 when something is.
		if(selectBottom.GetComponent<OkPfb_Button>().bind_Obj==null){ selectBottom.GetComponent<OkPfb_Button>().setColor(0);	}else{{ selectBottom.GetComponent<OkPfb_Button>().setColor(0.3f);	}}

		myUI_mian.transform.Find("btn_status_arrow").GetComponent<Image>().sprite=Resources.Load("Images/status_arrow",typeof(Sprite)) as Sprite;
		myUI_mian.transform.Find("btn_status_move").GetComponent<Image>().sprite=Resources.Load("Images/status_move",typeof(Sprite)) as Sprite;
		}catch{
		}
	}

private void uiAuto(){//UI自动调整大小展示
	uiAuto(myUI_mian.transform);
}
/// <summary>
/// Recursively scales each child's sizeDelta, anchoredPosition and font size by Scale_Num; font 20
/// at scale 0.75 becomes 15, with "f0" rounding to whole points.
/// </summary>
private void uiAuto(Transform mytf){
	foreach(Transform child in mytf)
		{
		// The recursion sits inside the try, so a child without a RectTransform throws and is
		// skipped together with all its descendants.
		try{child.GetComponent<RectTransform>().sizeDelta=child.GetComponent<RectTransform>().sizeDelta*OkUtils_Var.Scale_Num;child.GetComponent<RectTransform>().anchoredPosition=child.GetComponent<RectTransform>().anchoredPosition*OkUtils_Var.Scale_Num;if(child.GetComponent<Text>()!=null)child.GetComponent<Text>().fontSize=int.Parse((child.GetComponent<Text>().fontSize*OkUtils_Var.Scale_Num).ToString("f0"));uiAuto(child);}catch{}
		}
	}
	
	/*eve+++++++end**********************************/
	
	//全局事件检查
	private System.DateTime __mouseDownTime=System.DateTime.Now;//鼠标按下时间
	void Update () {
		// Checked before the loodStatus gate, so Escape exits even while loading.
		if(Input.GetKey(KeyCode.Escape)){//退出
			api.API_Break();
		}
		if(!loodStatus)return;//加载数据没完成不能点击
		okPlayTime+=Time.deltaTime;
		if(txt_box.activeSelf){//批注模式	

			// Nulling lineTool makes the next stroke create a new VectorLine, so earlier strokes
			// stay on screen as separate children of txt_box.
			if(Input.GetMouseButtonDown(0)){
				lineTool=null;
				lineBtnStatus=true;//初始化记录
			}
			if(Input.GetMouseButtonUp(0)){
				lineBtnStatus=false;//终止记录  初始化
				linePath=new ArrayList();
			}
			//按住执行记录路径，生成线條
			if(lineBtnStatus){
				  Vector2 mouseP=new Vector2(Input.mousePosition.x,Input.mousePosition.y);//当前坐标
				// The first frame of a press stores the starting point directly; later frames add
				// a point only when it is more than 5 pixels from the previous one.
				if(linePath.Count<=0){
					linePath.Add(mouseP);
				}else{
					 if(Vector2.Distance(mouseP,(Vector2)linePath[linePath.Count-1])>5){//记录位置是否太近
						linePath.Add(mouseP);
					}
					
					// Rebuilds the whole point array each frame from the ArrayList so the line can
					// be resized to the full path.
					Vector2[] linepointV2 =new Vector2[linePath.Count];//绘制路径数组
					for(int i=0;i<linePath.Count;i++){
						 linepointV2[i]=(Vector2)linePath[i];
					}
					// Drawing starts only at three or more points, so a press that barely moves
					// leaves no line.
					if(linepointV2.Length>2){
						if(lineTool==null){
							// Each stroke gets its own copy of the material.
							Material lineMaterial = Instantiate(Resources.Load("OKPrefab/OkLine/Material/OkMate_Line",typeof(Material))) as Material;//设置材质
							lineTool=new VectorLine("Line",linepointV2,lineMaterial,5.0f,LineType.Continuous);
							lineTool.Draw();
							// Parenting the line under txt_box ties it to the annotation box and
							// lets eve_bt_text_clear remove it.
							lineTool.vectorObject.transform.SetParent(txt_box.transform);
						}else{
							lineTool.Resize(linepointV2);
							lineTool.Draw();
						}
					}
				}
			}
		}else{
		//左键下压，检查下压按钮状态
		if(Input.GetMouseButtonDown(0)){//左键按下
				// Records the press time only once per hold; remove_press clears isPressLeft on
				// release.
				if(!isPressLeft){
					isPressLeft=true;
					__mouseDownTime=System.DateTime.Now;
				}
			}

		//左键上互，清空下压按钮状态
		if(Input.GetMouseButtonUp(0)){//左键上弹
				remove_press();
			}
		//左键按下时，执行压住操作
		if(isPressLeft){//左键下压
			if(is_bt_rotationXR)plan_Camera.GetComponent<obj_CamereX1>().fun_rotation(true,true);//右旋转
			if(is_bt_rotationXL)plan_Camera.GetComponent<obj_CamereX1>().fun_rotation(true,false);//左旋转
			if(is_bt_rotationYU)plan_Camera.GetComponent<obj_CamereX1>().fun_rotation(false,false);//上旋转
			if(is_bt_rotationYD)plan_Camera.GetComponent<obj_CamereX1>().fun_rotation(false,true);//下旋转
			if(is_bt_scaleMax)plan_Camera.GetComponent<obj_CamereX1>().fun_scale(true);//远
			if(is_bt_scaleMin)plan_Camera.GetComponent<obj_CamereX1>().fun_scale(false);//近
		}
		//检查状态  1（人物点击状态 和 箭头点击状态）
		if(my_SelectArrow){
			Ray ray=plan_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);//检查鼠标点击
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit)){
				selectObj.GetComponent<OkPfb_Arrow>().bindRotation(hit.point);
			}
		}else if(my_SelectMove){
			
			Ray ray=plan_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);//检查鼠标点击
			// Move mode considers only hits on the object named OKPitchFloor and flattens each to
			// y = 0 before moving the base disc.
			RaycastHit[] hits = Physics.RaycastAll(ray);
			foreach (RaycastHit hit in hits) {
				GameObject hitObj=hit.collider.gameObject;
				 
				if(hitObj.name=="OKPitchFloor"){
				Vector3 hitVector=hit.point;
						hitVector.y=0;
						// The first floor hit after the sentinel only sets the start point; later
						// hits move the disc only after more than 0.5 units, so from (0,0,0) a hit
						// at (0.3,0,0.3), about 0.42 away, does nothing.
						if(my_moveUpAddress==new Vector3(-1,-1,-1)){
							my_moveUpAddress=hitVector;
						}else{
							float moveDistance=Vector3.Distance(hitVector,my_moveUpAddress);//计算两点之间距离
							if(moveDistance>0.5){
								selectBottom.GetComponent<OkPfb_Button>().setPosition(hitVector);
								my_moveUpAddress=hitVector;
							}
						}
					}
				}
			}else{
				//检查状态  2 （人物点击状态 和 箭头点击状态）
				if(Input.GetMouseButton(0)){
					// A hold past 100 ms ends this Update early, so selection happens only at the
					// start of a click, not during a long drag.
					if((System.DateTime.Now-__mouseDownTime).TotalMilliseconds > 100)  return;
					// Also requires 100 ms since the camera's timeEnd; otherwise the press is
					// treated as a camera drag and only logged.
					if((System.DateTime.Now-plan_Camera.GetComponent<obj_CamereX1>().timeEnd).TotalMilliseconds>=100){
						Ray ray=plan_Camera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);//检查鼠标点击
						RaycastHit[] hits = Physics.RaycastAll(ray);
						// Hits are checked in the order RaycastAll returns them, which is not
						// sorted by distance; the first matching player, ok_bottom or Arrow ends
						// the loop.
						foreach (RaycastHit hit in hits) {
							GameObject hitObj=hit.collider.gameObject;
							if(hitObj.tag=="Player"){//控制人物样式
								if(!my_SelectMove){
									myUI_mian.transform.Find("btn_status_move").GetComponent<Image>().sprite=Resources.Load("Images/status_move1",typeof(Sprite)) as Sprite;
									my_SelectMove=true;
									plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false; //阻止镜头中断过渡动画
									// The arrow is created once and then rebound to each newly
									// selected player.
									if(selectObj==null){//箭头显示控制
										selectObj=(GameObject)Instantiate(Resources.Load("OKPrefab/OkTool/OkArrow"));
										selectObj.transform.parent=transform;
									}
									selectObj.GetComponent<OkPfb_Arrow>().bindObj(hitObj);
									selectBottom.GetComponent<OkPfb_Button>().bindObj(hitObj);
								}
								break;
							}else if(hitObj.name=="ok_bottom"){//控制平面样式
								if(!my_SelectMove){
									// Clicking the base disc re-enters move mode only if a player
									// is already bound to it, rebinding that same player.
									if(selectBottom.GetComponent<OkPfb_Button>().bind_Obj!=null){
										myUI_mian.transform.Find("btn_status_move").GetComponent<Image>().sprite=Resources.Load("Images/status_move1",typeof(Sprite)) as Sprite;
										my_SelectMove=true;
										plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false; //阻止镜头中断过渡动画
										selectBottom.GetComponent<OkPfb_Button>().bindObj(selectBottom.GetComponent<OkPfb_Button>().bind_Obj);
									}
								}
								break;
							}else if(hitObj.name=="Arrow"){
								// Arrow rotation is entered only when move mode is off, and
								// setColor(1) highlights the arrow until remove_press dims it back
								// to 0.3.
								if(!my_SelectMove){
									  if(!my_SelectArrow){
										myUI_mian.transform.Find("btn_status_arrow").GetComponent<Image>().sprite=Resources.Load("Images/status_arrow1",typeof(Sprite)) as Sprite;
										my_SelectArrow=true;
										plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus=false; //阻止镜头中断过渡动画
										selectObj.GetComponent<OkPfb_Arrow>().setColor(1);
									}
								}
								break;
							}
						}
					}else{
						Debug.Log("正在拖动");
					}
				}
			}
		}	
	}
}
