using UnityEngine;


/// <summary>
/// 變數資訊
/// </summary>
public class OkUtils_Var
{ 
    /// <summary>
    /// 進行可預設iPad解析度縮放
    /// </summary>
    public static float Scale_Num = Screen.dpi / 401;
}
