/*
 * Scales this UI element and all its descendants once, on the first Update. The factor is screen
 * DPI divided by 401, with a floor of 0.5, and it multiplies sizes, anchored positions and Text
 * font sizes.
 */
using UnityEngine;

public class OkCom_UIAuto : MonoBehaviour {

	private float Scale_Num = 1f;		//  初始值为1
    private bool uiAutoStatus = false;

	// Use this for initialization
	protected void Start () {
	
	}
	
	private void uiAuto()
	{
		//只能约定了以此为基准，
		Scale_Num = Screen.dpi / 401f;
        
		if( Scale_Num < 0.5f )
			Scale_Num = 0.5f;	//最小界限

		//对于自身的自适应
		transform.GetComponent<RectTransform>().sizeDelta = transform.GetComponent<RectTransform>().sizeDelta * Scale_Num;
		transform.GetComponent<RectTransform>().anchoredPosition = transform.GetComponent<RectTransform>().anchoredPosition * Scale_Num;

		uiAuto( transform );
	}
	private void uiAuto( Transform mytf )
	{
		foreach( Transform tf in mytf )
		{
			// A child without a RectTransform throws an exception here, and the empty catch skips
			// it together with its whole subtree.
			try
			{
				tf.GetComponent<RectTransform>().sizeDelta = tf.GetComponent<RectTransform>().sizeDelta * Scale_Num;
				tf.GetComponent<RectTransform>().anchoredPosition = tf.GetComponent<RectTransform>().anchoredPosition * Scale_Num;
				if( tf.GetComponent<UnityEngine.UI.Text>() != null )
					tf.GetComponent<UnityEngine.UI.Text>().fontSize = 
						int.Parse( ( tf.GetComponent<UnityEngine.UI.Text>().fontSize * Scale_Num ).ToString("f0") );
				uiAuto( tf );
			}
			catch{}
		}

	}
	private void Update () {
        //  改动过代码，不准确，放在start报错
        if (uiAutoStatus == false)
        {
            // The flag is set before scaling, so the scale is applied once and never compounds.
            uiAutoStatus = true;
            uiAuto();
        }
	}
}
