/*
 * Turns a line record into a flat, tinted quad on this object's mesh. The public set_Rectangle
 * takes the path's last two x|y|z triples as opposite corners and passes them to the private
 * overload, which builds the four-vertex mesh. It then sets a color with alpha 0.3 and names the
 * object after the line id.
 */
using UnityEngine;
using System.Globalization;

public class OkPfb_Rectangle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    //矩形
    public void set_Rectangle(Ok_Obj.OBase.line okLine, Ok_Obj.OBase.lines_library lineLB)
    {
        // The last triple becomes ver1 and the one before it ver4; a path with fewer than six
        // tokens throws here.
        string[] okPath = okLine._pathData.Split('|');
        Vector3[] linePoints = new Vector3[]{
                    new Vector3(float.Parse(okPath[okPath.Length-3], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-2], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-1], CultureInfo.InvariantCulture)),
                    new Vector3(float.Parse(okPath[okPath.Length-6], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-5], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-4], CultureInfo.InvariantCulture))};

        //設定大小
        set_Rectangle(linePoints[0], linePoints[1]);

        //設定顏色
        Color colorTemp = OkUtils_Tool.get_Color(lineLB._lineColor);
        // Starts from the library color and uses the line's own color unless that is "-1".
        if (okLine._lineColor != "-1") colorTemp = OkUtils_Tool.get_Color(okLine._lineColor);
        // The alpha is always forced to 0.3, whichever color was chosen.
        colorTemp.a = 0.3f;
        this.gameObject.GetComponent<MeshRenderer>().material.color = colorTemp;

        this.gameObject.name = okLine._myid;
    }

    //設定長寬大小
    void set_Rectangle(Vector3 ver1, Vector3 ver4)
    {
        MeshFilter filter = this.gameObject.GetComponent<MeshFilter>();
        MeshRenderer mr = this.gameObject.GetComponent<MeshRenderer>();

        Vector3[] verticesBG = new Vector3[4];
        // The other two corners mix the x of one corner with the z of the other, at y 0. For
        // example, ver1 (0,0,0) and ver4 (100,0,50) give ver2 (0,0,50) and ver3 (100,0,0).
        Vector3 ver2 = new Vector3(ver1.x, 0, ver4.z);
        Vector3 ver3 = new Vector3(ver4.x, 0, ver1.z);
        //x y z
        verticesBG[0] = (ver1);
        verticesBG[1] = (ver2);
        verticesBG[2] = (ver3);
        verticesBG[3] = (ver4);

        // The two triangles share the edge from ver2 to ver3, which together covers the whole
        // rectangle.
        int[] trianglesBG = new int[] { 
                        0, 1, 2,   
                        3, 2, 1 };

        // Every vertex gets the same normal along -z.
        Vector3[] normalsBG = new Vector3[4];
        normalsBG[0] = new Vector3(0, 0, -5);
        normalsBG[1] = new Vector3(0, 0, -5);
        normalsBG[2] = new Vector3(0, 0, -5);
        normalsBG[3] = new Vector3(0, 0, -5);

        Vector2[] BGUVs = new Vector2[4];
        BGUVs[0] = new Vector2(0, 0);
        BGUVs[1] = new Vector2(1, 0);
        BGUVs[2] = new Vector2(1, 1);
        BGUVs[3] = new Vector2(0, 1);

        Mesh meshBG = new Mesh();
        // DontSave keeps this generated mesh from being saved with the scene.
        meshBG.hideFlags = HideFlags.DontSave;
        meshBG.vertices = verticesBG;
        meshBG.triangles = trianglesBG;
        meshBG.uv = BGUVs;
        meshBG.normals = normalsBG;
        filter.mesh = meshBG;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
