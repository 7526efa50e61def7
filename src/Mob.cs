/*
 * Moves its object along negative local z at Speed units per second each frame; Score,
 * DestroyEffect and mob_types are only stored here.
 */
using UnityEngine;

public class Mob : MonoBehaviour {

    public enum mob_type
    {
        none = 0,
        tvmob = 1,
        boarmob = 2,
        boxermob = 3,
        boxermob4 = 4,
        manmob = 5,
        manmob2 = 6,
        skeletmob = 7,
        skeletUPmob = 8,
        computermob = 9,
        computerGREmob = 10,
        tvREDmob = 11,
        zipmob = 12,
        zipgolovmob = 13,
        zipsamomob = 14,
        zipgolovUPmob = 15,
    }

    public bool isBoss = false;

    public float Speed = 25f;

    public int Score;

    public GameObject DestroyEffect;

    public mob_type mob_types = mob_type.none;



    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // The single | evaluates both sides; the object moves while menu_open is 1, and a boss
        // moves regardless of the menu.
        if (Globals.menu_open == 1 | isBoss)
        {
            transform.Translate(0, 0, -Speed * Time.deltaTime);
        }
    }

}
