/*
 * Scales this object up uniformly by 25 on every axis when it starts.
 */
using UnityEngine;

public class OkPfb_EquipmentFootball : MonoBehaviour {

    protected void Start()
    {
        transform.localScale = new Vector3(25, 25, 25);//放大25倍
    }
    void Update () {
	
	}
}
