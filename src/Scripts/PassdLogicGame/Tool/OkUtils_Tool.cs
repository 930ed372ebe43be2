/*
 * Static helpers that turn color strings into colors, set an object's local rotation with a fixed
 * 180-degree turn about Y, and total the path length over a list of points.
 */
using UnityEngine;
using System;


public class OkUtils_Tool
{


    /// <summary>
    /// 轉換成顏色
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    public static Color get_Color(string color)
    {
        Color _color;
        _color = new Color();
        int cline = 0;
        // Only an 8-character string starting with 0x is read as hex. For example, "0xFF8000"
        // gives r 1, g 128/255 and b 0. Any other string is parsed as a decimal integer, and alpha
        // is always 1.
        if (color.Length == 8) { if (color.Substring(0, 2) == "0x") cline = Convert.ToInt32(color, 16); else cline = int.Parse(color); } else cline = int.Parse (color);
        _color.b = (cline & 0xff) / 255.0F;
        _color.g = ((cline & 0xff00) >> 8) / 255.0F;
        _color.r = ((cline & 0xff0000) >> 16) / 255.0F;
        _color.a = 1.0F;

        return _color;
    }




    public static void set_Rotation(GameObject objGame, float _y)
    {
        set_Rotation(objGame, 0f, _y, 0f);
    }
    public static void set_Rotation(GameObject objGame, float _x,float _y)
    {
        set_Rotation(objGame, _x, _y,0f);
    }
    public static void set_Rotation( GameObject objGame, float _x, float _y ,float _z)
    {
        objGame.transform.localRotation = new Quaternion();
        // Y is offset by 180, so set_Rotation(obj, 30) yields local Euler (0, 210, 0).
        objGame.transform.localRotation = Quaternion.Euler(_x, 180  + _y, _z);
    }

    #region 量尺當前距離

    public static float count_Distance(System.Collections.ArrayList  arr)
    {
        float sum = 0;
        for (int ii = 0 ; ii < arr .Count ; ii++)
        {
            try
            {
                // Adds the gaps between consecutive points, so (0,0,0), (3,4,0), (3,4,12) gives 5
                // + 12 = 17. At the last index arr[ii+1] is out of range, and the empty catch
                // drops that pair, as it does any pair with a non-Vector3. An empty list gives 0.
                sum = sum + Vector3.Distance((Vector3)arr[ii], (Vector3)arr[ii + 1]);
            }
            catch
            {

            }
        }
        return  sum;
    }

    #endregion


}
