/*
 * Holds static game state shared across scripts: playfield size, the three spawn heights, the menu
 * gate, score, level, lives and per-type flags. MobExecuter reads ClusWidth, ClusHeight, the
 * heights and CurLevel to place spawns, and Mob and MobExecuter act only while menu_open equals 1.
 */
using UnityEngine;

public class Globals : MonoBehaviour {

    /// <summary>
    /// MobExecuter walks ClusWidth/2 + 1 columns two units apart, so 40 gives 21 columns at x = 2
    /// to 42, and ClusHeight - 5, here 35, is the z where mobs and bonuses appear.
    /// </summary>
    public static int ClusWidth = 40;
    public static int ClusHeight = 40;
    public static int ClusYHalf = 120;

    public static int menu_open = 0;

    public static float UpHeight = 3f;
    public static float MidHeight = 1f;
    public static float DwnHeight = -2.5f;

    public static bool bns_stop;
    public static bool FlushLevel;

    public static int GlobalScore = 0;
    public static string GlobalHit;

    public static int CurLevel = 0;
    public static int PlayerLives;

    public static bool CUTdone = false;

    //--------------------------

    public static int MobsDestroyed = 0;
    public static bool MobsDestroyedBool = false;

    public static bool tvmob = false;
    public static bool boarmob = false;
    public static bool boxermob = false;
    public static bool boxermob4 = false;
    public static bool manmob = false;
    public static bool manmob2 = false;
    public static bool skeletmob = false;
    public static bool skeletUPmob = false;
    public static bool computermob = false;
    public static bool computerGREmob = false;
    public static bool tvREDmob = false;
    public static bool zipmob = false;
    public static bool zipgolovmob = false;
    public static bool zipsamomob = false;
    public static bool zipgolovUPmob = false;

    public static bool firstBoss = false;
    public static bool secBoss = false;
    public static bool MainBoss = false;

    public static bool bnsshield = false;
    public static bool bnsweap = false;
    public static bool bnsbkg = false;
    public static bool bnsbulav = false;

    public static bool winlev1 = false;
    public static bool winlev2 = false;
    public static bool winlev3 = false;
    public static bool winlevabs = false;
}
