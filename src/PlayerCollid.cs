/*
 * Handles the player's collisions. Touching an intact Detail or BossDetail on layer 12 raises
 * GameExecuter's EventPlayer flag, and touching an object on layer 10 turns that object into a
 * bonus for the player. The GameExecuter found in Start supplies the player object, the bonus
 * prefabs and the bulava object. CurBonus holds the spawned bonus so that the next pickup can
 * remove it.
 */
using UnityEngine;

public class PlayerCollid : MonoBehaviour {
    private GameExecuter GmExec;
    private GameObject CurBonus;
    // Use this for initialization
    void Start () {
        GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision collision)
    {
        // Contacts are checked in order, and the first damaging or pickup contact ends the scan,
        // so one collision gives at most one effect.
        foreach (ContactPoint cont in collision.contacts)
        {
            if (cont.otherCollider.gameObject.layer == 12)
            {
                // Parts already marked Destroyed on this layer fall through without hurting the
                // player.
                if (cont.otherCollider.gameObject.GetComponent<Detail>() && !cont.otherCollider.gameObject.GetComponent<Detail>().Destroyed)
                {
                    Debug.Log("player damage");
                    GmExec.EventPlayer = true;
                    return;
                }
                else if (cont.otherCollider.gameObject.GetComponent<BossDetail>() && !cont.otherCollider.gameObject.GetComponent<BossDetail>().Destroyed)
                {
                    Debug.Log("player damage");
                    GmExec.EventPlayer = true;
                    return;
                }
            }

            if (cont.otherCollider.gameObject.layer == 10) //COLLECT
            {
                // Only one spawned bonus is kept at a time, so the previous one is destroyed
                // before the new one is set up.
                if (CurBonus != null)
                {
                    Destroy(CurBonus);
                }
                DefineBonus(cont.otherCollider.gameObject);
                // The pickup is destroyed only after DefineBonus has read its BonusHolder.
                Destroy(cont.otherCollider.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// The bulava object is hidden first, then the bonus mode is applied. Shield and vilka_weapon
    /// break out of the switch so that their spawned prefab is moved onto the player and parented
    /// to it. Bulava and bkfire return early, so the bkfire instance keeps the prefab's own
    /// placement and is not parented. Each mode also sets its matching Globals flag.
    /// </summary>
    void DefineBonus(GameObject bonus)
    {
        if (bonus.GetComponent<BonusHolder>() != null)
        {
            GmExec.BonusBulava.SetActive(false);
            switch (bonus.GetComponent<BonusHolder>().bonus_modes)
            {
                case BonusHolder.bonus_mode.shield:
                    GmExec.CurPlayer.transform.GetChild(0).gameObject.SetActive(true); //shield object active
                    CurBonus = Instantiate(GmExec.BonusShield);
                    Globals.bnsshield = true;
                    break;
                case BonusHolder.bonus_mode.vilka_weapon:
                    GmExec.CurPlayer.transform.GetChild(0).gameObject.SetActive(false);  //shield object non active
                    CurBonus = Instantiate(GmExec.BonusVilka);
                    Globals.bnsweap = true;
                    break;
                case BonusHolder.bonus_mode.bulava:
                    GmExec.CurPlayer.transform.GetChild(0).gameObject.SetActive(true);   //shield object active
                    GmExec.BonusBulava.SetActive(true);
                    CurBonus = null;
                    Globals.bnsbulav = true;
                    return;
                case BonusHolder.bonus_mode.bkfire:
                    CurBonus = Instantiate(GmExec.BonusBKfire);
                    Globals.bnsbkg = true;
                    return;
            }
            CurBonus.transform.position = gameObject.transform.position;
            CurBonus.transform.parent = gameObject.transform;
        }
    }
}
