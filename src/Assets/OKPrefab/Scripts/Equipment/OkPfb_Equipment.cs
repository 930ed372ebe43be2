/*
 * Spawns one piece of training equipment as a child of this object from a numeric id, then places,
 * turns, scales, colors and shows it. set_Equipment maps the id to a prefab under Resources,
 * instantiates it into ok_GameEquipment and applies per-id scale and material adjustments. The
 * other setters then act on that child, and most of them do nothing while it is null. Each public
 * setter except set_Material and set_ShowStatus runs Start first if it has not yet run, so those
 * calls work before Unity's own Start. set_PathPosition repeats the whole spawn sequence to lay
 * copies along a straight line.
 */
using UnityEngine;
using System.Globalization;
using static Ok_Obj;
public class OkPfb_Equipment : MonoBehaviour
{
    //子物体的物体
    protected GameObject ok_GameEquipment;
    /// <summary>
    /// Guards the one-time reset in Start, which the setters may call before Unity does.
    /// </summary>
    protected bool ok_StartStatus = false;//初始化状态
	
    //装备Id
    public string ok_EquipmentId = "";

    #region 初始化设置
    protected void Start()
    {
        if (!ok_StartStatus)
        {
            // Puts this holder at its parent's origin once, so the child's local positions set
            // later are measured from that point.
            transform.localPosition = new Vector3(0, 0, 0);//位置方便查看管理
            ok_StartStatus = true;
        }
    }
    #endregion

    #region 设置装备
    public void set_Equipment(string objId, string objName)
    {
        if (!ok_StartStatus)
            Start();

        ok_EquipmentId = objId;

        System.Object pfb = null;
        string path = "OKPrefab/OkEquipment/";
        // Ids with no branch here, such as "17", leave pfb null, so ok_GameEquipment becomes null
        // and the position, rotation, scale and show setters skip; ids 9 and 18 load the same goal
        // prefab and differ only in scale.
        if (objId == "1")
            pfb = Resources.Load(path + "OkFlag/OkFlag");
        else if (objId == "2")
            pfb = Resources.Load(path + "OkFootball/OkFootball");
        else if (objId == "3")
            pfb = Resources.Load(path + "OkSoccerCone/OkSoccerCone");
        else if (objId == "4")
            pfb = Resources.Load(path + "OkLadder/OkLadder");
        else if (objId == "5")
            pfb = Resources.Load(path + "OkHurdle/OkHurdle");
        else if (objId == "6")
            pfb = Resources.Load(path + "OkSoccerDisc/OkSoccerDisc");
        else if (objId == "7")
            pfb = Resources.Load(path + "OkPole/OkPole");
        else if (objId == "8")
            pfb = Resources.Load(path + "OkMannequin/OkMannequin");
        else if (objId == "9")
            pfb = Resources.Load(path + "OkGoal/OkGoal");
        else if (objId == "10")
            pfb = Resources.Load(path + "OkMiniGoal/OkMiniGoal");
        else if (objId == "11")
            pfb = Resources.Load(path + "OkPassingArc/OkPassingArc");
        else if (objId == "12")
            pfb = Resources.Load(path + "OkBalanceBall/OkBalanceBall");
        else if (objId == "13")
            pfb = Resources.Load(path + "OkLargeHurdle/OkLargeHurdle");
        else if (objId == "14")
            pfb = Resources.Load(path + "OkReboundBoard1/OkReboundBoard1");
        else if (objId == "15")
            pfb = Resources.Load(path + "OkReboundBoard2/OkReboundBoard2");
        else if (objId == "16")
            pfb = Resources.Load(path + "OkAgilityCones/OkAgilityCones");
        else if (objId == "18")
            pfb = Resources.Load(path + "OkGoal/OkGoal");
        else if (objId == "24")
            pfb = Resources.Load(path + "OkTyre/OkTyre");
        else if (objId == "31")
            pfb = Resources.Load(path + "OkFlatDiscMarker/OkFlatDiscMarker");
        else if (objId == "32")
            pfb = Resources.Load(path + "OkFlatShoeLeft/OkFlatShoeLeft");
        else if (objId == "33")
            pfb = Resources.Load(path + "OkFlatShoeRight/OkFlatShoeRight");
        

        if (pfb != null)
        {
            // The new child replaces the reference in ok_GameEquipment, but an earlier child is
            // not destroyed here, so each call adds another copy under this object.
            ok_GameEquipment = GameObject.Instantiate((GameObject)pfb);
            ok_GameEquipment.transform.SetParent(transform);
            ok_GameEquipment.name = objName;

            init_Scale();
            init_Mate();
        }
        else ok_GameEquipment = null;
    }
    void init_Mate()
    {
        // Ids 32 and 33 get their left and right shoe-print materials from Resources in place of
        // the prefab's material.
        if(ok_EquipmentId == "32")//鞋印素材
        {
                ok_GameEquipment.GetComponent<MeshRenderer>().material = Resources.Load("OKPrefab/OkEquipment/OkFlatShoeLeft/Material/Ok_MateFlatShoeLeft", typeof(Material)) as Material;
        }
        if (ok_EquipmentId == "33")//鞋印素材
        {
            ok_GameEquipment.GetComponent<MeshRenderer>().material = Resources.Load("OKPrefab/OkEquipment/OkFlatShoeRight/Material/Ok_MateFlatShoeRight", typeof(Material)) as Material;
        }
    }
    /// <summary>
    /// Listed ids get a fixed local scale, id 18 instead scales the prefab's own size by 0.65, and
    /// every id, listed or not, is then multiplied by 1.2; e.g. id 3 ends at 6 × 1.2 = 7.2 on each
    /// axis, id 18 at 0.78 of the prefab size, and id 2 at 1.2 of it.
    /// </summary>
    void init_Scale()
    {
        //3肥皂头型号过小需要放大
        if (ok_EquipmentId == "3")
            ok_GameEquipment.transform.localScale = new Vector3(6, 6, 6);
        //5跨栏型号过大需要缩小
        if (ok_EquipmentId == "5")
            ok_GameEquipment.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        //6飞碟型号过大需要缩小
        if (ok_EquipmentId == "6")
            ok_GameEquipment.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        //7杆需要调整高度
        if (ok_EquipmentId == "7")
            ok_GameEquipment.transform.localScale = new Vector3(1, 0.8f, 1);

        //9足球球门型号过小需要放大
        if (ok_EquipmentId == "9")
            ok_GameEquipment.transform.localScale = new Vector3(1.5f, 1.5f, 1f);

        //9足球五人制球门
        if (ok_EquipmentId == "9")
            ok_GameEquipment.transform.localScale = new Vector3(1.3f, 1.4f, 1f);
        //12平衡球需要调整高度和半径
        if (ok_EquipmentId == "12")
            ok_GameEquipment.transform.localScale = new Vector3(10, 0.5f, 10);

        //13高栏架型号小需要调正
        if (ok_EquipmentId == "13")
            ok_GameEquipment.transform.localScale = new Vector3(0.5f, 2f, 1f);
        //14反弹板2 型号过小需要放大
        if (ok_EquipmentId == "14")
            ok_GameEquipment.transform.localScale = new Vector3(20f, 20f, 20f);
        //15 反弹板3  型号过小需要放大
        if (ok_EquipmentId == "15")
            ok_GameEquipment.transform.localScale = new Vector3(20f, 20f, 20f);
        //16敏捷圈型号过小需要放大
        if (ok_EquipmentId == "16")
            ok_GameEquipment.transform.localScale = new Vector3(6, 6, 6);
        //18五人制球门
        if (ok_EquipmentId == "18")
            ok_GameEquipment.transform.localScale = ok_GameEquipment.transform.localScale * 0.65f;
        //24轮胎
        if (ok_EquipmentId == "24")
            ok_GameEquipment.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        //31平面标志盘
        if (ok_EquipmentId == "31")
            ok_GameEquipment.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        //统一放大 1.2
        ok_GameEquipment.transform.localScale = ok_GameEquipment.transform.localScale * 1.2f;
    }
    #endregion
    #region 设置位置 
    public void set_Position(Vector3 position)
    {
        if (!ok_StartStatus)
            Start();

        if (ok_GameEquipment != null)
        {
            //统一调整
            if (ok_EquipmentId == "2")
            {
                // Id 2 is lifted 12 units above the requested local height; every other id uses
                // the position as given.
                position.y = position.y + 12;
                ok_GameEquipment.transform.localPosition = position;
            }
            else//默认
                ok_GameEquipment.transform.localPosition = position;
        }
    }
    
    /// <summary>
    /// 设置路径位置
    /// </summary>
    public void set_PathPosition(OBase.equipment equipment)
    {
        if (!ok_StartStatus)
            Start();

        // Needs a spawned child and non-empty path text. The absolute value of the last
        // '|'-separated field is the path length, and a field that is not an invariant-culture
        // number makes float.Parse throw.
        if (ok_GameEquipment!=null && equipment._pathData != "")
        {
            string[] PathPoint = equipment._pathData.Split('|');//分割路径数据

            float distance = Mathf.Abs(float.Parse(PathPoint[PathPoint.Length - 1], CultureInfo.InvariantCulture));
            // Each pass after the first spawns a new copy (the first reuses the existing child),
            // resets its position, rotation and material, and moves it i × 80 units along its own
            // forward axis; earlier copies stay as children. The loop stops at the first copy at
            // least the path length away, or after 1000 copies; e.g. a length of 250 gives copies
            // at 0, 80, 160, 240 and 320, five in all.
            for (int i = 0; i < 1000; i++)
            {
                if (i > 0) set_Equipment(equipment._equipmentLibraryId, equipment._myid);//设置装备,起点沿用已有的
                set_Position(new Vector3(float.Parse(equipment._x, CultureInfo.InvariantCulture), float.Parse(equipment._y, CultureInfo.InvariantCulture), float.Parse(equipment._z, CultureInfo.InvariantCulture)));
                set_Rotation(float.Parse(equipment._rotationY, CultureInfo.InvariantCulture));
                set_Material(equipment);

                ok_GameEquipment.transform.Translate(Vector3.forward * i*80);

                // The distance runs from the copy's world position to the start coordinates as
                // parsed from the equipment data.
                float _round = Vector3.Distance(ok_GameEquipment.transform.position, 
                    new Vector3(float.Parse(equipment._x, CultureInfo.InvariantCulture), float.Parse(equipment._y, CultureInfo.InvariantCulture), float.Parse(equipment._z, CultureInfo.InvariantCulture)));

                if (_round >= distance)
                {
                    break;
                }
            }
        }
    }
    #endregion
    #region 设置旋转 
    public void set_Rotation(float rotationY)
    {
        if (!ok_StartStatus)
            Start();


        if (ok_GameEquipment != null)
        {
            // Ids 1, 14, 15 and 16 use the two-angle form of OkUtils_Tool.set_Rotation with fixed
            // offsets added to rotationY (-180 for 1, -90 with a first value of 90 for 14 and 15,
            // none for 16); all other ids use the one-angle form.
            if (ok_EquipmentId == "1")//1旗帜需要做旋转 0 90
                OkUtils_Tool.set_Rotation(ok_GameEquipment, 0, -180 + rotationY);
            else if (ok_EquipmentId == "14")
                OkUtils_Tool.set_Rotation(ok_GameEquipment, 90, -90 + rotationY);
            else if (ok_EquipmentId == "15")
                OkUtils_Tool.set_Rotation(ok_GameEquipment, 90, -90 + rotationY);
            else if (ok_EquipmentId == "16")
                OkUtils_Tool.set_Rotation(ok_GameEquipment, 0, rotationY);
            else //默认
                OkUtils_Tool.set_Rotation(ok_GameEquipment, rotationY);
        }

    }
    #endregion
    #region 设置缩放
    public void set_Scale(float scale)
    {
        if (!ok_StartStatus) Start();

        // Multiplies the current scale, so repeated calls compound; e.g. 2 and then 0.5 return to
        // the size set by init_Scale.
        if(ok_GameEquipment != null)
            ok_GameEquipment.transform.localScale = ok_GameEquipment.transform.localScale * scale;
    }
	#endregion
    #region 设置材质
    /// <summary>
    /// Ids 3, 4, 16 and 31 color only the named child meshes, ids 1 and 7 have their own helpers,
    /// and ids with no branch, such as 2, 9, 10, 18 and 24, keep the prefab's look.
    /// </summary>
    public void set_Material(OBase.equipment equipment)
    {
        //1旗杆
        if (ok_EquipmentId == "1")
        {
            OkUtils_Material.mate_Flag(ok_GameEquipment,equipment);
        }
        else if (ok_EquipmentId == "3")  //3肥皂头
        {
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Box001");
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Cylinder002");
        }
        else if (ok_EquipmentId == "4")  //4梯子
        {
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "ropes");
        }
        else if (ok_EquipmentId == "5")//5跨栏
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "6")//6飞碟
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "7")  //7杆
        {
            OkUtils_Material.mate_Pole(ok_GameEquipment,equipment);
        }
        else if (ok_EquipmentId == "8")//8假人
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "11")//11传球区
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "12")//12平衡球
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "13")//13高栏架
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "14")//14反弹板2
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "15")//15反弹板3
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        else if (ok_EquipmentId == "16")//16敏捷圈
        {      
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Box001");
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Box002");
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Cylinder002");
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Cylinder004");
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "Cylinder005");
        }

        //31平面标志盘
        if (ok_EquipmentId == "31")
            OkUtils_Material.mate_Layer(ok_GameEquipment, equipment, "mesh");
        //32 33鞋印素材
        if (ok_EquipmentId == "32")
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
        if (ok_EquipmentId == "33")
            OkUtils_Material.mate_Ordinary(ok_GameEquipment, equipment);
    }
	#endregion
    #region 设置显示状态
    public void set_ShowStatus(bool status)
    {
        // Shows or hides only the spawned child and leaves this holder active.
        if (ok_GameEquipment != null)
            ok_GameEquipment.SetActive(status);
    }
	#endregion

    void Update()
    {
    }
}
