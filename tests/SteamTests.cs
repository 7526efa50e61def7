/*
 * Runs a Steam-enabled game and inspects the lines it prints for achievements and stats. The first
 * test presets NumMobs to 95, then spawns a bonus holder and five mobs at the player and sets the
 * TV flag. It expects each tier up to 100 exactly once, and a reloaded game must report the same
 * total. The second test checks that a boss flag unlocks only on a later frame and not while
 * menu_open is 0.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using Xunit;

public class SteamTests
{
    [Fact]
    public void PlayUnlocksAchievementsOnceAndStoresTheKillTotal()
    {
        SteamUserStats.SetStat("NumMobs", 95);
        var game = Play.Game(steam: true);
        string printed = Play.Printed(() =>
        {
            Play.Wait(0.1f);
            var mobs = game.GetComponent<MobExecuter>();
            Play.Clone(mobs.BnsHldrVilka, game.CurPlayer.transform.position);
            Play.Frame();
            // Five mobs stand in a row 2.5 units ahead of the player. With the preset 95, the
            // expected total is 100, which reaches DESTR_MOB_100 but not 200.
            foreach (var x in new[] { -1f, -0.5f, 0f, 0.5f, 1f })
                Play.Clone(mobs.MobSimple, game.CurPlayer.transform.position + new Vector3(x, 0, 2.5f));
            Play.Wait(0.1f);
            Globals.tvmob = true;
            Play.Wait(0.1f);
        });
        Assert.Equal(1, Play.Count(printed, "Steam: achievement DESTR_BNS_WEAP"));
        Assert.Equal(1, Play.Count(printed, "Steam: achievement DESTR_TV_1"));
        Assert.True(Globals.tvmob);
        foreach (var tier in new[] { 10, 20, 30, 40, 50, 100 })
            Assert.Equal(1, Play.Count(printed, "Steam: achievement DESTR_MOB_" + tier));
        Assert.DoesNotContain("DESTR_MOB_200", printed);
        Assert.Equal("Steam: stat NumMobs = 100", LastNumMobs(printed));

        // The next game of the session loads the stat that already holds these kills.
        printed = Play.Printed(() =>
        {
            Play.Load("game");
            Play.Wait(0.1f);
            Globals.firstBoss = true;
            Play.Wait(0.1f);
        });
        Assert.Equal(1, Play.Count(printed, "Steam: achievement DESTR_BOSS1"));
        Assert.Equal("Steam: stat NumMobs = 100", LastNumMobs(printed));
    }

    /// <summary>
    /// Takes the last trimmed output line that mentions NumMobs; Last throws if no line does.
    /// </summary>
    static string LastNumMobs(string printed) { return printed.Trim().Split('\n').Last(l => l.Contains("NumMobs")).Trim(); }

    [Fact]
    public void NothingIsUnlockedBeforeStatsArriveOrWhilePlayStopped()
    {
        Play.Game(steam: true);
        Globals.MainBoss = true;
        // On the first frame the flag stays set and nothing is reported; it unlocks and clears on
        // the next frame.
        Assert.DoesNotContain("Steam:", Play.Printed(Play.Frame));
        Assert.True(Globals.MainBoss);
        Assert.Contains("Steam: achievement DESTR_BOSSM", Play.Printed(Play.Frame));
        Assert.False(Globals.MainBoss);

        Globals.menu_open = 0;
        Globals.secBoss = true;
        Play.Frame();
        Assert.True(Globals.secBoss);
        Globals.menu_open = 1;
        Assert.Contains("Steam: achievement DESTR_BOSS2", Play.Printed(Play.Frame));
    }
}
