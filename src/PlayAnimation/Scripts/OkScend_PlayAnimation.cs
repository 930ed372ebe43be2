/*
 * Loads a character animation from an asset bundle file named by the static fields, places it
 * under this object, and lets the user orbit, zoom, slow down and refocus the camera on it. Start
 * runs in a fixed order: it scales the UI, adds and initialises the API component, configures the
 * camera and button handlers, and then starts the loodFBX coroutine. The coroutine sets my_anim
 * and play_Fbx only when loading succeeds. Until then, the speed and view handlers do nothing.
 * Loading progress, success and numbered errors are all reported through api.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class OkScend_PlayAnimation : MonoBehaviour
{
    /// <summary>
    /// Must be set before Start runs. An empty or whitespace-only value skips loading and reports
    /// error 11.
    /// </summary>
    public static string loodFileName = "";  // 动画文件名
    /// <summary>
    /// Empty or whitespace-only falls back to the default title.
    /// </summary>
    public static string loodFileTitle = "";  // 动画标题

    GameObject plan_Camera;  // 摄象机
    /// <summary>
    /// Created only after the model is instantiated, so it is null whenever my_anim is null.
    /// </summary>
    obj_Play.FBX play_Fbx;  //动画操作类
    GameObject bt_SizeMax;  // 放大按钮
    GameObject bt_SizeMin;  // 缩小按钮
    GameObject bt_Speed;  //速度按钮
    GameObject bt_Shot;  // 视角选择按钮
    /// <summary>
    /// Stays null until loading succeeds, and the speed and view handlers return early while it is
    /// null.
    /// </summary>
    GameObject my_anim;  //加载后的动画

    /// <summary>
    /// Current camera focus in the cycle all, head, spine, foot, ball, then back to all.
    /// </summary>
    obj_Enum.FootBallShot selectShot = obj_Enum.FootBallShot.all;
    Text title;
    OkScend_API api; // api控制器
    public GameObject myUI_mian;

    void Start()
    {
        // Looked up first because uiAuto walks this subtree.
        myUI_mian = transform.Find("uiMain").gameObject;
        // Keeps the shared scale factor at 0.5 or above before every UI size and font is
        // multiplied by it. The raised value stays in the static for later users.
        if (OkUtils_Var.Scale_Num < 0.5f) { OkUtils_Var.Scale_Num = 0.5f;  }
        uiAuto();

        // The component is added here and fetched on the next line, so api is never null for the
        // handlers registered below.
        transform.gameObject.AddComponent<OkScend_API>();
        api = transform.gameObject.GetComponent<OkScend_API>();
        name = "OkScend_PlayAnimation";
        api.API_SetPlayType("OkScend_PlayAnimation");
        plan_Camera = transform.Find("plan_Camera").gameObject;

        bt_SizeMax = myUI_mian.transform.Find("tool/bt_sizemax").gameObject;
        bt_SizeMin = myUI_mian.transform.Find("tool/bt_sizemin").gameObject;
        bt_Speed = myUI_mian.transform.Find("tool/bt_sd").gameObject;
        bt_Shot = myUI_mian.transform.Find("tool/bt_sj").gameObject;
        title = myUI_mian.transform.Find("title/play_title").GetComponent<UnityEngine.UI.Text>();
        if (loodFileTitle.Trim() == "") { title.text = "动画视频"; } else { title.text = loodFileTitle; }
        Eve_TriggerListener.Get(myUI_mian.transform.Find("title/bt_houtui")).onClick = eve_bt_houtuiClick;

        // Camera zoom is limited to 1 to 20 units and starts at 10, and the vertical angle is
        // limited to 3 to 90.
        plan_Camera.AddComponent<obj_CamereX1>();
        plan_Camera.GetComponent<obj_CamereX1>().TargetRotationTo = plan_Camera.transform.position;
        plan_Camera.GetComponent<obj_CamereX1>().DistanceMax = 20;
        plan_Camera.GetComponent<obj_CamereX1>().DistanceMin = 1;
        plan_Camera.GetComponent<obj_CamereX1>().ScalingSpeed = 5;
        plan_Camera.GetComponent<obj_CamereX1>().XRotationSpeed = 150;
        plan_Camera.GetComponent<obj_CamereX1>().YRotationSpeed = 80;
        plan_Camera.GetComponent<obj_CamereX1>().YLimitMax = 90;
        plan_Camera.GetComponent<obj_CamereX1>().YLimitMin = 3;
        plan_Camera.GetComponent<obj_CamereX1>().Distance = 10;

        Eve_TriggerListener.Get(bt_SizeMax).onClick = eve_bt_sizeMax_onclick;
        Eve_TriggerListener.Get(bt_SizeMin).onClick = eve_bt_sizeMin_onclick;
        Eve_TriggerListener.Get(bt_Speed).onClick = eve_Speed;
        Eve_TriggerListener.Get(bt_Shot).onClick = eve_ShotSelect;

        // Initialisation is reported before the loading start, so the two messages arrive in that
        // order.
        api.API_Init();
        if (loodFileName.Trim() != "")
        {
            api.API_LoadingStart();
            var dirPath = sollavo_Tool.Get_DirPath("AnimationData/");
            var loodPath = "file:///" + dirPath + loodFileName + ".assetbundle";
            StartCoroutine(loodFBX(loodPath));
        }
        else
        {
            api.API_Error("11:Animation文件名不能为空");
        }
    }

    void eve_bt_sizeMax_onclick(GameObject go)
    {
        plan_Camera.GetComponent<obj_CamereX1>().fun_scale(true);
    }

    void eve_bt_sizeMin_onclick(GameObject go)
    {
        plan_Camera.GetComponent<obj_CamereX1>().fun_scale(false);
    }
    /// <summary>
    /// Speed steps from 1 to 0.5 to 0.25 to 0.1, and any other current value returns it to 1. Each
    /// step also swaps the button sprite to match.
    /// </summary>
    void eve_Speed(GameObject go)
    {
        if (my_anim == null) return;
        if (play_Fbx.Speed == 1)
        {
            play_Fbx.setSpeed(0.5f);
            bt_Speed.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sd2", typeof(Sprite)) as Sprite;
        }
        else if (play_Fbx.Speed == 0.5f)
        {
            play_Fbx.setSpeed(0.25f);
            bt_Speed.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sd3", typeof(Sprite)) as Sprite;
        }
        else if (play_Fbx.Speed == 0.25f)
        {
            play_Fbx.setSpeed(0.1f);
            bt_Speed.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sd4", typeof(Sprite)) as Sprite;
        }
        else
        {
            play_Fbx.setSpeed(1);
            bt_Speed.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sd1", typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// Each press moves the focus one step through the cycle. Each body part first tries a Players_
    /// child and, if that is absent, falls back to a Bip01 bone at the same place.
    /// </summary>
    void eve_ShotSelect(GameObject go)
    {
        if (my_anim == null) return;
        if (selectShot == obj_Enum.FootBallShot.all)
        {
            selectShot = obj_Enum.FootBallShot.head;
            Transform tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_Head/Players_Head");
            if (tar == null)
            {
                tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_Head/Bip01_HeadNub");
            }
            plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = tar.gameObject;
            bt_Shot.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sj_tou", typeof(Sprite)) as Sprite;
        }
        else if (selectShot == obj_Enum.FootBallShot.head)
        {
            selectShot = obj_Enum.FootBallShot.spine;
            Transform tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Players_Spine");
            if (tar == null)
            {
                tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_R_Thigh");
            }
            plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = tar.gameObject;
            bt_Shot.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sj_yao", typeof(Sprite)) as Sprite;
        }
        else if (selectShot == obj_Enum.FootBallShot.spine)
        {
            selectShot = obj_Enum.FootBallShot.foot;
            Transform tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_R_Thigh/Bip01_R_Calf/Bip01_R_Foot/Players_Foot");
            if (tar == null)
            {
                tar = my_anim.transform.Find("Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_R_Thigh/Bip01_R_Calf/Bip01_R_Foot/Bip01_R_Toe0");
            }
            plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = tar.gameObject;
            bt_Shot.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sj_jiao", typeof(Sprite)) as Sprite;
        }
        else if (selectShot == obj_Enum.FootBallShot.foot)
        {
            selectShot = obj_Enum.FootBallShot.ball;
            Transform tar = my_anim.transform.Find("Bip01/Players_Ball");
            if (tar == null)
            {
                tar = my_anim.transform.Find("Bip01/Bip01_zuqiu");
            }
            plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = tar.gameObject;
            bt_Shot.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sj_qiu", typeof(Sprite)) as Sprite;
        }
        else
        {
            selectShot = obj_Enum.FootBallShot.all;
            plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = my_anim.gameObject;
            bt_Shot.GetComponent<Image>().sprite = Resources.Load("PlayAnimation/Image/atbt_play_sj_all", typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// The back button and the Escape key both end playback through API_Break.
    /// </summary>
    void eve_bt_houtuiClick(GameObject go)
    {
        api.API_Break();
    }

    /// <summary>
    /// Polls the download once per frame and reports progress as a whole percentage, so a progress
    /// of 0.473 is shown as 47%.
    /// </summary>
    IEnumerator loodFBX(string url)
    {
        api.API_Message(url);
        bool isdone = false;
        WWW www = new WWW(url);
        while (true)
        {
            if (www.isDone) isdone = true;
            api.API_Message((www.progress * 100f).ToString("f0") + "%");
            if (!string.IsNullOrEmpty(www.error)) isdone = true;
            // The check for done comes after this wait, so the final progress message is sent and
            // at least one frame passes before the loop exits.
            yield return new WaitForEndOfFrame();
            if (isdone) break;
        }
        if (isdone)
        {
            // A download error ends with error 13 and clears the loading state.
            if (!string.IsNullOrEmpty(www.error))
            {
                api.API_Error("13:加载动画失败" + www.error);
                api.API_LoadingEnd();
            }
            else
            {  
                try
                {
                    // Instantiates the first asset in the bundle as a child of this object. If the
                    // bundle is empty or that asset is not a GameObject, the call throws and is
                    // reported below as error 14.
                    my_anim = (GameObject)UnityEngine.Object.Instantiate(www.assetBundle.LoadAllAssets()[0], transform);
                    // Lifts the model 0.12 units above the origin.
                    my_anim.transform.position = new Vector3(0, 0.12f, 0);

                    // 试试修复加载 Player02 丢失材质的问题
                    try
                    {
                        // Only a direct child named Player02 gets the material from Resources. Any
                        // failure here is swallowed so it cannot abort the load.
                        var ply02 = my_anim.transform.Find("Player02");
                        if (ply02 != null)
                        {
                            ply02.GetComponent<SkinnedMeshRenderer>().material = Resources.Load("Materials/soccer_player", typeof(Material)) as Material;
                        }
                    }
                    catch { }

                    // The player and the camera target are set only after the model exists, and
                    // the camera is marked ready only after it has a target.
                    play_Fbx = new obj_Play.FBX(my_anim);
                    plan_Camera.GetComponent<obj_CamereX1>().TargetRotationToGame = my_anim;
                    plan_Camera.GetComponent<obj_CamereX1>().ReadyStatus = true;

                    api.API_Message("加载成功");
                    api.API_LoadingEnd();
                    // Unload(false) frees the bundle data but keeps the instantiated model alive.
                    www.assetBundle.Unload(false);
                }
                catch(Exception e)
                {
                    // Any failure while building the model ends with error 14, and the loading
                    // state is still cleared.
                    api.API_Error("14:加载动画失败" + e.ToString());                  
                    api.API_LoadingEnd();
                    if (www.assetBundle != null) www.assetBundle.Unload(false);
                }
            }
        }
        else
        {
            api.API_Error("11:加载动画失败");
        }
        // The request is disposed on every path through the coroutine.
        www.Dispose();
    }

    void uiAuto()
    {
        uiAuto(myUI_mian.transform);
    }

    /// <summary>
    /// Scales each descendant recursively by Scale_Num: size, anchored position and, for Text, font
    /// size. For example, a font of 20 at a scale of 0.75 becomes 15. A child without a
    /// RectTransform throws, and the catch then skips both that child and its whole subtree.
    /// </summary>
    void uiAuto(Transform mytf)
    {
        foreach (Transform item in mytf)
        {
            try
            {
                item.GetComponent<RectTransform>().sizeDelta = item.GetComponent<RectTransform>().sizeDelta * OkUtils_Var.Scale_Num;
                item.GetComponent<RectTransform>().anchoredPosition = item.GetComponent<RectTransform>().anchoredPosition * OkUtils_Var.Scale_Num;
                if (item.GetComponent<Text>() != null)
                    item.GetComponent<Text>().fontSize = int.Parse((item.GetComponent<Text>().fontSize * OkUtils_Var.Scale_Num).ToString("f0"));

                uiAuto(item);
            }
            catch { }
        }
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so API_Break runs on each of those
        // frames.
        if (Input.GetKey(KeyCode.Escape))
        {
            api.API_Break();
        }
    }

    void FixedUpdate()
    {

    }

}
