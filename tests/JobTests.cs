using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, each through Scenes.Load and the player loop as the example joins them.
public class JobTests
{
    public JobTests()
    {
        PlayerPrefs.DeleteKey("HighScore");
        PlayerPrefs.DeleteKey("AdsHasRemoved");
        Host.Start();
    }

    static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));
    static GameObject Any(string name) => PlayerLoop.objects.Find(g => g.name == name);
    static Vector3 PlayerAt => Player.playerRB.transform.position;

    [Fact]
    public void MainMenuWaitsWithTimeStoppedWhileTheCoverFades()
    {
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
        Assert.True(PlayerAt.y < -1);
    }
}
