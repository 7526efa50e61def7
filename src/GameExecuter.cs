using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the scene's shared objects and prefabs, and handles the flags the other scripts raise:
/// the boss message, a hit on the player and a won level.
/// </summary>
public class GameExecuter : MonoBehaviour
{
    public GameObject CurPlayer;
    public GameObject BnsText;
    public GameObject MAinBossMsg;
    public ScrFader _scrFader;

    public GameObject BonusBulava;
    public GameObject BonusShield;
    public GameObject BonusVilka;
    public GameObject BonusBKfire;

    public GameObject Boss1;
    public GameObject Boss2;
    public GameObject Boss3;

    public bool EventWin;
    public bool EventPlayer;
    public bool EventBSblock;
    public bool BossTextEnabl;

    private MobExecuter MobExec;

    // Use this for initialization
    void Start ()
    {
        Globals.PlayerLives = 3;
        Globals.menu_open = 1;
        MAinBossMsg.SetActive(false);
        MobExec = GetComponent<MobExecuter>();
        MobExec.MobInits();
    }

    // Update is called once per frame
    void Update ()
    {
        if (BossTextEnabl)
        {
            MAinBossMsg.SetActive(true);
            BossTextEnabl = false;
        }

        if (EventPlayer)
        {
            EventPlayer = false;
            // A beaten boss blocks damage until the next level starts.
            if (!EventBSblock)
            {
                Globals.PlayerLives--;
                if (Globals.PlayerLives == 0)
                {
                    Globals.menu_open = 0;
                    _scrFader.ToBlack = true;
                    StartCoroutine(GameOver());
                }
            }
        }

        if (EventWin)
        {
            EventWin = false;
            if (Globals.CurLevel == 0) { Globals.winlev1 = true; }
            else if (Globals.CurLevel == 1) { Globals.winlev2 = true; }
            else if (Globals.CurLevel == 2) { Globals.winlev3 = true; }
            Globals.CurLevel++;
            EventBSblock = false;
            MAinBossMsg.SetActive(false);
            // The old level's timers go, so they cannot end or re-boss the new one.
            MobExec.StopCoroutine("LevelWin");
            MobExec.StopCoroutine("LevelBoss");
            MobExec.MobInits();
        }
    }//Update

    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("scene_logo");
    }
}
