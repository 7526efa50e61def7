/*
 * Plays the game scene through the Play helpers and judges the game by what ends up in Globals, in
 * components and on the console. Each test starts over with Play.Game, which clears the bool flags
 * of Globals and sets the level. It then steps the engine by frames of 0.02 seconds or by longer
 * waits. State carries on within a test, so each check sees every earlier frame and wait, and the
 * times named below add up across waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static Vector3 PlayerAt(GameExecuter game) { return game.CurPlayer.transform.position; }

    static Vector3 Ahead(GameExecuter game, float z) { return PlayerAt(game) + new Vector3(0, 0, z); }

    /// <summary>
    /// Drops a clone on the player's exact spot and plays one frame so the overlap is picked up; it
    /// returns the prefab it was given, not the clone.
    /// </summary>
    static GameObject Take(GameExecuter game, GameObject holder)
    {
        Play.Clone(holder, PlayerAt(game));
        Play.Frame();
        return holder;
    }

    static MobExecuter Mobs(GameExecuter game) { return game.GetComponent<MobExecuter>(); }

    static string Text(GameObject go) { return go.GetComponent<Text>().text; }

    [Fact]
    public void LevelPlaySpawnsRowsThenBossThenWinsTheLevel()
    {
        var game = Play.Game();
        Play.Frame();
        var rows = Play.All<Mob>();
        Assert.NotEmpty(rows);
        // Rows spawn at z 35 on the lanes x = 2 × i for i from 1 to 21, that is 2, 4, ..., 42.
        Assert.All(rows, m => Assert.Equal(35f, m.transform.position.z));
        Assert.All(rows, m => Assert.Contains(m.transform.position.x, Enumerable.Range(1, 21).Select(i => 2f * i)));
        Assert.Contains(rows, m => m.transform.position.y == Globals.DwnHeight);

        Play.Wait(1f);
        Assert.Contains(Play.All<Mob>(), m => m.transform.position.z < 35f);
        Assert.Equal(3, Globals.PlayerLives);

        // Waits add up: 110.1 seconds after the first frame Boss1 is the only BossHead, and 90
        // seconds later level 0 is won with no player action.
        Play.Wait(109.1f);
        Assert.Single(Play.All<BossHead>(), b => b.name == "Boss1(Clone)");
        Play.Wait(90f);
        Assert.Equal(1, Globals.CurLevel);
        Assert.True(Globals.winlev1);
    }

    [Fact]
    public void BonusesComeOnTheLevelsTimer()
    {
        // Level 0's first holder arrives between 22.9 and 23.1 seconds after loading.
        Play.Game(0);
        Play.Wait(22.9f);
        Assert.Empty(Play.All<BonusHolder>());
        Play.Wait(0.2f);
        Assert.Single(Play.All<BonusHolder>());

        // Level 1 sends one at once; it is gone by 9.9 seconds and the next is there by 10.2.
        Play.Game(1);
        Play.Wait(0.1f);
        Assert.Single(Play.All<BonusHolder>());
        Play.Wait(9.8f);
        Assert.Empty(Play.All<BonusHolder>());
        Play.Wait(0.3f);
        Assert.Single(Play.All<BonusHolder>());

        // Level 2 has, after 2 seconds, three holders of mode vilka_weapon and a single BKFire.
        Play.Game(2);
        Play.Wait(2f);
        Assert.Equal(3, Play.All<BonusHolder>().Length);
        Assert.All(Play.All<BonusHolder>(), h => Assert.Equal(BonusHolder.bonus_mode.vilka_weapon, h.bonus_modes));
        Assert.Single(Play.All<BKFire>());
    }

    [Fact]
    public void PlayerStandsWhereTheMousePointsOnTheGround()
    {
        var game = Play.Game();
        // The player stands on the ground at the pointed spot, at height 1.
        Input.mousePosition = new Vector3(556, 216, 0);
        Play.Frame();
        Play.Near(new Vector3(35, 1, 5), PlayerAt(game));

        // A point far off screen, or any point once menu_open is 0, leaves the player where it
        // was.
        Input.mousePosition = new Vector3(100000, 100000, 0);
        Play.Frame();
        Play.Near(new Vector3(35, 1, 5), PlayerAt(game));

        Globals.menu_open = 0;
        Input.mousePosition = new Vector3(400, 300, 0);
        Play.Frame();
        Play.Near(new Vector3(35, 1, 5), PlayerAt(game));
    }

    [Fact]
    public void EnemyContactCostsALifeAndTheLastOneEndsTheGame()
    {
        var game = Play.Game();
        Play.Frame();
        // A mob marked Destroyed is a wreck whose touch costs no life.
        var wreck = Play.Clone(Mobs(game).MobSimple, PlayerAt(game));
        wreck.GetComponent<Detail>().Destroyed = true;
        Play.Frame();
        Assert.Equal(3, Globals.PlayerLives);

        Assert.Contains("player damage", Play.Printed(() =>
        {
            Play.Clone(Mobs(game).MobSimpleBG, PlayerAt(game));
            Play.Frame();
        }));
        Assert.Equal(2, Globals.PlayerLives);
        Assert.Equal("Lives: 2", Text(GameObject.Find("LivesText")));

        // While EventBSblock is set, a MobSimpleGolova 20 units ahead takes no life within a
        // second.
        game.EventBSblock = true;
        Play.Clone(Mobs(game).MobSimpleGolova, PlayerAt(game) + new Vector3(0, 0, 20));
        Play.Wait(1f);
        Assert.Equal(2, Globals.PlayerLives);
        game.EventBSblock = false;

        // Losing the last life ends the game: menu_open drops to 0, the fader goes to black, and
        // scene_logo, which has a StartSound object, loads within 2 seconds.
        Globals.PlayerLives = 1;
        Play.Clone(game.Boss1, PlayerAt(game));
        Play.Frame();
        Assert.Equal(0, Globals.PlayerLives);
        Assert.Equal(0, Globals.menu_open);
        Assert.True(game._scrFader.ToBlack);
        Assert.Contains("scene: scene_logo", Play.Printed(() => Play.Wait(2f)));
        Assert.NotNull(GameObject.Find("StartSound"));
    }

    [Fact]
    public void EachBonusGivesItsWeaponUntilItsLifeTimeEnds()
    {
        var game = Play.Game();
        Play.Frame();
        // Child 0 of the player is on while the shield bonus is held and off while vilka is held.
        var shieldChild = game.CurPlayer.transform.GetChild(0).gameObject;

        Take(game, Mobs(game).BnsHldrShield);
        Assert.True(Globals.bnsshield);
        Assert.True(shieldChild.activeSelf);
        var shield = Play.All<Bonus>().Single(b => b.name == "BonusShield(Clone)");
        Assert.Same(game.CurPlayer.transform, shield.transform.parent);
        Play.Frame();
        Assert.Equal("SHIELD", Text(game.BnsText));

        Take(game, Mobs(game).BnsHldrVilka);
        Assert.True(Globals.bnsweap);
        Assert.False(shieldChild.activeSelf);
        // Taking vilka destroys the shield bonus, and a destroyed Unity object converts to false.
        Assert.False(shield);
        Play.Frame();
        Assert.Equal("VILKA", Text(game.BnsText));
        // After 10 seconds vilka has expired: no Bonus is left, child 0 is back on and the bonus
        // text is empty.
        Play.Wait(10f);
        Assert.Empty(Play.All<Bonus>());
        Assert.True(shieldChild.activeSelf);
        Assert.Equal("", Text(game.BnsText));

        Take(game, Mobs(game).BnsHldrBulava);
        Assert.True(Globals.bnsbulav);
        Assert.True(game.BonusBulava.activeSelf);
        Play.Wait(0.5f);
        Assert.Equal("BULAVA", Text(game.BnsText));
        var head = Play.All<WeaponCollid>().Single(w => w.name == "MaceHead");
        // Half a second after taking it, the mace head is 3 units ahead of the player; by 0.5 +
        // 9.6 = 10.1 seconds the mace is off.
        Play.Near(Ahead(game, 3), head.transform.position);
        Play.Wait(9.6f);
        Assert.False(game.BonusBulava.activeSelf);
        Assert.Equal("", Text(game.BnsText));

        Take(game, Mobs(game).BnsHldrBKfire);
        Assert.True(Globals.bnsbkg);
        var bullets = Play.All<MoveEffect>();
        // Ten shots sit at x = 5 + 4 × i for i from 0 to 9, and one frame later all are past z 9.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 5f + 4 * i), bullets.Select(b => b.transform.position.x));
        Play.Frame();
        Assert.All(Play.All<MoveEffect>(), b => Assert.True(b.transform.position.z > 9));
        Assert.Equal("BK FIRE", Text(game.BnsText));
    }

    [Fact]
    public void WeaponDestroysAnEnemyAndLeavesAHarmlessBlackWreck()
    {
        var game = Play.Game();
        Play.Frame();
        Take(game, Mobs(game).BnsHldrVilka);
        int kills = Globals.MobsDestroyed;

        // With vilka held, a mob 3 units ahead dies in one frame: 100 points, one more kill, and
        // an RndRotater left on its exact spot.
        var enemy = Play.Clone(Mobs(game).MobSimple, Ahead(game, 3));
        Play.Frame();
        Assert.True(enemy.GetComponent<Detail>().Destroyed);
        Assert.Equal(100, Globals.GlobalScore);
        Assert.Equal(kills + 1, Globals.MobsDestroyed);
        Assert.True(Globals.MobsDestroyedBool);
        Assert.True(Globals.tvmob);
        Assert.Contains(Play.All<RndRotater>(), e => e.transform.position.Equals(enemy.transform.position));
        Play.Frame();
        // new Color(0, 0, 0) has alpha 1, so this compares equal to opaque black field by field.
        Assert.Equal(new Color(0, 0, 0), enemy.transform.GetChild(0).GetComponent<SkinnedMeshRenderer>().material.GetColor("_Color"));
        Assert.Equal("100", Text(GameObject.Find("ScoreText")));

        // The wreck moved onto the player costs neither a life nor score.
        enemy.transform.position = PlayerAt(game);
        Play.Frame();
        Assert.Equal(3, Globals.PlayerLives);
        Assert.Equal(100, Globals.GlobalScore);
    }

    [Fact]
    public void BossPartsScoreAndTheBeatenBossEndsTheLevel()
    {
        var game = Play.Game();
        Play.Frame();
        // A lone Boss2 has stopped 6.1 seconds after spawning.
        var lone = Play.Clone(game.Boss2, new Vector3(40, 1, 35));
        Play.Wait(6.1f);
        Assert.Equal(0f, lone.GetComponent<Mob>().Speed);

        Take(game, Mobs(game).BnsHldrShield);
        // Three hits in one frame on Boss1, worth 9000 points together, bring BossChild to 0.
        var boss = Play.Clone(game.Boss1, Ahead(game, 3));
        string printed = Play.Printed(Play.Frame);
        Assert.Equal(3, Play.Count(printed, "BOSS HIT"));
        Assert.Equal(9000, Globals.GlobalScore);
        Assert.Equal(0, boss.GetComponent<BossHead>().BossChild);
        // At 0.5 seconds MAinBossMsg and EventBSblock are on, firstBoss is set and destroyed
        // BossDetails are detached; by 1.1 seconds CurLevel is 1 and both are off again.
        Play.Wait(0.5f);
        Assert.True(game.MAinBossMsg.activeSelf);
        Assert.True(game.EventBSblock);
        Assert.True(Globals.firstBoss);
        Assert.All(Play.All<BossDetail>().Where(d => d.Destroyed), d => Assert.Null(d.transform.parent));
        Play.Wait(0.6f);
        Assert.Equal(1, Globals.CurLevel);
        Assert.False(game.MAinBossMsg.activeSelf);
        Assert.False(game.EventBSblock);
    }

    [Fact]
    public void FinalBossBeatenWinsOrOtherwiseTheGameEnds()
    {
        var game = Play.Game(3);
        Play.Wait(1f);
        Assert.Single(Play.All<BossHead>());
        Assert.Empty(Play.All<Detail>());
        Assert.Empty(Play.All<BonusHolder>());
        // Left alone, the boss is not beaten: no scene has loaded by 51.9 seconds and GlobalHit
        // reads "...No Win", and scene_logo loads by 52.1.
        Assert.DoesNotContain("scene:", Play.Printed(() => Play.Wait(50.9f)));
        Assert.Equal("...No Win", Globals.GlobalHit);
        Assert.Contains("scene: scene_logo", Play.Printed(() => Play.Wait(0.2f)));

        game = Play.Game(3);
        Play.Frame();
        // BK fire beats the final boss within 1.5 seconds, and the logo scene then loads between
        // 13.5 and 15.5 seconds after the pickup.
        Take(game, Mobs(game).BnsHldrBKfire);
        Play.Wait(1.5f);
        Assert.Equal("WINNER!", Text(game.MAinBossMsg));
        Assert.True(Globals.winlevabs);
        Assert.True(Globals.MainBoss);
        Assert.Equal("ABSOLUTE WIN!", Globals.GlobalHit);
        Assert.True(game._scrFader.ToBlack);
        Assert.DoesNotContain("scene:", Play.Printed(() => Play.Wait(12f)));
        Assert.Contains("scene: scene_logo", Play.Printed(() => Play.Wait(2f)));
    }

    [Fact]
    public void HudShowsScoreAndLivesAndTheFaderClears()
    {
        var game = Play.Game();
        var image = game._scrFader.FadeImage;
        // The fade image, stretched to 800 × 600, is almost opaque after one frame and nearly
        // clear after 5 seconds.
        Assert.Equal(new Vector3(800, 600, 0), image.rectTransform.localScale);
        Play.Frame();
        Assert.True(image.color.a > 0.9f);
        Globals.GlobalScore = 1234;
        Play.Wait(5f);
        Assert.True(image.color.a < 0.01f);
        Assert.Equal("1234", Text(GameObject.Find("ScoreText")));
        Assert.Equal("Lives: 3", Text(GameObject.Find("LivesText")));
        Assert.False(game.MAinBossMsg.activeSelf);
    }

    [Fact]
    public void OneCollisionIsReadContactByContact()
    {
        var game = Play.Game();
        Play.Frame();
        var collid = game.CurPlayer.GetComponent<PlayerCollid>();
        // These are placed far from the player so no real overlap occurs; Touch calls the private
        // OnCollisionEnter by reflection with one Collision holding the given contacts in order.
        var wreck = Play.Clone(Mobs(game).MobSimple, new Vector3(-40, 1, 0));
        wreck.GetComponent<Detail>().Destroyed = true;
        var enemy = Play.Clone(Mobs(game).MobSimpleBG, new Vector3(-50, 1, 0));
        var holder = Play.Clone(Mobs(game).BnsHldrShield, new Vector3(-60, 1, 0));
        void Touch(params GameObject[] others) =>
            typeof(PlayerCollid).GetMethod("OnCollisionEnter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(collid, new object[] { new Collision { contacts = others.Select(o => new ContactPoint { otherCollider = o.GetComponent<Collider>() }).ToArray() } });

        // With the enemy first, the player event is raised and the holder is left uncollected.
        Touch(enemy, holder);
        Assert.True(game.EventPlayer);
        Assert.True(holder);
        game.EventPlayer = false;

        // With the wreck first there is no event, but the holder is collected: it is gone after
        // the frame and child 0 is on.
        Touch(wreck, holder);
        Assert.False(game.EventPlayer);
        Play.Frame();
        Assert.False(holder);
        Assert.True(game.CurPlayer.transform.GetChild(0).gameObject.activeSelf);

        // A wreck listed ahead of an enemy does not hide the enemy.
        Touch(wreck, enemy);
        Assert.True(game.EventPlayer);
    }

    [Fact]
    public void AHolderWithoutAModeIsReported()
    {
        var game = Play.Game();
        Play.Frame();
        // Even far from the player, a holder of mode none is reported within one frame.
        var holder = Play.Clone(Mobs(game).BnsHldrShield, new Vector3(-40, 1, 0));
        holder.GetComponent<BonusHolder>().bonus_modes = BonusHolder.bonus_mode.none;
        Assert.Contains("bonus not set!", Play.Printed(Play.Frame));
    }
}
