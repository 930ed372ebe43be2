/*
 * Builds scene objects from the records of a plan. Each create method loads a prefab from
 * Resources under the given parent, fills the prefab's component from the record's fields, and
 * returns the new object. Coordinates and angles arrive as strings and are parsed with the
 * invariant culture, so they must use a decimal point whatever the device's locale. Kits and line
 * library entries come from the shared OkScend_PlayTool.okPlan.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 按方案数据生成场上物件
/// </summary>
public class OkUtils_Plan
{
    #region 器材
    public static GameObject equipment_create(Ok_Obj.OBase.equipment v, Transform parent, Transform ui)
    {
        GameObject go = __create("OKPrefab/OkEquipment/OkEquipment", parent);
        OkPfb_Equipment my_pfb = go.GetComponent<OkPfb_Equipment>();
        my_pfb.set_Equipment(v._equipmentLibraryId, v._myid);
        // float.Parse throws on an empty or malformed value. Each record therefore needs _x, _y,
        // _z and _rotationY filled in, with no default as the camera helper has.
        my_pfb.set_Position(new Vector3(float.Parse(v._x, CultureInfo.InvariantCulture), float.Parse(v._y, CultureInfo.InvariantCulture), float.Parse(v._z, CultureInfo.InvariantCulture)));
        my_pfb.set_Rotation(float.Parse(v._rotationY, CultureInfo.InvariantCulture));
        my_pfb.set_Material(v);
        if (!string.IsNullOrEmpty(v._pathData)) my_pfb.set_PathPosition(v);
        return go;
    }
    #endregion

    #region 球员
    public static GameObject player_create(Ok_Obj.OBase.player v, OkScend_API api, Transform parent, string name)
    {
        GameObject go = __create("OKPrefab/OkPlayer/OkPlayer", parent);
        if (!string.IsNullOrEmpty(name)) go.name = name;
        OkPfb_Player my_pfb = go.GetComponent<OkPfb_Player>();
        my_pfb.set_Player(v._playerLibraryId, v._myid);
        my_pfb.set_Position(new Vector3(float.Parse(v._x, CultureInfo.InvariantCulture), float.Parse(v._y, CultureInfo.InvariantCulture), float.Parse(v._z, CultureInfo.InvariantCulture)));
        my_pfb.set_Rotation(float.Parse(v._rotationY, CultureInfo.InvariantCulture));
        my_pfb.set_Material(v, OkScend_PlayTool.okPlan.Get_kit(v));
        return go;
    }
    #endregion

    #region 文字
    public static GameObject text_create(Ok_Obj.OBase.text v, Transform parent)
    {
        GameObject go = __create("OKPrefab/OkText/OkText", parent);
        OkPfb_Text my_pfb = go.GetComponent<OkPfb_Text>();
        my_pfb.set_TextInfo(v._textContent);
        if (!string.IsNullOrEmpty(v._textContent2)) my_pfb.set_TextInfo1(v._textContent2);
        my_pfb.set_Position(new Vector3(float.Parse(v._x, CultureInfo.InvariantCulture), float.Parse(v._y, CultureInfo.InvariantCulture), float.Parse(v._z, CultureInfo.InvariantCulture)));
        my_pfb.set_Style(v._textStyle);
        return go;
    }
    #endregion

    #region 线条 / 区域
    public static GameObject line_create(Ok_Obj.OBase.line v, Transform parent)
    {
        Ok_Obj.OBase.lines_library lb = OkScend_PlayTool.okPlan.Get_lines_library(v);
        string _type = v._lineType;
        // A line type of "-1" means the library entry's type is used. The result "0" or "1" builds
        // a line prefab, and any other value builds a rectangle.
        if (_type == "-1") _type = lb._lineType;

        GameObject go;
        if (_type == "0" || _type == "1")
        {
            go = __create("OKPrefab/OkLine/OkLine", parent);
            go.GetComponent<OkPfb_Line>().set_Line(v, lb);
        }
        else
        {
            go = __create("OKPrefab/OkLine/OkRectangle", parent);
            go.GetComponent<OkPfb_Rectangle>().set_Rectangle(v, lb);
        }
        return go;
    }
    #endregion

    #region 场地
    public static GameObject pitch_create(Ok_Obj.OBase.screen v, Transform parent)
    {
        GameObject go = __create("OKPrefab/OKPitchFloor/OKPitchFloor", parent);
        go.name = "OKPitchFloor";
        go.GetComponent<OkPfb_PitchFloor>().set_Texture(v._pitchFloorId);
        // The pitch marks are created under the same parent as the floor but are not returned, so
        // the caller holds only the floor object.
        __create("OKPrefab/OKPitchMarks/OKPitchMarks", parent).GetComponent<OkPfb_PitchMarks>().set_Style(v._pitchMarksId);
        return go;
    }
    #endregion

    static GameObject __create(string path, Transform parent)
    {
        GameObject go = GameObject.Instantiate(Resources.Load(path)) as GameObject;
        // Passing false keeps the prefab's local position, rotation and scale relative to the new
        // parent, rather than keeping its world placement.
        go.transform.SetParent(parent, false);
        return go;
    }
}
