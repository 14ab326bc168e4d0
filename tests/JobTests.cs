/*
 * Drives the game without a screen: each test sends text commands (press, tap, wait, touch) to
 * Host and checks scene objects, player state, UI, saved preferences and the joined command log.
 * xUnit builds a new instance for each test, so the constructor clears the two saved keys and
 * starts the host before every test. The tests read and write shared statics (Host, Player,
 * PlayerLoop, PlayerPrefs, Store), which is why the assembly attribute turns off parallel runs.
 * Fly keeps the player in the air so that timed checks are not cut short by a game over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each through Scenes.Load and the player loop as the example joins them.
public class JobTests
{
    public JobTests()
    {
        // The keys are removed before Host.Start, so startup finds no best score and no ad removal
        // from an earlier test.
        PlayerPrefs.DeleteKey("HighScore");
        PlayerPrefs.DeleteKey("AdsHasRemoved");
        Host.Start();
    }

    /// <summary>
    /// Runs the commands in order and joins each returned log into one string, so one Contains can
    /// search output from the whole sequence.
    /// </summary>
    static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));
    /// <summary>
    /// Used for objects the tests expect to be inactive (MainMenu, InGame) as well as active ones,
    /// since several asserts read activeSelf as false from its result.
    /// </summary>
    static GameObject Any(string name) => PlayerLoop.objects.Find(g => g.name == name);
    static int Count(string name) => PlayerLoop.objects.Count(g => g.name == name);
    static Vector3 PlayerAt => Player.playerRB.transform.position;

    // keeps the player up, bouncing it off the floor whenever it falls fast
    static void Fly(float seconds)
    {
        // The step count is seconds over the frame time: at 0.02 s a frame, Fly(0.3f) runs 15
        // steps. Each step either bounces the player off the floor, once it falls faster than 4
        // units a second, or waits one frame.
        for (int i = 0; i < seconds / Time.unscaledDeltaTime; i++)
        {
            Host.Run(Player.playerRB.velocity.y < -4 ? "touch Floor" : "wait 0.02");
        }
    }

    [Fact]
    public void MainMenuWaitsWithTimeStoppedWhileTheCoverFades()
    {
        // Before the game starts, time is stopped: the player stays at height 0 while the cover
        // fades from about half alpha to fully clear and is then disabled.
        Image cover = Any("FadeIn").GetComponent<Image>();
        Run("wait 0.5");
        Assert.True(Any("MainMenu").activeSelf);
        Assert.False(Any("InGame").activeSelf);
        Assert.Equal(0, PlayerAt.y);
        Assert.InRange(cover.color.a, 0.4f, 0.6f);
        Run("wait 0.6");
        Assert.Equal(0, cover.color.a);
        Assert.False(cover.enabled);
    }

    [Fact]
    public void TapToPlayStartsPlay()
    {
        Run("press TapToPlay", "wait 0.5");
        Assert.True(Any("InGame").activeSelf);
        Assert.False(Any("MainMenu").activeSelf);
        Assert.True(Any("Spawner").activeSelf);
        // Falling below -1 in half a second shows that gravity runs once play starts.
        Assert.True(PlayerAt.y < -1);
    }

    [Fact]
    public void TapPutsAPlatformThatGrowsHoldsAndShrinksAway()
    {
        Run("press TapToPlay");
        // Screen point (828, 960) maps to world (1.5, 0), and a platform costs 10 power (100 to
        // 90). It grows to about 2 wide by 0.3 s, holds for 3.5 s, shrinks over the next 0.8 s and
        // is gone 1.5 s later.
        Assert.Contains("play tap", Run("tap 828 960"));
        GameObject platform = GameObject.Find("Platform(Clone)");
        Assert.Equal(new Vector2(1.5f, 0), (Vector2)platform.transform.position);
        Assert.Equal(90, Player.playerPower);
        Fly(0.3f);
        float full = platform.transform.localScale.x;
        Assert.InRange(full, 2, 2.2f);
        Fly(3.5f);
        Assert.Equal(full, platform.transform.localScale.x);
        Fly(0.8f);
        Assert.InRange(platform.transform.localScale.x, 1, full - 0.1f);
        Fly(1.5f);
        Assert.False(platform);
    }

    [Fact]
    public void TapIsRefusedOnTheBlackHoleAndBelowTenPowerAndOnlyPlaysOutsidePlay()
    {
        // Before play, a tap only plays its sound. Point (252, 1536) maps to (-1.5, 3), the black
        // hole's spot, where a tap fizzles into an explosion and costs nothing. Ten paid taps
        // bring power from 100 to 0, so the eleventh fizzles as well.
        Assert.Contains("play tap", Run("tap 828 960"));
        Assert.Equal(0, Count("Platform(Clone)") + Count("Explosion(Clone)"));
        Run("press TapToPlay");
        Assert.Contains("play fizzle", Run("tap 252 1536"));
        Assert.Equal(new Vector2(-1.5f, 3), (Vector2)GameObject.Find("Explosion(Clone)").transform.position);
        Assert.Equal(0, Count("Platform(Clone)"));
        Assert.Equal(100, Player.playerPower);
        Run(Enumerable.Repeat("tap 828 960", 10).ToArray());
        Assert.Contains("play fizzle", Run("tap 828 960"));
        Assert.Equal(10, Count("Platform(Clone)"));
        Assert.Equal(2, Count("Explosion(Clone)"));
        Assert.Equal(0, Player.playerPower);
        Fly(2.1f);
        Assert.Equal(0, Count("Explosion(Clone)"));
    }

    [Fact]
    public void TapOnThePlayerSaysOuchAboveIt()
    {
        Run("press TapToPlay");
        Vector3 at = PlayerAt;
        Run("tap 540 960");
        GameObject dialogue = GameObject.Find("Dialogue(Clone)");
        // The line spoken on a tap on the player is either form of "Ouch". It is a child of the
        // player, 0.7 to 1.3 units above it, and is gone within 3.1 s.
        Assert.Contains(dialogue.GetComponent<TextMesh>().text, new[] { "Ouch", "Ouch!" });
        Assert.Same(Player.playerRB.transform, dialogue.transform.parent);
        Assert.InRange(dialogue.transform.position.y - at.y, 0.7f, 1.3f);
        Fly(3.1f);
        Assert.False(dialogue);
    }

    [Fact]
    public void PlayerBouncesOffAPlatformWhichShrinksAndBreaks()
    {
        // After this sequence only one platform is left, and that is the one bounced on below.
        Run("press TapToPlay", "tap 828 960", "tap 828 700", "touch Floor Platform(Clone)");
        Assert.Equal(1, Count("Platform(Clone)"));
        Run("wait 0.3");
        GameObject platform = GameObject.Find("Platform(Clone)");
        float fall = Player.playerRB.velocity.y, size = platform.transform.localScale.x;
        string log = Run("touch Platform(Clone)");
        Assert.Contains("play bounce", log);
        // A slow fall is reflected with a 2.5 boost, less one frame of gravity: a fall of -5 gives
        // 5 + 2.5 - 0.1962 = 7.3038. Each hit also shrinks the platform by 0.5 and leaves an
        // explosion.
        Assert.Equal(-fall + 2.5f - 9.81f * 0.02f, Player.playerRB.velocity.y, 3);
        Assert.Equal(size - 0.5f, platform.transform.localScale.x, 3);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        while (Player.playerRB.velocity.y > -8)
        {
            Run("wait 0.02");
        }
        fall = Player.playerRB.velocity.y;
        Run("touch Platform(Clone)");
        // Once the fall is faster than 8, the bounce is only reflected, with no boost. The
        // platform survives three hits and breaks on the fourth.
        Assert.Equal(-fall - 9.81f * 0.02f, Player.playerRB.velocity.y, 3);
        Run("touch Platform(Clone)");
        Assert.True(platform);
        Run("touch Platform(Clone)");
        Assert.False(platform);
    }

    [Fact]
    public void PowerIsCappedAndShownInTheTextAndThePlayersSize()
    {
        Text text = Any("Power").GetComponent<Text>();
        Run("press TapToPlay", "tap 828 960", "touch PowerOrb");
        // With 90 power, the orb's gain is capped at 100.
        Assert.Equal(100, Player.playerPower);
        Run(Enumerable.Repeat("tap 828 960", 5).ToArray());
        // The one-frame wait lets the power text and the player's scale update. At 50 power the
        // text is black and the scale is 0.15; at 0 it is red and 0.1.
        Run("wait 0.02");
        Assert.Equal("50", text.text);
        Assert.Equal(Color.black, text.color);
        Assert.Equal(0.15f, Player.playerRB.transform.localScale.x, 4);
        Run(Enumerable.Repeat("tap 828 960", 5).ToArray());
        Run("wait 0.02");
        Assert.Equal("0", text.text);
        Assert.Equal(Color.red, text.color);
        Assert.Equal(0.1f, Player.playerRB.transform.localScale.x, 4);
    }

    [Fact]
    public void ScoreIsTheGreatestHeightAndTheBestIsKept()
    {
        // A floor bounce lifts the player, and the score shows the greatest height, rounded with
        // format "0". After the game ends, that height is the best score and is saved as
        // HighScore, and it still shows after a restart.
        Run("press TapToPlay", "wait 0.5", "touch Floor", "wait 0.6");
        string score = Player.playerScore.ToString("0");
        Assert.True(Player.playerScore > 1);
        Assert.Equal(score, Any("Score").GetComponent<Text>().text);
        Run("wait 2");
        Assert.Equal(score, Any("BestScore").GetComponent<Text>().text);
        Assert.Equal(Player.playerScore, PlayerPrefs.GetFloat("HighScore", 0));
        Run("press startGame", "wait 2.5");
        Assert.Equal(score, Any("BestScore").GetComponent<Text>().text);
    }

    [Fact]
    public void CameraFloorAndBackgroundFollowTheClimb()
    {
        Run("press TapToPlay");
        // Twelve seconds of bouncing lift the camera above 10 and the Layer1 background to at
        // least 20.
        Fly(12);
        Transform camera = Camera.main.transform, floor = Any("Floor").transform;
        Assert.True(camera.position.y > 10);
        Assert.True(Any("Layer1").transform.position.y >= 20);
        Run("touch Floor");
        // Touching the floor moves it to 6.5 below the player. While the player then falls, the
        // camera never drops below its highest point.
        Assert.Equal(PlayerAt.y - 6.5f, floor.position.y, 3);
        float top = camera.position.y;
        Run("wait 1.5");
        Assert.True(PlayerAt.y < top - 1);
        Assert.True(camera.position.y >= top);
    }

    [Fact]
    public void FallingBelowTheCameraEndsTheGame()
    {
        // With no platform, the player falls below the camera within 1.2 s. The game-over menu is
        // then part way into its fade, and one second later it is opaque, time is stopped and the
        // player is frozen.
        string log = Run("press TapToPlay", "wait 1.2");
        Assert.Contains("PlayerIsDead", log);
        Assert.Contains("play game over", log);
        Assert.False(Any("InGame").activeSelf);
        CanvasGroup menu = Any("GameOverMenu").GetComponent<CanvasGroup>();
        Assert.InRange(menu.alpha, 0.01f, 0.5f);
        Vector3 at = PlayerAt;
        Run("wait 1");
        Assert.Equal(1, menu.alpha);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(at, PlayerAt);
    }

    [Fact]
    public void RetryPlaysAtOnceAndMainMenuFadesBackToTheMenu()
    {
        // startGame restarts play at once, with score "0" and power back at 100. mainMenu instead
        // enables a black cover that is mid-fade right away, and the menu shows 0.2 s later with
        // time stopped.
        Run("press TapToPlay", "tap 828 960", "wait 2.5", "press startGame");
        Assert.True(Any("InGame").activeSelf);
        Assert.Equal("0", Any("Score").GetComponent<Text>().text);
        Assert.Equal(100, Player.playerPower);
        Image cover = Any("BlackGameOver").GetComponent<Image>();
        Run("press mainMenu");
        Assert.True(cover.enabled);
        Assert.InRange(cover.color.a, 0.1f, 0.9f);
        Run("wait 0.2");
        Assert.True(Any("MainMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PowerOrbBurstsIntoParticlesThatFlyToThePlayer()
    {
        // Three taps leave 70 power, and the orb adds 20 to make 90. The orb's burst particles
        // move down, below y 3, toward the player.
        Run("press TapToPlay", "tap 828 960", "tap 828 960", "tap 828 960");
        Run("touch PowerOrb");
        Assert.Equal(90, Player.playerPower);
        Assert.Null(GameObject.Find("PowerOrb"));
        ParticleSystem burst = GameObject.Find("PowerBurst(Clone)").GetComponent<ParticleSystem>();
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
        Assert.Contains("100", Run("wait 0.6").Split('\n'));
        burst.GetParticles(particles);
        Assert.True(particles[0].position.y < 3);
        Assert.Contains("play collect", Run("touch PowerBurst(Clone)"));
        // Touching a burst particle gives 0.5 power, and touching the field gives 0.1. After 0.5 s
        // more a touch finds the burst empty, and its object is destroyed within 4 s.
        Assert.Equal(90.5f, Player.playerPower);
        Run("touch PowerField");
        Assert.Equal(90.6f, Player.playerPower, 4);
        GameObject.Find("PowerField").GetComponent<ParticleSystem>().GetParticles(particles);
        Assert.True(particles[0].position.y < 3);
        Fly(0.5f);
        Run("touch PowerBurst(Clone)");
        Assert.Equal(0, burst.GetParticles(particles));
        Fly(4f);
        Assert.False(burst);
    }

    [Fact]
    public void BlackHoleSwallowsThePlayerAndSpinsUntilClickedOff()
    {
        Run("press TapToPlay");
        Transform hole = GameObject.Find("BlackHole").transform;
        // The hole turns 25 degrees every 0.1 s. clickOff holds the angle, and after clickOn it
        // has moved on to 30.
        float z = hole.localEulerAngles.z;
        Run("wait 0.1");
        Assert.Equal(z + 25, hole.localEulerAngles.z);
        Run("press clickOff", "wait 0.1");
        Assert.Equal(z + 25, hole.localEulerAngles.z);
        Run("press clickOn");
        Assert.Equal(z + 30, hole.localEulerAngles.z);
        Run("touch BlackHolePull", "wait 0.1");
        // BlackHolePull drags the player toward negative x. Touching the hole ends the game,
        // centres the player on the hole and shrinks it to zero scale. A second touch destroys the
        // player, and the camera stays where it was.
        Assert.True(PlayerAt.x < 0);
        string log = Run("touch BlackHole");
        Assert.Contains("play game over", log);
        Run("wait 2");
        Assert.Equal(new Vector2(-1.5f, 3), (Vector2)PlayerAt);
        Assert.True(Player.playerRB.transform.localScale.x <= 0);
        float cameraY = Camera.main.transform.position.y;
        Run("touch BlackHole", "wait 0.5");
        Assert.False(Player.playerRB);
        Assert.Equal(cameraY, Camera.main.transform.position.y);
    }

    [Fact]
    public void AdShowsAtGameOverOnlyAfterTenToTwentySecondsOfPlay()
    {
        // rounds of about 2.1 s of play, each to its game over, until one shows an ad
        int Rounds()
        {
            // Each round restarts and waits 2.4 s, ending at game over, for at most 12 rounds.
            int rounds = 1;
            while (!Run("press startGame", "wait 2.4").Contains("ad: ") && rounds < 12)
            {
                rounds++;
            }
            return rounds;
        }
        // The first call runs until an ad shows, so the second counts from just after one. At
        // about 2.1 s of play a round, 5 to 10 rounds is about 10.5 to 21 s.
        Rounds();
        Assert.InRange(Rounds(), 5, 10);
    }

    [Fact]
    public void RemoveAdsIsRefusedUnpaidAndWorksOnceApproved()
    {
        Assert.Contains("OnPurchaseFailed", Run("press BuyNoAds"));
        Assert.True(Any("AdsButton").activeSelf);
        Assert.False(PlayerPrefs.HasKey("AdsHasRemoved"));
        // The flag is static and shared across tests, so finally resets it even when the assert
        // fails.
        Store.approvePurchases = true;
        try
        {
            Assert.Contains("AdsHasRemoved", Run("press BuyNoAds"));
        }
        finally
        {
            Store.approvePurchases = false;
        }
        // Once approved, the ads button is hidden and the flag is saved. Both still hold after a
        // restart.
        Assert.False(Any("AdsButton").activeSelf);
        Assert.True(PlayerPrefs.HasKey("AdsHasRemoved"));
        Run("press startGame");
        Assert.False(Any("AdsButton").activeSelf);
        Assert.True(Object.FindObjectOfType<CanasScript>().adsHasPurchased);
    }

    [Fact]
    public void EachExplosionTakesItsOwnZRotation()
    {
        // Two fizzles on the hole each spawn an explosion, each with its own z angle in the range
        // 0 to 360.
        Run("press TapToPlay", "tap 252 1536", "tap 252 1536");
        float[] z = PlayerLoop.objects.Where(g => g.name == "Explosion(Clone)").Select(g => g.transform.localEulerAngles.z).ToArray();
        Assert.Equal(2, z.Length);
        Assert.NotEqual(z[0], z[1]);
        Assert.All(z, angle => Assert.InRange(angle, 0, 360));
    }

    [Fact]
    public void BackdropNormalsAndWindingAreReversed()
    {
        Mesh mesh = Any("Backdrop").GetComponent<MeshFilter>().mesh;
        // Every normal faces +z, the single triangle is wound 1, 0, 2, and the collider uses the
        // same mesh object as the filter.
        Assert.All(mesh.normals, normal => Assert.Equal(new Vector3(0, 0, 1), normal));
        Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
        Assert.Same(mesh, Any("Backdrop").GetComponent<MeshCollider>().sharedMesh);
    }
}
