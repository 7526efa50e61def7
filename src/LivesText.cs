using UnityEngine;
using UnityEngine.UI;

public class LivesText : MonoBehaviour {

    private Text LiveText;


    // Use this for initialization
    void Start () {
        // Needs a Text on the same GameObject, or Update throws every frame.
        LiveText = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        LiveText.text = "Lives: " + Globals.PlayerLives.ToString();
    }


}
