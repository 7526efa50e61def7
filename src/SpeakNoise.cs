/*
 * While LetsNoise is on, jitters the object each frame: its rotation is reset, then random angles
 * of up to power degrees are applied, with offset subtracted on the Y axis.
 */
using UnityEngine;

public class SpeakNoise : MonoBehaviour {
    public bool LetsNoise = true;
    public float offset;
    public float power = 3.0f;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);
        if (LetsNoise)
        {
            transform.rotation = Quaternion.identity;
            transform.Rotate(Random.Range(0, power), (Random.Range(0, power) - offset), Random.Range(0, power));
        }
    }
}
