/*
 * Fades a full-screen image that starts out black. ToBlack picks the target each frame, opaque
 * black or clear, and Lerp eases toward that target, so the fade slows as it nears the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrFader : MonoBehaviour {
    public Image FadeImage;
    public bool ToBlack;
    public float FadeSpeed = 3.0f;
    public float UnFadeSpeed = 1.2f;


    void Awake ()
    {
        FadeImage.rectTransform.localScale = new Vector2(Screen.width, Screen.height);
    }

	// Use this for initialization
	void Start () {
        FadeImage.color = Color.black;
	}

    // Update is called once per frame	
    void Update () {
        if (ToBlack)
        {
            // The alpha target of 2 lies above 1, so the eased alpha reaches full opacity in
            // finite time.
            FadeImage.color = Color.Lerp(FadeImage.color, new Color(0, 0, 0, 2.0f), FadeSpeed * Time.deltaTime);
        }
        else
        {
            FadeImage.color = Color.Lerp(FadeImage.color, Color.clear, UnFadeSpeed * Time.deltaTime);
        }
	}
}
