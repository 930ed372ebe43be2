/*
 * Gives the object a child container for added objects, and a coroutine that saves a PNG of the
 * screen with the child named uiMain hidden during capture and shown again afterwards.
 */
using UnityEngine;
using System.Collections;
using System;

public class OkCom_EditTool : MonoBehaviour {

	/// <summary>新增物件的容器</summary>
	public GameObject my_AddObject;

	void Awake () {
		my_AddObject = new GameObject("my_AddObject");
		// Passing false keeps the container's local position, rotation and scale instead of
		// preserving world values.
		my_AddObject.transform.SetParent(transform, false);
	}

	// Use this for initialization
	private void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// 命名为_filename
	public IEnumerator my_ScreenShot( string _filename )
	{
		//去除掉UI
		transform.Find("uiMain").gameObject.SetActive(false);
		
		Rect mRect = new Rect( 0 , 0 , Screen.width , Screen.height );
		Texture2D texture = new Texture2D( (int)mRect.width, (int)mRect.height, TextureFormat.RGB24 , false );
		
		// Pixels are read only after the frame has finished rendering, so the capture reflects the
		// UI hidden above; the method must be run with StartCoroutine.
		yield return new WaitForEndOfFrame();
		texture.ReadPixels( mRect , 0 , 0 , false );
		texture.Apply();
		
		// Before the path is built, a blank or whitespace-only name is swapped for a timestamp
		// name ending in .png.
		byte[] b =  texture.EncodeToPNG();

		//	FILE PATH
		if( _filename.Trim() == "" )
		 	_filename = DateTime.Now.ToString( "yyyyMMddHHmmssffffff" ) + ".png";
		string path = sollavo_Tool.Get_DirPath( "ScreenImg/" ) + _filename;
			
		Debug.Log( string.Format( "截屏了一张图片: {0}", path ) );

		System.IO.File.WriteAllBytes( path, b );
		Destroy( texture );

		transform.Find("uiMain").gameObject.SetActive(true);
	}
}
