/*
 * Spawns a marker prefab under this object and keeps it on the ground plane beneath a bound
 * object. bindObj sets the target and snaps the marker to it. bindRotation turns the target
 * horizontally toward a point, setColor sets the marker's alpha, and Update follows the target's x
 * and z each frame.
 */
using UnityEngine;

public class OkPfb_Arrow : MonoBehaviour {

	GameObject arrow;
	public GameObject bind_Obj;

	// Use this for initialization
	protected void Start () {

		arrow = Instantiate(Resources.Load("OKPrefab/OkTool/3ds/Select") as GameObject);
		arrow.transform.parent = transform;
		arrow.transform.Find ("Arc").gameObject.SetActive (false);

		MeshCollider arrowC = arrow.transform.Find ("Arrow").gameObject.GetComponent<MeshCollider>();
		if( arrowC == null ) 
			arrow.transform.Find ("Arrow").gameObject.AddComponent<MeshCollider>();

		//记住是添加在外部隔离出来的
		arrow.transform.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
	}

	/// <summary>
	/// Start must run before this for the snap to happen. Earlier calls only store the target, and
	/// Update places the marker later without copying the rotation.
	/// </summary>
	public void bindObj( GameObject game )
	{
		bind_Obj = game;

		if( bind_Obj != null && arrow != null )
		{
			Vector3 temp = bind_Obj.transform.position;
			// Zeroing y pins the marker to the ground plane whatever the target's height.
			temp.y = 0;
			arrow.transform.position = temp;
			arrow.transform.rotation = bind_Obj.transform.rotation; 
		}
	}
	public void bindRotation( Vector3 v3 )
	{
		if( bind_Obj != null && arrow != null )
		{
			// Matching the target's own height keeps LookAt to a turn about the vertical axis.
			v3.y = bind_Obj.transform.position.y;
			bind_Obj.transform.LookAt( v3 );
			arrow.transform.rotation = bind_Obj.transform.rotation;
		}
	}

	public void setColor( float _a )
	{
		if( bind_Obj != null && arrow != null )
		{
			// Only alpha is changed, and the RGB values are kept.
			Color colorTemp = arrow.transform.Find ("Arrow").gameObject.GetComponent<MeshRenderer>().material.color;
			colorTemp.a = _a;
			
			arrow.transform.Find ("Arrow").gameObject.GetComponent<MeshRenderer>().material.color = colorTemp;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if( bind_Obj != null && arrow != null )
		{
			Vector3 temp = bind_Obj.transform.position;
			temp.y = 0;
			arrow.transform.position = temp;
		}
	}
}
