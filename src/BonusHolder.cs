using UnityEngine;

public class BonusHolder : MonoBehaviour
{
    public enum bonus_mode
    {
        none, shield, vilka_weapon, bulava, bkfire
    }
    public bonus_mode bonus_modes;

    // Use this for initialization
    void Start ()
    {
        // none is the default value and means the inspector value was left unset.
        if (bonus_modes == bonus_mode.none)
        {
            Debug.LogError("bonus not set!");
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}//Update
}
