/*
 * Spawns rows of mobs, shadow mobs and bonuses across the playfield and schedules the level win,
 * bosses and scene exit, all through flags that coroutines toggle. MobInits must be called to
 * start: it sets LetsSpawnMob and LetsSpawnBonus. While Globals.menu_open is 1, Update consumes
 * each flag, spawns, and starts a coroutine that sets the flag back after a delay, which forms
 * repeating cycles. The spawn mix and density depend on Globals.CurLevel, read at each spawn. Boss
 * prefabs and the EventWin flag live on the GameExecuter found in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobExecuter : MonoBehaviour {

	//Mobs
	//-------------------------------
	public GameObject MobSimple;
    public GameObject MobSimpleBG;
    public GameObject MobSimpleGlassA;
    public GameObject MobSimpleGlassB;
    public GameObject MobSimpleGolova;
    public GameObject MobSimpUPbg;

    public GameObject MobSimple2;
    public GameObject MobSimple2TV;
    public GameObject MobSimpleBG2;
    public GameObject MobSimpleGlassA2;
    public GameObject MobSimpleGlassB2;
    public GameObject MobSimpleGolova2;
    public GameObject MobSimpUPbg2;

    public GameObject MobSimple3;
    public GameObject MobSimpleBG3;
    public GameObject MobSimpleGlassA3;
    public GameObject MobSimpleGlassB3;
    public GameObject MobSimpleGolova3;

    public GameObject ShadowMobsm;
    public GameObject ShadowMobBG;
    public GameObject ShadowMobZip;
    public GameObject ShadowMobTabl;
    //-------------------------------

    public GameObject BnsHldrShield;
    public GameObject BnsHldrVilka;
    public GameObject BnsHldrBulava;
    public GameObject BnsHldrBKfire;

    /// <summary>
    /// Cleared when Update spawns and set back by SpawnMobIntervaler or SpawnBonusIntervaler, which
    /// makes the spawns repeat.
    /// </summary>
    private bool LetsSpawnMob = false;
    private bool LetsSpawnBonus = false;

    /// <summary>
    /// Seconds after LevelBoss starts before it spawns Boss1 or Boss2.
    /// </summary>
    public float BOSSTime = 110f;
    private float BonusTime;

    /// <summary>
    /// Chance per column on level 0. It starts at 3 and levelOneMassUp raises it to 10 after 23 s;
    /// bonuses on level 0 also wait for it to reach 10.
    /// </summary>
    public int levelOneMass = 3;

    /// <summary>
    /// Set once Boss3 spawns on level 3; after that MobSpawner places nothing more.
    /// </summary>
    public bool MobLev4Spawned = false;

    private GameExecuter GmExec;

    void Start()
    {
        // Reseeds Unity's global random generator from milliseconds since startup; the same is
        // done before each spawn batch.
        UnityEngine.Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);

        // Requires an object named gameexecuter with a GameExecuter component in the scene;
        // otherwise this line throws.
        GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();

        // Started by name, so renaming the coroutine method breaks this call without a compile
        // error.
        StartCoroutine("levelOneMassUp");
    }

    void Update () {

        if (Globals.menu_open == 1)
        {
            // One row of mobs and one of shadow mobs per cycle; SpawnMobIntervaler restores the
            // flag 0.3 s later, so rows come about every 0.3 s plus a frame.
            if (LetsSpawnMob == true)
            {
                UnityEngine.Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);

                MobSpawner();
                MobSpawnerShadow();

                StartCoroutine("SpawnMobIntervaler");
                LetsSpawnMob = false;
            }

            // Bonuses only on levels 0 to 2.
            if (LetsSpawnBonus == true && Globals.CurLevel < 3)
            {
                // On level 0 bonuses wait until levelOneMass reaches 10; the flag stays set, so
                // this check runs again each frame.
                if (levelOneMass < 10 & Globals.CurLevel == 0)
                { return; }

                UnityEngine.Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);

                float xpos = XPosSetBonus();
                float ypos = Globals.MidHeight;

                // Level 2 drops a bonus about every 0.9 s, other levels every 10 s.
                if (Globals.CurLevel != 2)
                {
                    BonusTime = 10f;
                }
                else
                {
                    BonusTime = 0.9f;
                }

                StartCoroutine("SpawnBonusIntervaler");
                LetsSpawnBonus = false;

                GameObject go = null;

                if (Globals.CurLevel != 2)
                {
                    // Range with int bounds excludes the maximum, so this gives 1 to 4; every
                    // value hits a case, each about one time in four.
                    int chisl_bns = UnityEngine.Random.Range(1, 5);

                    switch (chisl_bns)
                    {
                        case 1:
                            go = Instantiate(BnsHldrShield);
                            break;
                        case 2:
                            go = Instantiate(BnsHldrVilka);
                            break;
                        case 3:
                            go = Instantiate(BnsHldrBulava);
                            break;
                        case 4:
                            go = Instantiate(BnsHldrBKfire);
                            break;
                    }
                }
                else
                {
                    // Level 2 only gives the Vilka bonus.
                    go = Instantiate(BnsHldrVilka);
                }

                // Placed at z = ClusHeight - 5 = 35, at mid height.
                go.transform.position = new Vector3(xpos, ypos, Globals.ClusHeight - 5);
            }
        }

    }

    private float XPosSetBonus()
    {
        UnityEngine.Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);

        float xpos = 0f;

        // Integer Range excludes the top: 0 to 39 normally, 5 to 34 on level 2.
        if (Globals.CurLevel != 2)
        {
            xpos = UnityEngine.Random.Range(0, 40);
        }
        else
        {
            xpos = UnityEngine.Random.Range(5, 35);
        }

        return xpos;
    }

    public IEnumerator levelOneMassUp()
    {
        // Also started by MobInits; each run just sets the value to 10 after 23 s.
        yield return new WaitForSeconds(23f);

        levelOneMass = 10;
    }

    private IEnumerator SpawnMobIntervaler()
    {
        yield return new WaitForSeconds(0.3f);

        LetsSpawnMob = true;
    }

    private IEnumerator SpawnBonusIntervaler()
    {
        yield return new WaitForSeconds(BonusTime);

        LetsSpawnBonus = true;
    }

    private void MobSpawner()
    {
        GameObject go = null;

        int ran_chs = 0;

        float xpos = 0;
        float ypos = 0;

        // Runs ClusWidth/2 + 1 times (21 for width 40); xpos grows by 2 before use, giving columns
        // x = 2, 4, ..., 42.
        for (int i = 0; i <= Globals.ClusWidth/2; i++)
        {
            xpos += 2f;

            int lvlnumrand = 0;

            // Chance per column is lvlnumrand out of 99, since Range(1, 100) yields 1 to 99. Level
            // 1 with 12 spawns in about 12% of columns, about 2.5 of 21. Level 3 uses 100, so
            // every column passes; any other level uses 0 and spawns nothing.
            if (Globals.CurLevel == 0) { lvlnumrand = levelOneMass; }
            if (Globals.CurLevel == 1) { lvlnumrand = 12; }
            if (Globals.CurLevel == 2) { lvlnumrand = 20; }
            if (Globals.CurLevel == 3) { lvlnumrand = 100; }

            if (UnityEngine.Random.Range(1, 100) <= lvlnumrand)
            {

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////
                //LEVEL___1

                if (Globals.CurLevel == 0)
                {
                    ran_chs = UnityEngine.Random.Range(1, 100);

                    // About 4 in 99 spawns are the high MobSimpUPbg; the rest are mid-height,
                    // chosen by a second roll whose thresholds cover 1 to 99.
                    if (ran_chs <= 4)
                    {
                        ypos = Globals.UpHeight;
                        go = Instantiate(MobSimpUPbg);
                    }
                    else
                    {
                        ran_chs = UnityEngine.Random.Range(1, 100);
                        ypos = Globals.MidHeight;

                        if (ran_chs <= 30) { go = Instantiate(MobSimpleGlassA); }
                        else if (ran_chs <= 60) { go = Instantiate(MobSimpleGlassB); }
                        else if (ran_chs <= 70) { go = Instantiate(MobSimpleGolova); }
                        else if (ran_chs <= 90) { go = Instantiate(MobSimple); }
                        else if (ran_chs <= 99) { go = Instantiate(MobSimpleBG); }
                    }
                } //Level0

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////
                //LEVEL___2

                if (Globals.CurLevel == 1)
                {
                    ran_chs = UnityEngine.Random.Range(1, 100);

                    // Level 1 raises the high-spawn share to 8 in 99.
                    if (ran_chs <= 8)
                    {
                        ypos = Globals.UpHeight;
                        go = Instantiate(MobSimpUPbg2);
                    }
                    else
                    {
                        ran_chs = UnityEngine.Random.Range(1, 100);
                        ypos = Globals.MidHeight;

                        if (ran_chs <= 30) { go = Instantiate(MobSimpleGlassA2); }
                        else if (ran_chs <= 60) { go = Instantiate(MobSimpleGlassB2); }
                        else if (ran_chs <= 65) { go = Instantiate(MobSimpleGolova); }
                        else if (ran_chs <= 70) { go = Instantiate(MobSimpleGolova2); }
                        else if (ran_chs <= 88) { go = Instantiate(MobSimple2TV); }
                        else if (ran_chs <= 90) { go = Instantiate(MobSimple2); }
                        else if (ran_chs <= 93) { go = Instantiate(MobSimpleBG3); }
                        else if (ran_chs <= 99) { go = Instantiate(MobSimpleBG2); }
                    }
                } //Level1

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////
                //LEVEL___3

                if (Globals.CurLevel == 2)
                {
                    ran_chs = UnityEngine.Random.Range(1, 100);

                    // Level 2 uses 12 in 99 and reuses the level 0 high prefab.
                    if (ran_chs <= 12)
                    {
                        ypos = Globals.UpHeight;
                        go = Instantiate(MobSimpUPbg);
                    }
                    else
                    {
                        ran_chs = UnityEngine.Random.Range(1, 100);
                        ypos = Globals.MidHeight;

                        if (ran_chs <= 30) { go = Instantiate(MobSimpleGlassA3); }
                        else if (ran_chs <= 60) { go = Instantiate(MobSimpleGlassB3); }
                        else if (ran_chs <= 65) { go = Instantiate(MobSimpleGolova2); }
                        else if (ran_chs <= 70) { go = Instantiate(MobSimpleGolova3); }
                        else if (ran_chs <= 80) { go = Instantiate(MobSimple2); }
                        else if (ran_chs <= 90) { go = Instantiate(MobSimple3); }
                        else if (ran_chs <= 93) { go = Instantiate(MobSimpleBG); }
                        else if (ran_chs <= 96) { go = Instantiate(MobSimpleBG2); }
                        else if (ran_chs <= 99) { go = Instantiate(MobSimpleBG3); }
                    }
                } //Level2

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////
                if (Globals.CurLevel == 3 && MobLev4Spawned == false)
                {
                    // Level 3 spawns only Boss3, once, at x = 22.5; ypos is still 0 here because
                    // no level branch above set it. The return ends this row, and later calls stop
                    // at the next check.
                    go = Instantiate(GmExec.Boss3);
                    go.transform.position = new Vector3(22.5f, ypos, Globals.ClusHeight - 5);

                    MobLev4Spawned = true;

                    // After 50 s GameWinNoBoss sets the hit text and loads scene_logo.
                    StartCoroutine("GameWinNoBoss");

                    return;
                }

                if (MobLev4Spawned == true) { return; }


                // Mobs share z = 35 and the row's column x.
                go.transform.position = new Vector3(xpos, ypos, Globals.ClusHeight - 5);
            }
        }
    }

    private void MobSpawnerShadow()
    {
        GameObject go = null;

        int ran_chs = 0;

        float xpos = 0;
        float ypos = 0;

        for (int i = 0; i <= Globals.ClusWidth / 2; i++)
        {
            xpos += 2f;

            // Shadow mobs use a fixed chance of 15 in 99 per column, at the low DwnHeight.
            int lvlnumrand = 15;

            if (UnityEngine.Random.Range(1, 100) <= lvlnumrand)
            {

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////
                //LEVEL___1

                if (Globals.CurLevel < 2)
                {
                    ran_chs = UnityEngine.Random.Range(1, 100);

                    if (ran_chs <= 0)
                    {
                        return;
                    }
                    else
                    {
                        ran_chs = UnityEngine.Random.Range(1, 100);
                        ypos = Globals.DwnHeight;

                        // ShadowMobsm is picked for two bands, 61 to 70 and 91 to 99, about 19 in
                        // 99.
                        if (ran_chs <= 30) { go = Instantiate(ShadowMobZip); }
                        else if (ran_chs <= 60) { go = Instantiate(ShadowMobTabl); }
                        else if (ran_chs <= 70) { go = Instantiate(ShadowMobsm); }
                        else if (ran_chs <= 90) { go = Instantiate(ShadowMobBG); }
                        else if (ran_chs <= 99) { go = Instantiate(ShadowMobsm); }
                    }
                } //Level0

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////

                else
                {
                    // On level 2 and above there are no shadow mobs: the method exits at the first
                    // column that passes the roll.
                    return;
                }

                ///////////////////////////////////////////////////////////////////////////////////////////////
                ///////////////////////////////////////////////////////////////////////////////////////////////

                go.transform.position = new Vector3(xpos, ypos, Globals.ClusHeight - 5);
            }
        }
    }

    public IEnumerator LevelWin()
    {
        int sTime = 0;

        // CurLevel is read when the coroutine starts: 110 s on level 2, 200 s otherwise, then
        // GmExec.EventWin is set.
        if (Globals.CurLevel == 2) { sTime = 110; }
        else { sTime = 200; }

        yield return new WaitForSeconds(sTime);

        GmExec.EventWin = true;
    }

    public IEnumerator GameWinNoBoss()
    {
        yield return new WaitForSeconds(50f);

        Globals.GlobalHit = "...No Win";

        StartCoroutine(FakeWinExit());
    }

    public IEnumerator LevelBoss()
    {
        yield return new WaitForSeconds(BOSSTime);

        GameObject boss = null;

        // Only levels 0 and 1 have a timed boss; other levels end the coroutine.
        if (Globals.CurLevel == 0) { boss = Instantiate(GmExec.Boss1); }
        else if (Globals.CurLevel == 1) { boss = Instantiate(GmExec.Boss2); }
        else { yield break; }

        UnityEngine.Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);

        // Boss x is an integer from 10 to 29.
        boss.transform.position = new Vector3(UnityEngine.Random.Range(10, 30), Globals.MidHeight, Globals.ClusHeight - 5);
    }

    /// <summary>
    /// Starts a level by arming both spawn cycles and starting the win, boss and levelOneMass
    /// timers. Calling it again while the cycles run adds more coroutines.
    /// </summary>
    public void MobInits()
    {
        LetsSpawnMob = true;
        LetsSpawnBonus = true;

        StartCoroutine("LevelWin");
        StartCoroutine("LevelBoss");

        StartCoroutine("levelOneMassUp");

        // Level 2 also gets a BonusBKfire instance 1.5 s in.
        if (Globals.CurLevel == 2) { StartCoroutine(ForaBKGPreTime()); }
    }

    private IEnumerator ForaBKGPreTime()
    {
        yield return new WaitForSeconds(1.5f);

        Instantiate(GmExec.BonusBKfire);
    }

    private IEnumerator FakeWinExit()
    {
        yield return new WaitForSeconds(2.0f);

        SceneManager.LoadScene("scene_logo");
    }
}
