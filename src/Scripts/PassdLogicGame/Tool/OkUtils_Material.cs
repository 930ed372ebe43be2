/*
 * Applies colors from equipment and player records to the materials of Unity objects. Each method
 * takes the target object and a record, finds a MeshRenderer on the object itself or on a named
 * child, and writes either one color or several shader color properties. A color string of "-1"
 * means no color was given. When it is "-1", the generic, layer and ladder methods leave the
 * material as it is, the flag and pole methods use a fixed default, and the player method falls
 * back to the kit's color. Color strings are turned into colors by OkUtils_Tool.get_Color.
 */
using UnityEngine;
using System .Collections .Generic ;
using static Ok_Obj;


/// <summary>
/// 材質
/// </summary>
public class OkUtils_Material
{


    #region 普通方形之材質
    /// <summary>
    /// 顏色單一材質
    /// </summary>
    /// <param name="game"></param>
    /// <param name="okEquipment"></param>
    public static void mate_Ordinary(GameObject game, OBase.equipment okEquipment)
    {
        // Only the object is checked for null here; when it is missing, nothing is changed.
        if (game == null) return;
        // In Unity, reading .material gives this renderer its own material instance, so the new
        // color does not reach other objects that share the original material.
        if (okEquipment._equipColor != "-1") game.GetComponent<MeshRenderer>().material.color = OkUtils_Tool.get_Color(okEquipment._equipColor);
    }
    /// <summary>
    /// 顏色單一材質
    /// </summary>
    /// <param name="game">父物</param>
    /// <param name="okEquipment">顏色</param>
    /// <param name="layerName">層級名稱</param>
    public static void mate_Layer(GameObject game, OBase.equipment okEquipment, string layerName)
    {
        if (game == null) return;
        // Transform.Find with a plain name searches only direct children, while a path containing
        // slashes reaches deeper. A missing child ends the call without changing anything.
        Transform tf = game.transform.Find(layerName);
        if (tf == null) return;
        if (okEquipment._equipColor != "-1") tf.GetComponent<MeshRenderer>().material.color = OkUtils_Tool.get_Color(okEquipment._equipColor);
    }
    #endregion

    /// <summary>
    /// Fills six shader colors on one material: skin, top, bottom, shoes, socks and hair. For each
    /// slot the player's own value is used unless it is "-1", in which case the kit's value for the
    /// same slot is used. In either case, when _transparency is exactly "TRUE" the alpha is set to
    /// 0.3. All three arguments must be non-null, or nothing is written.
    /// </summary>
    public static void mate_Player(GameObject game, OBase.player okPlayer,OBase.kit okKit)
    {
        if (game == null || okPlayer==null ||okKit==null) return;
        // Example: a player skin of "-1" with a kit skin set sends the kit color to _ColorSkin,
        // made see-through if the player is flagged as transparent.
        if (okPlayer._skinColor == "-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._skinColor);
            // The string comparison is case-sensitive, so "true" leaves the color opaque.
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorSkin", color);
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._skinColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
          game.GetComponent<MeshRenderer>().material.SetColor ("_ColorSkin",color );
        }


        if (okPlayer._topColor == "-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._topColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorTop", color);
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._topColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorTop", color);
        }


        if (okPlayer._bottomColor =="-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._bottomColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorBottom",color );
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._bottomColor );
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorBottom",color );
        }




        if (okPlayer._shoesColor == "-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._shoesColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorShoes", color);
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._shoesColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorShoes", color);
        }


        if (okPlayer._socksColor == "-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._socksColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorSocks", color);
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._socksColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorSocks", color);
        }


        if (okPlayer._hairColor == "-1")
        {
            Color color = OkUtils_Tool.get_Color(okKit._hairColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorHair", color);
        }
        else
        {
            Color color = OkUtils_Tool.get_Color(okPlayer._hairColor);
            if (okPlayer._transparency == "TRUE") color.a = 0.3f;
            game.GetComponent<MeshRenderer>().material.SetColor("_ColorHair", color);
        }




    }

    


    #region 旗子
    public static void mate_Flag(GameObject game, OBase.equipment okEquipment)
    {
        if (game == null) return;
        Transform tf = game.transform.Find("flag");
        if (tf == null) return;
        // Unlike mate_Layer, "-1" still writes a color here: yellow is the default flag color.
        if (okEquipment._equipColor =="-1") tf.GetComponent<MeshRenderer>().material.color = Color.yellow; else  tf.GetComponent<MeshRenderer>().material.color = OkUtils_Tool.get_Color(okEquipment._equipColor);
    }
    #endregion
    #region 旗座
    public static void mate_Pole(GameObject game, OBase.equipment okEquipment)
    {
        if (game == null) return;

        // The pole color goes into the _ColorBottom shader property on the object itself, with
        // blue as the default when no color is set.
        if (okEquipment._equipColor == "-1") game.GetComponent<MeshRenderer>().material.SetColor("_ColorBottom", Color.blue); else game.GetComponent<MeshRenderer>().material.SetColor("_ColorBottom", OkUtils_Tool.get_Color(okEquipment._equipColor));

    }
    #endregion
    #region 梯子
    public static void mate_Ladder(GameObject game, OBase.equipment okEquipment)
    {
        if (game == null) return;

        // Only the child named "ropes" is recolored, and a "-1" color keeps whatever it already
        // shows.
        Transform tf = game.transform.Find("ropes");
        if (tf == null) return;
        if (okEquipment._equipColor != "-1") tf.GetComponent<MeshRenderer>().material.color = OkUtils_Tool.get_Color(okEquipment._equipColor);
    }
    #endregion
}
