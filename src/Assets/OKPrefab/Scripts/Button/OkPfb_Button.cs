/*
 * Draws a ground marker under whichever object is bound and highlights that object. Start
 * instantiates the marker prefab as a child and makes sure it has a MeshCollider. bindObj then
 * restores the previously bound object's original material, puts a light-shader material in front
 * of the new object's material, and moves the marker under it at y = 0. setColor and setPosition
 * act only once both the marker and a bound object exist.
 */
using UnityEngine;

public class OkPfb_Button : MonoBehaviour
{
	//当前绑定的游戏物体
    GameObject gameObj;
    
    //外部调用绑定游戏物体
    public GameObject bind_Obj = null;

    /// <summary>
    /// Set when a newly bound object should get the two-material highlight, and cleared as soon as
    /// bindObj applies it.
    /// </summary>
    private bool __isYinying = false;

    protected void Start()
    {
        //加载影子
        gameObj = (GameObject)GameObject.Instantiate(Resources.Load("OKPrefab/OkTool/3ds/bottom"));
        gameObj.transform.parent = transform;
        gameObj.name = "ok_bottom";
        //添加碰撞
        MeshCollider mesh = gameObj.GetComponent<MeshCollider>();
        if (mesh == null)
             gameObj.AddComponent<MeshCollider>();
    }
    /// <summary>
    /// 绑定游戏物体
    /// </summary> 
    public void bindObj(GameObject game)
    {
        // Rebinding an object with the same name skips both the restore and the highlight, so its
        // material array is not wrapped twice and only the marker moves.
        if (bind_Obj != null)
        {
            if(game.name != bind_Obj.name)
            {
                //写入原始材质球(没换成透明材质球的不用还原)
                try
                {
                    Material[] b = new Material[1];
                    // Index 1 holds the original material kept by the previous highlight; any
                    // error, such as a renderer with only one material, is swallowed and that
                    // object keeps what it has.
                    b[0] = bind_Obj.GetComponent<MeshRenderer>().materials[1];
                    bind_Obj.GetComponent<MeshRenderer>().materials = b;
                }
                catch
                {
                }

                bind_Obj = game;
                __isYinying = true;
            }
        }
        else
        {
            bind_Obj = game; 
            __isYinying = true;
        }

        if (__isYinying)
        {
            __isYinying = false;
            //将点击的物体材质球 转换为透明材质球
            try
            {
                Material[] aa = new Material[2];
                aa[1] = bind_Obj.GetComponent<MeshRenderer>().material;
                // Index 0 gets a new material built from the light shader, while index 1 keeps the
                // object's own material so the restore step can recover it.
                aa[0] = new Material(Resources.Load<Shader>("Shader/Custom_LightShader"));
                bind_Obj.GetComponent<MeshRenderer>().materials = aa;
            }
            catch
            {
            }
        }
        //确定位置
        Vector3 v = bind_Obj.transform.position;
        v.y = 0;
        // gameObj is created in Start, so bindObj needs Start to have run first.
        gameObj.transform.position = v;

        setColor(1f);
    }

    public void setColor(float _a)
    {
        if (bind_Obj != null && gameObj != null)//有绑定游戏物体
        {
            Color v4 = gameObj.GetComponent<MeshRenderer>().material.color;
            v4.a = _a;
            gameObj.GetComponent<MeshRenderer>().material.color = v4;
        }
    }

    public void setPosition(Vector3 _v3)
    {
        if (bind_Obj != null && gameObj != null)//有绑定游戏物体
        {
            // The marker stays on the ground plane while the bound object keeps its own height;
            // e.g. (5, 3, 2) with the object at y 7 puts the marker at (5, 0, 2) and the object at
            // (5, 7, 2).
            _v3.y = 0;
            gameObj.transform.position = _v3;
            _v3.y = bind_Obj.transform.position.y;
            bind_Obj.transform.position = _v3;
        }
    }
	void Update () {

        if (bind_Obj != null && gameObj != null)//有绑定游戏物体
        {
        }
	}
}
