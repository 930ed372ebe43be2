/*
 * Sizes a floor object once to 290×1×165 at local height -2, then lets callers scale it and swap
 * its texture. The ok_StartStatus flag lets set_Scale and set_Texture run this setup themselves
 * when they are called before Unity's Start, and it keeps Start from resetting the size
 * afterwards.
 */
using UnityEngine;


public class OkPfb_PitchFloor : MonoBehaviour {

    bool ok_StartStatus = false;

    public string ok_TextureId = "1";  //1.2.3.4.5.6

    // Use this for initialization
    void Start () {
	    if(!ok_StartStatus) {
            this.transform.localScale = new Vector3(290, 1, 165);
            this.transform.localPosition = new Vector3(0, -2, 0);

            ok_StartStatus = true;

        }
	}

    //3D比例
    public void set_Scale(float scale)
    {
        if(!ok_StartStatus) {Start();}
        // A non-positive scale becomes 1 and leaves the size as it is. Calls compound, so a scale
        // of 2 followed by 3 gives six times the base size.
        if (scale <= 0) scale = 1;
        this.transform.localScale = this.transform.localScale * scale;
    }

    //Texture貼圖風格
    public void set_Texture(string textureId)
    {
        if(!ok_StartStatus) {Start();}

        // The id is stored even when it matches no branch below, and in that case the texture
        // stays as it was.
        ok_TextureId = textureId;

        // The ids and the file suffixes do not line up (id 1 loads pitch_texture_2, for example),
        // so check this mapping before renaming textures.
        if (ok_TextureId == "2")
        {
            //草綠色
            GetComponent<MeshRenderer>().material.mainTexture = (Texture)Resources.Load("OKPrefab/OKPitchFloor/Image/pitch_texture_3");
        }
        else if (ok_TextureId == "3")
        {
            GetComponent<MeshRenderer>().material.mainTexture = (Texture)Resources.Load("OKPrefab/OKPitchFloor/Image/pitch_texture_4");
        }
        else if (ok_TextureId == "4")
        {
            //溝狀
            GetComponent<MeshRenderer>().material.mainTexture = (Texture)Resources.Load("OKPrefab/OKPitchFloor/Image/pitch_texture_1");
        }
        else if (ok_TextureId == "1")
        {
            //白色
            GetComponent<MeshRenderer>().material.mainTexture = (Texture)Resources.Load("OKPrefab/OKPitchFloor/Image/pitch_texture_2");
        }

    }

	// Update is called once per frame
	void Update () {
	
	}
}
