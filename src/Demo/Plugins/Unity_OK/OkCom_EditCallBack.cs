using UnityEngine;

public class OkCom_EditCallBack : MonoBehaviour {

	public delegate void CallBack_fun ();
	public delegate void CallBack_OneString ( string _str1 );
	public delegate void CallBack_TwoString ( string _str1 , string _str2 );
	public delegate void CallBack_ThreeString ( string _str1, string _str2, string _str3 );
	public delegate void CallBack_OneObj( object _obj );
	

	// Use this for initialization
	protected void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
