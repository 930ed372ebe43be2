/*
 * Sizes a pitch-markings holder to 270×1×156 at its local origin and places one marking prefab
 * under it, chosen by a style id. Start applies the stored default id "0", which matches no
 * prefab, so nothing shows until set_Style is called with a known id. set_Style replaces any
 * previous marking, and set_Scale resizes only that marking.
 */
using UnityEngine;


public class OkPfb_PitchMarks : MonoBehaviour {
    GameObject ok_GameStyle;
    bool ok_StartStatus = false;

    public string ok_StyleId = "0";  //1.2.3.4.5.6~12

    // Use this for initialization
    void Start ()
    {
	    if(!ok_StartStatus) {
            this.transform.localScale = new Vector3(270, 1, 156);
            this.transform.localPosition = new Vector3(0, 0, 0);

            ok_StartStatus = true;

            // The flag is already set, so this call's own check does not re-enter Start. When
            // set_Style is what triggered Start, this applies the old id first, before the
            // caller's id.
            set_Style(ok_StyleId);
        }
	}

    //風格樣式
    public void set_Style(string texstyleId)
    {
        if (!ok_StartStatus) { Start(); }
        ok_StyleId = texstyleId;
        //風格 1.圓中圓 3.圓 4.三角形 5.方形 6.2方中方 7.4方中方 8.6方中方 9.3等分
        object style = null;
        string path = "OKPrefab/OKPitchMarks/3ds/";
        // Ids 1 and 3 to 9 have prefabs; "2" or any other id leaves style null, which removes the
        // current marking.
        if (texstyleId == "1") style = Resources.Load(path + "PitchMarks");
        else if (texstyleId == "3") style = Resources.Load(path + "PitchMarksCircle");
        else if (texstyleId == "4") style = Resources.Load(path + "PitchMarksTriangle");
        else if (texstyleId == "5") style = Resources.Load(path + "PitchMarksRectangle");
        else if (texstyleId == "6") style = Resources.Load(path + "PitchMarksRectangleIn2");
        else if (texstyleId == "7") style = Resources.Load(path + "PitchMarksRectangleIn4");
        else if (texstyleId == "8") style = Resources.Load(path + "PitchMarksRectangleIn6");
        else if (texstyleId == "9") style = Resources.Load(path + "PitchMarksThirds");

        if (ok_GameStyle != null) Destroy(ok_GameStyle); //換掉之前的樣式
        if (style != null)
        {
            ok_GameStyle = Instantiate((GameObject)style);

            // Scale and position are set before SetParent, which keeps world values by default, so
            // they hold in world space at the moment of parenting.
            ok_GameStyle.transform.localScale = new Vector3(4F, 1F, 4F);
            ok_GameStyle.transform.localPosition = new Vector3(0F, 0F, 0F);

            ok_GameStyle.transform.SetParent(this.transform);

        }
        else ok_GameStyle = null;
    }

    //3D比例
    public void set_Scale(float scale)
    {
        if(!ok_StartStatus) {Start();}
        if (scale <= 0) scale = 1;
        // Multiplies the marking's current scale, so repeated calls compound; non-positive input
        // counts as 1.
        if (ok_GameStyle != null) ok_GameStyle.transform.localScale = ok_GameStyle.transform.localScale * scale;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
