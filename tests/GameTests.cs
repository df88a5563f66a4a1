using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: the tests of this one class run one at a time, each through the
// example's own scenes and typed commands.
public class GameTests {
    static void Run(params string[] commands) {
        foreach (string command in commands) Program.Run(command);
    }

    static void Load(int scene) {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    static void WaitUntil(System.Func<bool> done) {
        for (int i = 0; i < 1000 && !done(); i++) Run("wait 0.02");
    }

    static T Find<T>() => Host.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    static List<GameObject> Named(string name) => Host.Objects.Where(o => o.name == name).ToList();
    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y;

    [Fact]
    public void MenuStartPlaysTheClickAndLoadsStage1() {
        Program.Begin();
        AudioSource click = Find<MainMenuScript>().GetComponent<AudioSource>();
        Run("press start");
        Assert.True(click.isPlaying);
        Assert.Equal("Stage 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StageStartShowsCountsAndNameAndResumesTheMusic() {
        PlayerPrefs.SetFloat("time", 12.5f);
        Load(1);
        StageManagerScript stage = StageManagerScript.instance;
        Assert.Equal(stage.absorbPlanetNum.ToString(), stage.absorbPlanetCountLabel.text);
        Assert.Equal(stage.expelPlanetNum.ToString(), stage.expelPlanetCountLabel.text);
        Assert.Equal("Stage 1", Find<SceneLabelScript>().GetComponent<Text>().text);
        Assert.True(AudioManagerScript.instance.music.isPlaying);
        Assert.InRange(AudioManagerScript.instance.music.time, 12.5f, 12.6f);
    }

    [Fact]
    public void ClickOnTheStartPlanetLaunchesAlongTheTangentOnce() {
        Load(1);
        PlayerScript player = PlayerScript.player;
        StartPlanetScript planet = StartPlanetScript.instance;
        Run("wait 1");
        Vector3 radial = player.transform.position - planet.transform.position;
        Assert.True(player.isStable);
        Assert.Equal(player.distance, radial.magnitude, 3);
        List<GameObject> burning = planet.listExplosions.ToList();
        Assert.NotEmpty(burning);

        Run("click 160 300");
        Vector3 speed = player.vul.currentSpeed;
        Assert.False(player.isStable);
        Assert.Equal(player.orbitMultiplier, speed.magnitude, 3);
        Assert.InRange(Dot(speed.normalized, radial.normalized), -0.05f, 0.05f);
        Assert.True(radial.x * speed.y - radial.y * speed.x > 0);
        Assert.False(planet);
        Assert.All(burning, explosion => Assert.False(explosion));
        GameObject big = Assert.Single(Named("Big Explosion"));
        Run("wait 1.1");
        Assert.False(big);

        int left = StageManagerScript.instance.absorbPlanetCount;
        Run("click 160 300");
        Assert.Equal(left - 1, StageManagerScript.instance.absorbPlanetCount);
    }

    [Fact]
    public void ClicksPlaceEmittersWhileTheirCountLasts() {
        Load(1);
        StageManagerScript stage = StageManagerScript.instance;
        for (int i = 1; i <= stage.absorbPlanetNum + 1; i++) {
            Run("click 600 500");
            Assert.Equal(System.Math.Max(stage.absorbPlanetNum - i, 0).ToString(), stage.absorbPlanetCountLabel.text);
        }
        for (int i = 1; i <= stage.expelPlanetNum + 1; i++) {
            Run("rclick 200 500");
            Assert.Equal(System.Math.Max(stage.expelPlanetNum - i, 0).ToString(), stage.expelPlanetCountLabel.text);
        }
        Assert.Equal(stage.absorbPlanetNum, Named("Planet In").Count);
        Assert.Equal(stage.expelPlanetNum, Named("Planet Out").Count);
        Vector3 placed = Named("Planet In")[0].transform.position;
        Assert.Equal(200 / 60f, placed.x, 3);
        Assert.Equal(200 / 60f, placed.y, 3);
        Assert.True(PlayerScript.player.isStable);
    }

    [Fact]
    public void EmittersMakeWavesThatGrowFadeSoundAndGo() {
        Load(1);
        Run("click 600 500");
        WaveEmitterScript emitter = Find<WaveEmitterScript>();
        Run($"wait {emitter.delay + 0.06}");
        WaveEffectScript wave = Find<WaveEffectScript>();
        float scale = wave.transform.localScale.x, alpha = wave.GetComponent<SpriteRenderer>().color.a;
        Run($"wait {wave.animDuration - 0.1}");
        Assert.True(wave.transform.localScale.x > scale);
        Assert.True(wave.GetComponent<SpriteRenderer>().color.a < alpha);
        Assert.True(wave.audio.isPlaying);
        Assert.Equal(1, wave.audio.volume);
        Run("wait 0.1");
        Assert.False(wave);

        Load(2);
        Run($"wait {Find<WaveEmitterScript>().delay + 0.06}");
        Assert.True(Find<WaveEffectScript>().audio.isPlaying);
        Assert.Equal(0, Find<WaveEffectScript>().audio.volume);
    }

    [Fact]
    public void InsideAnAreaTheBodyIsPulledOrPushedOutsideItBrakes() {
        foreach (string place in new[] { "click", "rclick" }) {
            Load(1);
            Run("wait 2.98", "click 160 300", "wait 0.02");
            VulnerableScript body = PlayerScript.player.vul;
            Vector3 speed = body.currentSpeed;
            Run("wait 0.02");
            Assert.Equal(speed.magnitude - body.brakeFactor * body.brakeFactor, body.currentSpeed.magnitude, 4);

            Vector3 at = body.transform.position;
            Run($"{place} {400 + 60 * (at.x + 2)} {300 + 60 * at.y}", "wait 0.04");
            WaveEmitterScript emitter = Assert.Single(body.waveEmitters);
            speed = body.currentSpeed;
            Vector3 away = body.transform.position - emitter.transform.position;
            Run("wait 0.02");
            Assert.Equal(place == "click", Dot(body.currentSpeed - speed, away) < 0);
            float reach = away.magnitude / emitter.waveEmissionArea.GetComponent<CircleCollider2D>().radius;
            Assert.Equal(emitter.waveForce * reach * reach, Dot(body.currentSpeed - speed, away.normalized), 4);
            WaitUntil(() => body.waveEmitters.Count == 0);
            Assert.Empty(body.waveEmitters);
        }
        VulnerableScript slow = PlayerScript.player.vul;
        slow.currentSpeed = new Vector3(slow.brakeFactor * slow.brakeFactor / 2, 0);
        Run("wait 0.06");
        Assert.Equal(Vector3.zero, slow.currentSpeed);
    }

    [Fact]
    public void ReachingTheTargetLoadsTheNextStageAfterFiveSecondsAndTheMenuAfterTheLast() {
        Load(1);
        EndPlanetScript target = Find<EndPlanetScript>();
        PlayerScript player = PlayerScript.player;
        Run("click 640 300", "wait 2.98", "click 160 300");
        WaitUntil(() => !player);
        Assert.False(player);
        Run("wait 4.9");
        Assert.False(target);
        Assert.Equal(1, Scene);
        float music = AudioManagerScript.instance.music.time;
        Run("wait 0.1");
        Assert.Equal(2, Scene);
        Assert.InRange(AudioManagerScript.instance.music.time, music, music + 0.3f);

        Run("click 400 180", "wait 3.28", "click 160 300", "wait 10");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void TheObstacleOrLeavingTheScreenReloadsTheStageAfterTwoSecondsTheButtonAtOnce() {
        foreach (int scene in new[] { 2, 1 }) {
            Load(scene);
            StageManagerScript stage = StageManagerScript.instance;
            PlayerScript player = PlayerScript.player;
            Run("wait 2.98", "click 160 300");
            WaitUntil(() => stage.currentState == StageManagerScript.GameState.FAILED);
            Assert.Equal(scene == 1, (bool)player);
            Run("wait 1.9");
            Assert.Same(stage, StageManagerScript.instance);
            Run("wait 0.2");
            Assert.NotSame(stage, StageManagerScript.instance);
            Assert.Equal(scene, Scene);
        }
        StageManagerScript before = StageManagerScript.instance;
        Run("press reload");
        Assert.NotSame(before, StageManagerScript.instance);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ExplosionsJitterWithinTheirRadiusUntilTheirCountEnds() {
        Load(1);
        StartPlanetScript planet = StartPlanetScript.instance;
        Run("wait 2");
        Assert.Equal(planet.numExplosions, planet.listExplosions.Count);
        foreach (GameObject burning in planet.listExplosions) {
            BigExplosionScript explosion = burning.GetComponent<BigExplosionScript>();
            Vector3 offset = burning.transform.position - planet.transform.position;
            Assert.True(burning);
            Assert.InRange(offset.x, -explosion.radius, explosion.radius);
            Assert.InRange(offset.y, -explosion.radius, explosion.radius);
        }
        Assert.Contains(planet.listExplosions, burning => burning.transform.position.x != planet.transform.position.x);

        GameObject small = ExplosionInstantiatorScript.instance.InstantiateExplosion(0, new Vector3(2, 2), 0.5f, 1);
        float loop = small.GetComponent<LoopingClip>().length;
        Run($"wait {2 * loop - 0.04}");
        Assert.True(small);
        Run("wait 0.1");
        Assert.False(small);
    }
}
