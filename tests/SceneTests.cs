/*
 * Drives two scenes frame by frame through the Play helper and checks what they show. The logo
 * test samples speakers, lens flare, smoke and skeleton animation at set waits to trace a
 * repeating timed sequence. The rope test reads the labels GUILayout records and the line each
 * number key prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void LogoSceneRunsItsThreeStagesAndStartsOverWhenTheMusicEnds()
    {
        Play.Load("scene_logo");
        Play.Frame();
        var start = GameObject.Find("StartSound").GetComponent<StartSound>();
        var speakers = start.noisearray.Select(s => s.GetComponent<SpeakNoise>()).ToArray();
        var flare = start._cam.GetComponent<DirtyLensFlare>();
        var smoke = start.Smoke.GetComponent<ParticleSystem>();
        Assert.True(start.Skeleton.GetComponent<Animation>().isPlaying);
        Assert.All(speakers, s => Assert.False(s.LetsNoise));

        // The waits add up, so the checks fall at 1.1, 2.6, 4.6, 6.1 and 7.1 seconds after the
        // first frame; changing one wait shifts every later check.
        Play.Wait(1.1f);
        Assert.All(speakers, s => Assert.True(s.LetsNoise));
        Assert.Equal(0.39f, flare.flareIntensity);
        Play.Wait(1.5f);
        Assert.All(speakers, s => Assert.Equal(6f, s.power));
        Assert.Equal(5f, smoke.emissionRate);
        Assert.Equal(1.31f, flare.flareIntensity);
        Play.Wait(2f);
        Assert.All(speakers, s => Assert.False(s.LetsNoise));
        Assert.Equal(0f, flare.flareIntensity);

        // At 6.1 seconds, power, smoke and animation are back at their starting values, which
        // shows the sequence starts over.
        Play.Wait(1.5f);
        Assert.All(speakers, s => Assert.Equal(3f, s.power));
        Assert.Equal(0f, smoke.emissionRate);
        Assert.True(start.Skeleton.GetComponent<Animation>().isPlaying);
        Play.Wait(1f);
        Assert.All(speakers, s => Assert.True(s.LetsNoise));
    }

    [Fact]
    public void RopeSamplesShowTheirLabelsAndKeysLoadTheScenes()
    {
        Play.Load("0");
        Play.Frame();
        Assert.Equal("Press 1-4 to select different sample scenes", GUILayout.labels[0]);
        Assert.StartsWith("Lamp rope physics test", GUILayout.labels[1]);
        Assert.Equal(4, GUILayout.labels.Count);

        var keys = new[] { KeyCode.Alpha2, KeyCode.Alpha1, KeyCode.Alpha4, KeyCode.Alpha3 };
        // Each key's output is captured separately. The printed scene number is the key's digit
        // minus one, so Alpha2 gives scene: 1.
        var loaded = keys.Select(key => Play.Printed(() => { Input.Press(key); Play.Frame(); }).Trim()).ToArray();
        Assert.Equal(new[] { "scene: 1", "scene: 0", "scene: 3", "scene: 2" }, loaded);

        Play.Load("1");
        Play.Frame();
        Assert.StartsWith("Simple persistent rope test", GUILayout.labels[1]);
        Play.Load("2");
        Play.Frame();
        Assert.Empty(GUILayout.labels);
    }
}
