// The host's part of the scenes: the objects and prefabs that the editor would hold, built in code.
using System;
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;

public static class Scenes
{
    /// <summary>Builds "game", "scene_logo" or a build index 0-3, and says which.</summary>
    public static void Build(string scene)
    {
        // An unknown name prints a note and leaves the scene empty, since the old objects are
        // already gone when the builder is called.
        Console.WriteLine("scene: " + scene);
        switch (scene)
        {
            case "game": Game(); break;
            case "scene_logo": Logo(); break;
            // Sample activates its root before returning, so the logic script added here wakes at
            // once; its Start waits for the next frame.
            case "0": Sample().AddComponent<LogicLamp>(); break;
            case "1": Sample().AddComponent<LogicSimpleRopes>(); break;
            case "2":
            case "3": Sample(); break;
            default: Console.WriteLine("no such scene: " + scene); break;
        }
    }

    /// <summary>A root is made inactive, so that its scripts wake only once it is set up.</summary>
    static GameObject Obj(string name, Vector3 position, GameObject parent = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        // Only a root is made inactive; a child stays active itself but counts as inactive until
        // its root is switched on, so a whole tree wakes together.
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        go.transform.position = position;
        return go;
    }

    static GameObject Sample()
    {
        var go = Obj("LogicGlobal", default);
        go.AddComponent<LogicGlobal>();
        go.SetActive(true);
        return go;
    }

    static void Logo()
    {
        var logo = Obj("StartSound", default);
        // The six-second clip keeps the source playing for six seconds after Play.
        logo.AddComponent<AudioSource>().clip = new AudioClip { name = "music", length = 6f };
        var start = logo.AddComponent<StartSound>();
        start.NoiseTime = 1f;
        start.NoiseTime2 = 2.5f;
        start.NoiseTime3 = 4.5f;
        start.Skeleton = Obj("Skeleton", new Vector3(0, 0, 2));
        start.Skeleton.AddComponent<Animation>();
        start.noisearray = new[] { Obj("SpeakerLeft", new Vector3(-3, 0, 2)), Obj("SpeakerRight", new Vector3(3, 0, 2)) };
        foreach (var speaker in start.noisearray) speaker.AddComponent<SpeakNoise>();
        start.Smoke = Obj("Smoke", new Vector3(0, 0, 3));
        start.Smoke.AddComponent<ParticleSystem>();
        start._cam = Obj("Camera", new Vector3(0, 1, -10));
        start._cam.AddComponent<Camera>();
        start._cam.AddComponent<DirtyLensFlare>();
        // Each of these is a root of its own, so each must be switched on; this comes last, so
        // every Awake finds the fields above already filled.
        foreach (var go in new[] { logo, start.Skeleton, start.noisearray[0], start.noisearray[1], start.Smoke, start._cam }) go.SetActive(true);
    }

    static void Game()
    {
        // The effect is never activated here: it is only a template that enemies and boss parts
        // clone, and it carries a one-second DieTimer.
        var effect = Obj("DestroyEffect", default);
        effect.AddComponent<RndRotater>();
        effect.AddComponent<DieTimer>().SecondsToDie = 1f;

        // GameExecuter looks up MobExecuter on its own object in Start, so the two must share this
        // object.
        var exec = Obj("gameexecuter", default);
        var game = exec.AddComponent<GameExecuter>();
        var mobs = exec.AddComponent<MobExecuter>();
        exec.AddComponent<CurvedWorld_Controller>();

        var cam = Obj("Camera", new Vector3(22, 50, 12));
        cam.AddComponent<Camera>().orthographicSize = 25f;
        // The ground sits on layer 15, apart from the enemies' 12 and the holders' 10.
        var ground = Obj("Ground", new Vector3(22, 0, 10), null, 15);
        ground.AddComponent<Collider>().size = new Vector3(200, 1, 200);

        game.CurPlayer = Obj("Player", new Vector3(22, 1, 0));
        game.CurPlayer.AddComponent<PlayerControl>();
        game.CurPlayer.AddComponent<PlayerCollid>();
        game.CurPlayer.AddComponent<Rigidbody>();
        game.CurPlayer.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        Obj("PlayerShield", new Vector3(22, 1, 0), game.CurPlayer);

        var score = Obj("ScoreText", default);
        score.AddComponent<Text>();
        score.AddComponent<ScoreText>();
        var lives = Obj("LivesText", default);
        lives.AddComponent<Text>();
        lives.AddComponent<LivesText>();
        game.BnsText = Obj("BonusText", default);
        game.BnsText.AddComponent<Text>();
        // GameExecuter.Start hides the boss message, so it is shown only when BossTextEnabl is
        // raised.
        game.MAinBossMsg = Obj("BossMessage", default);
        game.MAinBossMsg.AddComponent<Text>().text = "BOSS!";
        // The fader is made directly with typeof(RectTransform), which Obj cannot pass, because
        // Image.rectTransform casts the transform and would fail on a plain one.
        var fader = new GameObject("Fader", typeof(RectTransform));
        fader.SetActive(false);
        game._scrFader = fader.AddComponent<ScrFader>();
        game._scrFader.FadeImage = fader.AddComponent<Image>();

        // The mace: hidden until taken; its rope's end follows the player and carries the head.
        game.BonusBulava = Obj("Bulava", default);
        var bulava = game.BonusBulava.AddComponent<Bonus>();
        bulava.BnsName = "BULAVA";
        bulava.LifeTime = 10f;
        bulava.bonus_afterlifes = Bonus.bonus_afterlife.hide;
        // The rope's end exists before the mace's root is switched on, so UltimateRope's Awake can
        // record its start position for Regenerate.
        var rope = Obj("Rope", default, game.BonusBulava);
        rope.AddComponent<UltimateRope>();
        var ropeEnd = Obj("RopeEnd", default, rope);
        ropeEnd.AddComponent<RopeNode>();
        ropeEnd.AddComponent<Rigidbody>().isKinematic = true;
        // The head is a child of the rope's end, three units out along z, so it moves with that
        // end.
        Weapon("MaceHead", new Vector3(0, 0, 3), new Vector3(4, 8, 4), ropeEnd);

        var steam = Obj("Steam", default);
        steam.AddComponent<SteamManager>();
        steam.AddComponent<SteamStatsAndAchievements>();

        // None of these roots is activated here: they stay inactive templates kept in
        // MobExecuter's fields, each scoring 100 and sharing one destroy effect; a type used twice
        // still gets its own template.
        mobs.MobSimple = Enemy("MobSimple", Mob.mob_type.tvmob, effect);
        mobs.MobSimpleBG = Enemy("MobSimpleBG", Mob.mob_type.boarmob, effect);
        mobs.MobSimpleGlassA = Enemy("MobSimpleGlassA", Mob.mob_type.boxermob, effect);
        mobs.MobSimpleGlassB = Enemy("MobSimpleGlassB", Mob.mob_type.boxermob4, effect);
        mobs.MobSimpleGolova = Enemy("MobSimpleGolova", Mob.mob_type.manmob, effect);
        mobs.MobSimpUPbg = Enemy("MobSimpUPbg", Mob.mob_type.skeletUPmob, effect);
        mobs.MobSimple2 = Enemy("MobSimple2", Mob.mob_type.manmob2, effect);
        mobs.MobSimple2TV = Enemy("MobSimple2TV", Mob.mob_type.tvREDmob, effect);
        mobs.MobSimpleBG2 = Enemy("MobSimpleBG2", Mob.mob_type.boarmob, effect);
        mobs.MobSimpleGlassA2 = Enemy("MobSimpleGlassA2", Mob.mob_type.computermob, effect);
        mobs.MobSimpleGlassB2 = Enemy("MobSimpleGlassB2", Mob.mob_type.computerGREmob, effect);
        mobs.MobSimpleGolova2 = Enemy("MobSimpleGolova2", Mob.mob_type.skeletmob, effect);
        mobs.MobSimpUPbg2 = Enemy("MobSimpUPbg2", Mob.mob_type.skeletUPmob, effect);
        mobs.MobSimple3 = Enemy("MobSimple3", Mob.mob_type.tvmob, effect);
        mobs.MobSimpleBG3 = Enemy("MobSimpleBG3", Mob.mob_type.boarmob, effect);
        mobs.MobSimpleGlassA3 = Enemy("MobSimpleGlassA3", Mob.mob_type.computermob, effect);
        mobs.MobSimpleGlassB3 = Enemy("MobSimpleGlassB3", Mob.mob_type.computerGREmob, effect);
        mobs.MobSimpleGolova3 = Enemy("MobSimpleGolova3", Mob.mob_type.skeletmob, effect);
        mobs.ShadowMobsm = Enemy("ShadowMobsm", Mob.mob_type.zipmob, effect);
        mobs.ShadowMobBG = Enemy("ShadowMobBG", Mob.mob_type.zipgolovmob, effect);
        mobs.ShadowMobZip = Enemy("ShadowMobZip", Mob.mob_type.zipsamomob, effect);
        mobs.ShadowMobTabl = Enemy("ShadowMobTabl", Mob.mob_type.zipgolovUPmob, effect);

        // Like the enemies, the four holders stay inactive templates.
        mobs.BnsHldrShield = Holder("BnsHldrShield", BonusHolder.bonus_mode.shield);
        mobs.BnsHldrVilka = Holder("BnsHldrVilka", BonusHolder.bonus_mode.vilka_weapon);
        mobs.BnsHldrBulava = Holder("BnsHldrBulava", BonusHolder.bonus_mode.bulava);
        mobs.BnsHldrBKfire = Holder("BnsHldrBKfire", BonusHolder.bonus_mode.bkfire);

        // One half-second clip is shared by the audio source of every boss part.
        var hit = new AudioClip { name = "hit", length = 0.5f };
        // The bosses get 3, 4 and 5 parts and stay inactive, like the enemies.
        game.Boss1 = Boss("Boss1", BossHead.boss_type.first, 3, effect, hit);
        game.Boss2 = Boss("Boss2", BossHead.boss_type.second, 4, effect, hit);
        game.Boss3 = Boss("Boss3", BossHead.boss_type.Mboss, 5, effect, hit);

        // The shield and fork are weapons with a Bonus and stay inactive; of the bonuses only the
        // mace is switched on below.
        game.BonusShield = BonusWeapon("BonusShield", "SHIELD", new Vector3(6, 8, 6));
        game.BonusVilka = BonusWeapon("BonusVilka", "VILKA", new Vector3(4, 8, 8));
        game.BonusBKfire = Obj("BonusBKfire", default);
        var fire = game.BonusBKfire.AddComponent<Bonus>();
        fire.BnsName = "BK FIRE";
        fire.LifeTime = 3f;
        // The bullet is a separate inactive root, not a child, so cloning the fire bonus does not
        // clone it; it carries MoveEffect and a two-second DieTimer.
        game.BonusBKfire.AddComponent<BKFire>().bullet = Weapon("FireBullet", default, new Vector3(4, 8, 2));
        game.BonusBKfire.GetComponent<BKFire>().bullet.AddComponent<MoveEffect>();
        game.BonusBKfire.GetComponent<BKFire>().bullet.AddComponent<DieTimer>().SecondsToDie = 2f;

        // These eleven roots wake now, in this order, running each component's Awake and, for
        // enabled behaviours, OnEnable; every Start waits for the first frame.
        foreach (var go in new[] { exec, cam, ground, game.CurPlayer, score, lives, game.BnsText, game.MAinBossMsg, fader, game.BonusBulava, steam })
            go.SetActive(true);
    }

    /// <summary>An enemy: Mob, Detail and a layer-12 box on the root, a body that blackens.</summary>
    static GameObject Enemy(string name, Mob.mob_type type, GameObject effect)
    {
        // Layer 12 is the one WeaponCollid damages, and the Detail beside the Mob is what it
        // marks; Detail then adds this Score of 100 to the global score once.
        var root = Obj(name, default, null, 12);
        var mob = root.AddComponent<Mob>();
        mob.mob_types = type;
        mob.Score = 100;
        mob.DestroyEffect = effect;
        root.AddComponent<Detail>();
        root.AddComponent<Collider>().size = new Vector3(1.8f, 2, 1.8f);
        root.AddComponent<DieTimer>().SecondsToDie = 4f;
        var body = Obj("body", default, root);
        body.AddComponent<SkinnedMeshRenderer>();
        // SkinnedBlack is pointed at the root, the object that holds Mob and Detail.
        body.AddComponent<SkinnedBlack>().GlobalParent = root;
        return root;
    }

    /// <summary>A bonus holder on layer 10 that rolls towards the player like an enemy.</summary>
    static GameObject Holder(string name, BonusHolder.bonus_mode mode)
    {
        // Layer 10, not 12, so weapons do not damage a holder; the Mob added is left at its
        // defaults.
        var root = Obj(name, default, null, 10);
        root.AddComponent<BonusHolder>().bonus_modes = mode;
        root.AddComponent<Mob>();
        root.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        root.AddComponent<DieTimer>().SecondsToDie = 4f;
        return root;
    }

    /// <summary>Weapons' boxes are larger than the player's, and tall enough for low and high enemies.</summary>
    static GameObject Weapon(string name, Vector3 position, Vector3 size, GameObject parent = null)
    {
        var go = Obj(name, position, parent);
        go.AddComponent<WeaponCollid>();
        go.AddComponent<Collider>().size = size;
        go.AddComponent<Rigidbody>().isKinematic = true;
        return go;
    }

    static GameObject BonusWeapon(string name, string title, Vector3 size)
    {
        var go = Weapon(name, default, size);
        var bonus = go.AddComponent<Bonus>();
        bonus.BnsName = title;
        bonus.LifeTime = 10f;
        return go;
    }

    static GameObject Boss(string name, BossHead.boss_type type, int parts, GameObject effect, AudioClip hit)
    {
        var root = Obj(name, default);
        var head = root.AddComponent<BossHead>();
        head.BossChild = parts;
        head.boss_types = type;
        // Only the third boss, of type Mboss, is the main boss.
        head.MainBoss = type == BossHead.boss_type.Mboss;
        var mob = root.AddComponent<Mob>();
        mob.isBoss = true;
        mob.Speed = 5f;
        for (int i = 0; i < parts; i++)
        {
            // Parts are spread four units apart and centred on the root: 3 parts sit at x = -4, 0,
            // 4 and 4 parts at -6, -2, 2, 6, leaving a unit between their three-unit boxes.
            var part = Obj(name + "Part" + i, new Vector3(4 * i - 2 * (parts - 1), 0, 0), root, 12);
            // BossDetail, not Detail, so WeaponCollid takes its boss branch and also sets BossHit.
            var detail = part.AddComponent<BossDetail>();
            detail.BSparent = root;
            detail.DestroyEffect = effect;
            part.AddComponent<Collider>().size = new Vector3(3, 3, 3);
            part.AddComponent<Rigidbody>().isKinematic = true;
            part.AddComponent<MeshRenderer>();
            part.AddComponent<AudioSource>().clip = hit;
            part.AddComponent<ParticleSystem>();
            var black = part.AddComponent<SkinnedBlack>();
            // A boss part has a MeshRenderer, not a skinned one, and points SkinnedBlack at itself
            // rather than at the boss root.
            black.IsSkinned = false;
            black.GlobalParent = part;
        }
        return root;
    }
}
