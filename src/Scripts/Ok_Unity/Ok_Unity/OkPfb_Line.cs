/*
 * Draws one line record as a Vectrosity line under this object, can add arrowhead prefabs at its
 * ends, and then colors the line and the arrows together. set_Line resolves each style flag and
 * falls back to the library record when the line's own value is "-1". It parses the path into
 * points and hands them to set_StraightLine, which builds the material and the VectorLine. The
 * line and arrows it creates are kept in fields so that set_Color, called last, can tint them all.
 * A straight line uses only the last two points of its path, while a curve uses every complete
 * point.
 */
using UnityEngine;
using Vectrosity;
using System.Collections.Generic;
using System.Globalization;


public class OkPfb_Line : MonoBehaviour {

    /// <summary>
    /// Holds the most recent line built by set_StraightLine; set_Color tints its material.
    /// </summary>
    public VectorLine lineGame;
    /// <summary>
    /// Arrowhead instances stay null when no arrow is made, and set_Line and set_Color test for
    /// that before naming or tinting them.
    /// </summary>
    GameObject gameLineArrowLeft;
    GameObject gameLineArrowRight;

    // Use this for initialization
    void Start()
    {
    }

    //線條
    public void set_Line(Ok_Obj.OBase.line okLine, Ok_Obj.OBase.lines_library lineLB)
    {
        // Any exception that no inner block catches, such as a bad number in a straight path, is
        // logged here and ends the call before the color is set.
        try {

            // A value of "-1" on the line means the library record's value is used instead; type,
            // arrow and color below follow the same rule.
            string _style = okLine._lineStyle;
            if (okLine._lineStyle == "-1") _style = lineLB._lineStyle;

            //是否為直線
            string _type = okLine._lineType;
            if (okLine._lineType == "-1") _type = lineLB._lineType;

            //是否有箭頭
            string _arrow = okLine._useArrowHead;
            if (okLine._useArrowHead == "-1") _arrow = lineLB._useArrowHead;

            // Type "0" is a straight line and "1" is a curve; any other value draws nothing.
            if (_type == "0")
            { //直線
                string[] okPath = okLine._pathData.Split('|');
                // Fewer than six tokens cannot hold two x|y|z triples, so the method returns
                // without drawing or coloring anything.
                if (okPath.Length < 6) return;

                // The last triple becomes linePoints[0] and the one before it becomes
                // linePoints[1]. For example, the path "0|0|0|100|0|50" gives [0]=(100,0,50) and
                // [1]=(0,0,0), and any earlier points are ignored.
                Vector3[] linePoints = new Vector3[]{
                new Vector3(float.Parse(okPath[okPath.Length-3], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-2], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-1], CultureInfo.InvariantCulture)),
                new Vector3(float.Parse(okPath[okPath.Length-6], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-5], CultureInfo.InvariantCulture),float.Parse(okPath[okPath.Length-4], CultureInfo.InvariantCulture))};

                // Style "0" is solid and any other style is dashed; passing true for
                // isLineStraight lets a dashed texture tile by the line's length.
                if (_style == "0") set_StraightLine(okLine._myid, linePoints, true, true); //實線
                else set_StraightLine(okLine._myid, linePoints, false, true);       //虛線

                // Arrow "1" puts a head at linePoints[0], "2" puts one at linePoints[1], and "3"
                // puts heads at both; each head faces away from the other point.
                if (_arrow == "1")
                {
                    try
                    {
                        gameLineArrowLeft = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowLeft.transform.position = linePoints[0];
                        gameLineArrowLeft.transform.SetParent(this.transform);
                        // LookRotation aims the head along the segment, outward from linePoints[1]
                        // through linePoints[0].
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[0] - linePoints[1]);
                        // Quaternion.Lerp clamps t to 1, so this sets the rotation straight to
                        // fixRotation.
                        gameLineArrowLeft.transform.rotation = Quaternion.Lerp(gameLineArrowLeft.transform.rotation, fixRotation, 1000f);
                        // Translate works in local space by default, so after the rotation this
                        // pushes the head 5 units past the endpoint.
                        gameLineArrowLeft.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
                else if (_arrow == "2")
                {
                    try
                    {
                        gameLineArrowRight = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowRight.transform.position = linePoints[1];
                        gameLineArrowRight.transform.SetParent(this.transform);
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[1] - linePoints[0]);
                        gameLineArrowRight.transform.rotation = Quaternion.Lerp(gameLineArrowRight.transform.rotation, fixRotation, 1000f);
                        gameLineArrowRight.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
                else if (_arrow == "3")
                {
                    try
                    {
                        // Both heads are built inside one try, so a failure on the first one also
                        // skips the second.
                        gameLineArrowLeft = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowLeft.transform.position = linePoints[0];
                        gameLineArrowLeft.transform.SetParent(this.transform);
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[0] - linePoints[1]);
                        gameLineArrowLeft.transform.rotation = Quaternion.Lerp(gameLineArrowLeft.transform.rotation, fixRotation, 1000f);
                        gameLineArrowLeft.transform.Translate(Vector3.forward * 5);

                        gameLineArrowRight = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowRight.transform.position = linePoints[1];
                        gameLineArrowRight.transform.SetParent(this.transform);
                        Quaternion fixRotation1 = Quaternion.LookRotation(linePoints[1] - linePoints[0]);
                        gameLineArrowRight.transform.rotation = Quaternion.Lerp(gameLineArrowRight.transform.rotation, fixRotation1, 1000f);
                        gameLineArrowRight.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
            }
            else if (_type == "1")
            { //曲線
                // Removes the path's command tokens so only numbers are left. For example,
                // "M|0|0|0|C|1|2|3|4|5|6" becomes "0|0|0|1|2|3|4|5|6", which is three points.
                string newPath = okLine._pathData.Replace("|C|", "|");
                newPath = newPath.Replace("C|", "");
                newPath = newPath.Replace("L|", "");
                newPath = newPath.Replace("M|", "");
                string[] okPath = newPath.Split('|');
                List<Vector3> linePoints = new List<Vector3>();

                // Reads the tokens in threes. A trailing incomplete triple or a non-number throws,
                // and that point is skipped, so the list can end up shorter than tokens/3.
                for (int i = 0; i < okPath.Length; i += 3)
                {
                    try
                    {
                        linePoints.Add(new Vector3(float.Parse(okPath[i], CultureInfo.InvariantCulture), float.Parse(okPath[i + 1], CultureInfo.InvariantCulture), float.Parse(okPath[i + 2], CultureInfo.InvariantCulture)));
                    }
                    catch { }
                }

                // Passing false for isLineStraight leaves a dashed curve at its material's default
                // texture tiling.
                if (_style == "0") set_StraightLine(okLine._myid, linePoints.ToArray(), true, false); //實線
                else set_StraightLine(okLine._myid, linePoints.ToArray(), false, false);	    //虛線

                // For curves the ends are swapped compared with the straight case: arrow "1" sits
                // on the last point and points away from the second-last, while "2" sits on the
                // first point.
                if (_arrow == "1")
                {
                    try
                    {
                        gameLineArrowLeft = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowLeft.transform.position = linePoints[linePoints.Count - 1];
                        gameLineArrowLeft.transform.SetParent(this.transform);
                        // With fewer than two points the index Count-2 is out of range, and the
                        // catch below skips the rest of this block.
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[linePoints.Count - 1] - linePoints[linePoints.Count - 2]);
                        gameLineArrowLeft.transform.rotation = Quaternion.Lerp(gameLineArrowLeft.transform.rotation, fixRotation, 1000f);
                        gameLineArrowLeft.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
                else if (_arrow == "2")
                {
                    try
                    {
                        gameLineArrowRight = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowRight.transform.position = linePoints[0];
                        gameLineArrowRight.transform.SetParent(this.transform);
                        // Aims away from the third point, or from the last point when there are
                        // fewer than three, so a short curve still gets a direction.
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[0] - linePoints[Mathf.Min(2, linePoints.Count - 1)]);
                        gameLineArrowRight.transform.rotation = Quaternion.Lerp(gameLineArrowRight.transform.rotation, fixRotation, 1000f);
                        gameLineArrowRight.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
                else if (_arrow == "3")
                {
                    try
                    {
                        gameLineArrowLeft = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowLeft.transform.position = linePoints[linePoints.Count - 1];
                        gameLineArrowLeft.transform.SetParent(this.transform);
                        Quaternion fixRotation = Quaternion.LookRotation(linePoints[linePoints.Count - 1] - linePoints[linePoints.Count - 2]);
                        gameLineArrowLeft.transform.rotation = Quaternion.Lerp(gameLineArrowLeft.transform.rotation, fixRotation, 1000f);
                        gameLineArrowLeft.transform.Translate(Vector3.forward * 5);

                        gameLineArrowRight = Instantiate((GameObject)Resources.Load("OKPrefab/OkLine/OkLineArrow"));
                        gameLineArrowRight.transform.position = linePoints[0];
                        gameLineArrowRight.transform.SetParent(this.transform);
                        Quaternion fixRotation1 = Quaternion.LookRotation(linePoints[0] - linePoints[Mathf.Min(2, linePoints.Count - 1)]);
                        gameLineArrowRight.transform.rotation = Quaternion.Lerp(gameLineArrowRight.transform.rotation, fixRotation1, 1000f);
                        gameLineArrowRight.transform.Translate(Vector3.forward * 5);
                    }
                    catch { }
                }
            }

            // The arrows take the line's id as their name, the same name set_StraightLine gave the
            // VectorLine.
            if (gameLineArrowLeft != null) gameLineArrowLeft.name = okLine._myid;
            if (gameLineArrowRight != null) gameLineArrowRight.name = okLine._myid;
            // OkUtils_Tool.get_Color turns the stored color value into a Color; "-1" falls back to
            // the library record here as well.
            if (okLine._lineColor == "-1") set_Color(OkUtils_Tool.get_Color(lineLB._lineColor));
            else set_Color(OkUtils_Tool.get_Color(okLine._lineColor));
        }
        catch (System.Exception e) { Debug.LogException(e); }
    }

    //實線線條
    public void set_StraightLine(string name, Vector3[] linePoints, bool isLineReal, bool isLineStraight)
    {
        // Errors here are swallowed without logging, so a failed material load or line build
        // leaves lineGame unchanged.
        try
        {
            // Each line gets its own material copy, so set_Color can tint it without changing
            // other lines.
            Material mat = Instantiate(Resources.Load("OKPrefab/OkLine/Material/OkMate_Line", typeof(Material))) as Material;
            if (!isLineReal)
            {
                // The solid copy is discarded before the dashed material is loaded.
                Destroy(mat);
                mat = Instantiate(Resources.Load("OKPrefab/OkLine/Material/OkMate_LineXX", typeof(Material))) as Material;
                if (isLineStraight)
                {
                    float distTemp = get_LinePointsDistance(linePoints);
                    // Gives one texture repeat per 60 units of length, so a 300-unit line gets a
                    // horizontal tiling of 5.
                    float texTemp = distTemp / 60f;
                    mat.SetTextureScale("_MainTex", new Vector2(texTemp, 1f));
                }
            }

            // An empty point array, which happens when every curve token fails to parse, creates
            // no line.
            if (linePoints.Length > 0)
            {
                // A width of 3.5 with LineType.Continuous joins consecutive points into one
                // connected line.
                lineGame = new VectorLine(name, linePoints, mat, 3.5f, LineType.Continuous);
                if (lineGame != null)
                {
                    lineGame.Draw3DAuto(); //透過Unity繪圖功能繪製
                    // Parenting the generated object here makes it move and be destroyed along
                    // with this object.
                    lineGame.vectorObject.transform.SetParent(transform); //將此類別放到父系子類別中
                }
            }
        }
        catch { }
    }

    //算出線條的總距離
    private float get_LinePointsDistance(Vector3[] linePoints)
    {
        // Adds up the segment lengths. For example, (0,0,0),(3,4,0),(3,4,12) gives 5+12=17, and
        // zero or one point gives 0.
        float allDis = 0;
        for (int i = 0; i < linePoints.Length - 1; i++)
            allDis += Vector3.Distance(linePoints[i], linePoints[i + 1]);
        return allDis;
    }

    //線條顏色
    public void set_Color(Color color)
    {
        // Each part is tinted only if it exists, so this can run before a line or arrow has been
        // made.
        if (lineGame != null && lineGame.material != null) lineGame.material.color = color;
        // Renderer.material gives the renderer its own material instance, so only this arrow
        // changes color.
        if (gameLineArrowLeft != null) gameLineArrowLeft.GetComponent<MeshRenderer>().material.color = color;
        if (gameLineArrowRight != null) gameLineArrowRight.GetComponent<MeshRenderer>().material.color = color;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
