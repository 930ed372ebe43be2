/*
 * Places a camera around a target on a fixed grid of points, using the screen record's string
 * settings. The target index picks one of fifteen points. Tilt, pan and zoom then set where the
 * camera sits relative to that point. A setting that is empty or does not parse falls back to its
 * default.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 镜头预设位置
/// </summary>
public class OkUtils_Camera
{
    /// <summary>预设 c0..c14: 5列 x 3行</summary>
    static float[] my_targetX = new float[] { -1000f, -500f, 0f, 500f, 1000f };
    static float[] my_targetZ = new float[] { 500f, 0f, -500f };

    public static void get_CameraTarget(Ok_Obj.OBase.screen screen, GameObject camera, GameObject target)
    {
        int id = (int)System.Math.Round(__get_float(screen._cameraTarget, 7f));
        // Column is id % 5 and row is id / 5, so only indexes 0..14 map onto the grid. The default
        // 7 gives column 2 and row 1, which is the point (0, 0, 0).
        Vector3 to = new Vector3(my_targetX[id % my_targetX.Length], 0f, my_targetZ[id / my_targetX.Length]);
        target.transform.position = to;

        float tilt = __get_float(screen._cameraTiltAngle, 45f);
        float pan = __get_float(screen._cameraPanAngle, 0f);
        float distance = __get_float(screen._cameraZoom, 1500f);

        // The camera is moved back by the zoom distance along the tilted and panned view. With the
        // defaults 45, 0 and 1500, it lands at about (0, 1061, -1061), above the target and behind
        // it.
        camera.transform.position = to + Quaternion.Euler(tilt, pan, 0f) * new Vector3(0f, 0f, -distance);
        camera.transform.LookAt(target.transform.position);

        obj_CamereX1 ca = camera.GetComponent<obj_CamereX1>();
        if (ca != null) ca.Distance = distance;
    }

    static float __get_float(string v, float def)
    {
        float f;
        if (string.IsNullOrEmpty(v) || !float.TryParse(v, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f)) return def;
        return f;
    }
}
