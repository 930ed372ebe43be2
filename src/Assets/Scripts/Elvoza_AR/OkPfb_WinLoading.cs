/*
 * A full-screen loading overlay. It resizes itself on Start and swaps the "img_loading" sprite
 * between two frames on every fixed step to animate.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkPfb_WinLoading : MonoBehaviour
{
    public static string my_name = "OkPfb_WinLoading";
    public static string my_pfb = "OKPrefab/OkPublic/OkPfb_WinLoading";

    int loadingTime = 0;
    string loadingImg = "play_bt_looding1";

    void Start()
    {
        name = my_name;

        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
        // Moves the top edge down by 100 units, leaving that strip of the screen uncovered.
        transform.GetComponent<RectTransform>().offsetMax = new Vector2(0f, -100f);

    }

    void Update()
    {

    }


    bool _fangxiang = false;
    void FixedUpdate()
    {
        if (transform.gameObject.active)
        {
            loadingTime++;
            // With a threshold of 1 the counter resets on every call, so the frame flips each
            // fixed step, 50 times a second at Unity's default 0.02 s step.
            if (loadingTime >= 1)
            {
                loadingTime = 0;

                if (loadingImg == "play_bt_looding1")
                {
                    loadingImg = "play_bt_looding2";
                    transform.Find("img_loading").GetComponent<Image>().sprite = Resources.Load("Images/play_bt_looding2", typeof(Sprite)) as Sprite;
                }
                else
                {
                    loadingImg = "play_bt_looding1";
                    transform.Find("img_loading").GetComponent<Image>().sprite = Resources.Load("Images/play_bt_looding1", typeof(Sprite)) as Sprite;
                }
            }

           
        }
    }
}
