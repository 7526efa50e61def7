using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ScoreText : MonoBehaviour {
    private Text TxScore;
	// Use this for initialization
	void Start () {
        TxScore = GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
        // Rewritten every frame, so score changes show without any notification.
        TxScore.text = Globals.GlobalScore.ToString();
    }
}
