/*
 * A world-space label with two TextMesh children, "textInfo" and "textInfo1", whose text, style
 * and position are set by outside callers. Each public setter runs Start itself if it has not run
 * yet, so it works when called right after instantiation, before Unity calls Start. Once
 * set_MainCamera supplies a look-at object, Update turns the label toward it each frame.
 */
using UnityEngine;
using System;

public class OkPfb_Text : MonoBehaviour
{
    /// <summary>
    /// Guards Start so the child lookup and position reset happen once, whether Unity or a setter
    /// calls it first.
    /// </summary>
    private bool ok_StartStatus =false;
    GameObject ok_GameTextInfo;
    GameObject ok_GameTextInfo1;
    public string ok_TextInfo="";
    public string ok_TextInfo1="";
    private GameObject ok_GameLookAt;

    void Start()
    {   
        if (!ok_StartStatus)
        {
            ok_GameTextInfo=transform.Find("textInfo").gameObject;
            ok_GameTextInfo1=transform.Find("textInfo1").gameObject;
            // Resets to the parent's origin. A later set_Position call overrides this.
            transform.localPosition = new Vector3(0f, 0f, 0f);
            ok_StartStatus =true;
        }
    }

    public void set_TextInfo(string textInfo)
    {
        if (!ok_StartStatus) Start();

        ok_TextInfo=textInfo;
        ok_GameTextInfo.GetComponent<TextMesh>().text=textInfo;
    }
    public void set_TextInfo1(string textInfo)
    {
        if (!ok_StartStatus) Start();

        // Filling the second line lifts the first line to local y = 7 so the two lines do not
        // overlap.
        ok_GameTextInfo.transform.localPosition =new Vector3(0f, 7f, 0f);
        ok_GameTextInfo1.GetComponent<TextMesh>().text=textInfo;
        ok_TextInfo1=textInfo;
    }
    public void set_Position(Vector3 position)
    {
        if (!ok_StartStatus) Start();

        // The position is applied only if the child lookup in Start found "textInfo".
        if (ok_GameTextInfo!=null)
        {
            transform.localPosition=position;
        }
    }
    void set_Color(Color color)
    {

    }
    public void set_Style(string style)
    {
        if (!ok_StartStatus) Start();

        // Comma-separated fields: 0–2 style the first line (bold flag, color, size code) and 3–5
        // style the second. Example "1,red,2": first line bold, color from
        // OkUtils_Tool.get_Color("red"), size 35. The second line then falls back to bold and
        // black, and its size is left unchanged.
        string[] temp=style.Split(',');
        // Any value other than "0", including an empty field, gives bold.
        if (temp[0]=="0") ok_GameTextInfo.GetComponent<TextMesh>().fontStyle =FontStyle.Normal;
        else ok_GameTextInfo.GetComponent<TextMesh>().fontStyle =FontStyle.Bold;

        if (temp.Length>1) ok_GameTextInfo.GetComponent<TextMesh>().color = OkUtils_Tool.get_Color(temp[1]);
        else ok_GameTextInfo.GetComponent<TextMesh>().color = Color.black;

        if (temp.Length>2)
        {
            // Size codes 0/1/2 map to 25/30/35. Any other code leaves the current size unchanged,
            // while a missing field sets 30.
            if (temp[2]=="0") ok_GameTextInfo.GetComponent<TextMesh>().fontSize =25;
            else if (temp[2]=="1") ok_GameTextInfo.GetComponent<TextMesh>().fontSize =30;
            else if (temp[2]=="2") ok_GameTextInfo.GetComponent<TextMesh>().fontSize =35;
        } 
        else ok_GameTextInfo.GetComponent<TextMesh>().fontSize =30;

        if (temp.Length>3)
        {
            if (temp[3]=="0") ok_GameTextInfo1.GetComponent<TextMesh>().fontStyle =FontStyle.Normal;
            else ok_GameTextInfo1.GetComponent<TextMesh>().fontStyle =FontStyle.Bold;
        }
        else ok_GameTextInfo1.GetComponent<TextMesh>().fontStyle =FontStyle.Bold;

        if (temp.Length>4) ok_GameTextInfo1.GetComponent<TextMesh>().color = OkUtils_Tool.get_Color(temp[4]);
        else ok_GameTextInfo1.GetComponent<TextMesh>().color = Color.black;

        if (temp.Length>5)
        {
            if (temp[5]=="0") ok_GameTextInfo1.GetComponent<TextMesh>().fontSize =25;
            else if (temp[5]=="1") ok_GameTextInfo1.GetComponent<TextMesh>().fontSize =30;
            else if (temp[5]=="2") ok_GameTextInfo1.GetComponent<TextMesh>().fontSize =35;
        } 
    }
    public void set_MainCamera(GameObject game)
    {
        ok_GameLookAt=game;
    }
    void Update()
    {
        if (ok_GameLookAt != null && ok_GameTextInfo!=null)
        {
            Vector3 _targetDir = ok_GameLookAt.transform.position - transform.position;
            Quaternion targetRotation = Quaternion.LookRotation(_targetDir);
            // The Lerp starts from the look-at object's own rotation each frame, not from the
            // label's current rotation. At 60 fps t ≈ 0.017, so the label takes about 98% of that
            // object's rotation and about 2% of the facing direction.
            transform.rotation = Quaternion.Lerp(ok_GameLookAt.transform.rotation, targetRotation, Time.deltaTime * 1f);
        }

    }
}
