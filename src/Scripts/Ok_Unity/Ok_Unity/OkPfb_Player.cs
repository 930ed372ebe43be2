/*
 * Shows one player model under this object and, during playback, moves it along the path of its
 * matching animation line. set_Player loads the model, set_Position, set_Rotation and set_Scale
 * adjust it, and set_Material stores the player record whose animation fields Update reads, so
 * set_Material must come after set_Player. Once the shared play time reaches the record's start
 * time, Update builds a thinned waypoint list a single time. It then hides the model, moves a
 * temporary proxy object through the waypoints, and on arrival places the model where the proxy
 * stopped and shows it again.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using static Ok_Obj.OBase;

public class OkPfb_Player : MonoBehaviour {

    /// <summary>
    /// The model instance from set_Player; it is null when the id matched no prefab, and the
    /// setters check for that.
    /// </summary>
    GameObject ok_GamePlayer;
    bool ok_StartStatus = false;

    public string ok_PlayerId = "1";  //1.2.3.4.5.6 
    public player ok_PlayerData = new player();
    /// <summary>
    /// A proxy that walks the path while the model is hidden; playerStart creates it and playerStop
    /// destroys it.
    /// </summary>
    GameObject gameMove;

    public line ok_LineData = new line();
    /// <summary>
    /// Set once the path has been built and never reset, so the path is read at most once per
    /// instance.
    /// </summary>
    bool moveStarted = false;
    /// <summary>
    /// Waypoints are stored as boxed Vector3 values and cast back when read.
    /// </summary>
    ArrayList arrPath = new ArrayList();
    /// <summary>
    /// Index of the next waypoint to take; 0 means movement has not begun yet.
    /// </summary>
    int moveId = 0;
    /// <summary>
    /// The current target point; Update also uses it as scratch space while parsing the path.
    /// </summary>
    Vector3 var3Move = new Vector3(0, 0, 0);

    // Use this for initialization
    void Start()
    {
        if (!ok_StartStatus)
        {
            this.transform.localPosition = new Vector3(0, 0, 0);
            ok_StartStatus = true;
        }
    }
    
    ///<summery>
    /// 球員風格樣式
    /// objId＝樣式編號，objName＝球員名子
    ///</summery>
    public void set_Player(string objId, string objName)
    {
        if (!ok_StartStatus) { Start(); }

        ok_PlayerId = objId;

        object player = null;
        string path = "OKPrefab/OkPlayer/3ds/";

        // Ids 11 and 14 share a prefab, as do 16 and 18, while 15 and 17 both become id "17",
        // which gets special scaling and height below.
        if (objId == "1") player = Resources.Load(path + "Player001a");
        else if (objId == "2") player = Resources.Load(path + "Player002a");
        else if (objId == "3") player = Resources.Load(path + "Player003a");
        else if (objId == "4") player = Resources.Load(path + "Player004a");
        else if (objId == "5") player = Resources.Load(path + "Player005a");
        else if (objId == "6") player = Resources.Load(path + "Player006a");
        else if (objId == "7") player = Resources.Load(path + "Player007a");
        else if (objId == "8") player = Resources.Load(path + "Player008a");
        else if (objId == "9") { player = Resources.Load(path + "Player009a"); }
        else if (objId == "10") player = Resources.Load(path + "Player010a");
        else if (objId == "11" || objId == "14") player = Resources.Load(path + "Player011a");
        else if (objId == "12") player = Resources.Load(path + "Player012a");
        else if (objId == "13") player = Resources.Load(path + "Player013a");
        else if (objId == "15" || objId == "17")
        {
            ok_PlayerId = "17";
            player = Resources.Load(path + "Player014a");
        }
        else if (objId == "16" || objId == "18") player = Resources.Load(path + "Player015a");
        // An id with no prefab leaves ok_GamePlayer null, and the later setters then do nothing.
        if (player != null)
        {
            ok_GamePlayer = Instantiate((GameObject)player);
            ok_GamePlayer.transform.SetParent(this.transform);

            MeshCollider mc = ok_GamePlayer.GetComponent<MeshCollider>();
            // Adds a MeshCollider when the prefab does not already have one.
            if (mc == null) ok_GamePlayer.AddComponent<MeshCollider>();

            ok_GamePlayer.name = objName;
            ok_GamePlayer.tag = "Player";
            // Id 17 models are enlarged six times; the others keep their prefab scale.
            if (ok_PlayerId == "17") ok_GamePlayer.transform.localScale = ok_GamePlayer.transform.localScale * 6.0f;
            else ok_GamePlayer.transform.localScale = ok_GamePlayer.transform.localScale * 1.0f;
   
        }
        else ok_GamePlayer = null;
    }

    //位置
    public void set_Position(Vector3 position)
    {
        if (!ok_StartStatus) { Start(); }

        if (ok_GamePlayer != null)
        {
            if (ok_PlayerId == "17")
            {
                // Id 17 models sit 60 units higher than the requested position.
                position.y = position.y + 60;
                ok_GamePlayer.transform.localPosition = position;
            }
            else ok_GamePlayer.transform.localPosition = position;
        }
    }
    public void set_Rotation(float rotationY)
    {
        if (!ok_StartStatus) { Start(); }

        if (ok_GamePlayer != null) OkUtils_Tool.set_Rotation(ok_GamePlayer, rotationY);
    }
    //3D比例
    public void set_Scale(float scale)
    {
        if (!ok_StartStatus) { Start(); }
        // Multiplies the current scale, so repeated calls compound.
        if (ok_GamePlayer != null) ok_GamePlayer.transform.localScale = ok_GamePlayer.transform.localScale * scale;
        
    }

    //設定材質貼圖
    public void set_Material(player okPlayer, kit okKit)
    {
        // Stored so that Update can read the animation fields from it.
        ok_PlayerData = okPlayer;

        OkUtils_Material.mate_Player(ok_GamePlayer, okPlayer, okKit);
        Debug.Log(ok_PlayerData._flipH);
        // Mirrors the model by negating its x scale, but only when the flag is exactly "TRUE".
        if (ok_PlayerData._flipH == "TRUE")
        {
            Vector3 flipV3 = ok_GamePlayer.transform.localScale;
            flipV3.x = -flipV3.x;
            ok_GamePlayer.transform.localScale = flipV3;
        }
    }

    //檢查選手的動畫
    void Update()
    {
        // Nothing moves once the shared play time reaches 5.1.
        if (OkScend_PlayTool.okPlayTime >= 5.1) return; //超過五秒則跳回

        if (ok_PlayerData._animObjectId == null) return;

        if (OkScend_PlayTool.loodStatus) //載入狀態
        {
            if (!moveStarted)
            {
                // The start time is 5 times _animTimeFrom, so a value of 0.4 starts the move at
                // play time 2.0.
                if (5f * float.Parse(ok_PlayerData._animTimeFrom, CultureInfo.InvariantCulture) <= OkScend_PlayTool.okPlayTime)
                {
                    // Set before the search, so if no line matches, arrPath stays empty and the
                    // player never moves.
                    moveStarted = true;
                    // Only the first line on the current screen with the same animation id is
                    // used.
                    foreach (var okLine in OkScend_PlayTool.okPlan.screenLines[OkScend_PlayTool.okScreen._screenId])
                    {
                        if (okLine._animObjectId == ok_PlayerData._animObjectId)
                        {
                            ok_LineData = okLine;
                            // Removes the command tokens so the rest reads as x|y|z triples.
                            string[] okPath = okLine._pathData.Replace("C|", "").Replace("M|", "").Replace("L|", "").Split('|');
                            Vector3 tempV3 = new Vector3(0, 0, 0);
                            for (int i = 0; i < okPath.Length; i++)
                            {
                                //derive point(x,y,z)
                                var3Move.x = float.Parse(okPath[i], CultureInfo.InvariantCulture);
                                i++;
                                var3Move.y = float.Parse(okPath[i], CultureInfo.InvariantCulture);
                                i++;
                                var3Move.z = float.Parse(okPath[i], CultureInfo.InvariantCulture);
                                //remove the repeating 3D points = reduce move step for smooth moving
                                try{
                                    float dis = Vector3.Distance(tempV3, var3Move);
                                    // Keeps a point only if it is more than 50 units from the last
                                    // kept point, and always keeps the first point. For example,
                                    // (0,0,0),(30,0,0),(80,0,0),(100,0,0) keeps only (0,0,0) and
                                    // (80,0,0).
                                    if (Mathf.Abs(dis) > 50f)
                                    {
                                        tempV3 = var3Move;
                                        arrPath.Add(var3Move);
                                    }
                                    else {
                                        if (arrPath.Count <= 0) {
                                            tempV3 = var3Move;
                                            arrPath.Add(var3Move);
                                        }
                                    }
                                }catch{}
                            }
                            Debug.Log(okLine._pathData);
                            break;
                        }
                    }
                }
            }
        }
        if (moveStarted && arrPath.Count > 0) //路徑沒有點則不移動
        {
            //Ready = idle
            if (moveId == 0)
            { //置換要移動的榜定點gameMove為起始位置 
                // Swaps in the proxy at the model's position and targets the first waypoint;
                // moveId becomes 1, so this runs only once.
                playerStart();
                //Run,Walk = move
                var3Move = (Vector3)arrPath[moveId];
                moveId++;
            }

            if (gameMove != null)
            {
                // MoveTowards lands exactly on the target once it is in reach, so this equality
                // marks arrival and moves on to the next waypoint or stops.
                if (gameMove.transform.position == var3Move)
                {
                    if (moveId < arrPath.Count) //還有移動點
                    {
                        var3Move = (Vector3)arrPath[moveId];
                        moveId++;
                    }
                    else playerStop();
                }
                else
                {
                    Vector3 _rotationToTarget = var3Move - gameMove.transform.position;

                    Quaternion fixRotation = Quaternion.LookRotation(_rotationToTarget);

                    // Quaternion.Lerp clamps t to 1, so the proxy turns to face its target at
                    // once.
                    gameMove.transform.rotation = Quaternion.Lerp(gameMove.transform.rotation, fixRotation, 1.0f * 1000f);

                    // Speed comes from the path size and the animation window. For example, with
                    // count_Distance returning 2330, from 0.2, to 0.6 and 10 waypoints, movePerSec
                    // is 2.0-0.25=1.75 and the speed is 500*5/1.75≈1428.6 units per second.
                    float moveSpeed = OkUtils_Tool.count_Distance(arrPath) / 2330f * 500f;
                    double movePerSec = 5.0 * (double.Parse(ok_PlayerData._animTimeTo, CultureInfo.InvariantCulture) - double.Parse(ok_PlayerData._animTimeFrom, CultureInfo.InvariantCulture));
                    movePerSec -= arrPath.Count * 0.025;
                    moveSpeed = moveSpeed * (float)(5.0 / movePerSec);
                    gameMove.transform.position = Vector3.MoveTowards(gameMove.transform.position, var3Move, Time.deltaTime * moveSpeed);
                }

                
            }


        }

    }

    private void playerStart()
    {
        // The proxy starts at the model's world position with a scale of 90, and the model stays
        // hidden until playerStop.
        gameMove = (GameObject)Instantiate(Resources.Load("OKPrefab/OkPlayer/OkMove/OkMove"));
        gameMove.transform.localScale = new Vector3(90,90,90);
        gameMove.transform.position = ok_GamePlayer.transform.position;

        ok_GamePlayer.SetActive(false);
    }
    private void playerMove()
    {
        Quaternion fixRotation = Quaternion.LookRotation(gameMove.transform.position - ok_GamePlayer.transform.position);
        gameMove.transform.rotation = Quaternion.Lerp(gameMove.transform.rotation, fixRotation, 1.0f * 1000f);
        gameMove.transform.position = Vector3.MoveTowards(gameMove.transform.position, new Vector3(0, 0, 0), Time.deltaTime * 150f);
    }

    private void playerStop()
    {
        // Places the model where the proxy stopped before showing it. Unity treats the destroyed
        // proxy as null from the next frame on, so Update stops moving.
        ok_GamePlayer.transform.position = gameMove.transform.position;
        ok_GamePlayer.SetActive(true);
        Destroy(gameMove);
    }

    
}
