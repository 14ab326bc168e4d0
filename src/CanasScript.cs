/*
 * Controls the in-game, game-over and main-menu panels, scene loads, ads and the ad-removal flag.
 * Awake stores the instance and reads the saved ad-removal key. TapToPlay starts a run, and
 * retryMenu ends it once and may show an ad. removeAds saves the purchase so that later Awake
 * calls hide the ad button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class CanasScript : MonoBehaviour
{
   public static CanasScript Instance = null;
   
    public static CanasScript uiControl;

    public GameObject inGame;
    public GameObject gameOverMenu;
    public GameObject gameMainMenu;
    public GameObject Adsbutton;
    public GameObject Spawner;

    public AudioClip audioClip3;

    private AudioSource audioSource;

    //ads\\
    private static float adsTimer;

    //fading\\

    public Image blackGameOver;
    Color color;

    public bool adsHasPurchased;
    private void Awake()
    {
        Instance = this;
        Advertisement.Initialize("YOUR_GAME_ID", false);
        if(PlayerPrefs.HasKey("AdsHasRemoved"))
        {
            adsHasPurchased = true;
            Adsbutton.SetActive(false);
        }
    }
    void Start ()
    {
        audioSource = GetComponent<AudioSource>();
        Spawner.SetActive(false);
    }
    private void Update()
    {
        // The timer is static, so it keeps counting across scene loads. It uses scaled time, so it
        // pauses while Time.timeScale is 0.
        adsTimer += Time.deltaTime;
    }
    public void retryMenu()
    {
        // The gameHasEnded guard runs the game-over steps only once, even though Player calls this
        // every physics step while the player is below the camera.
        if(!Gamecontrol.Instance.gameHasEnded)
        {
            Gamecontrol.Instance.gameHasEnded = true;
            audioSource.PlayOneShot(audioClip3);
            gameOverMenu.SetActive(true);
            inGame.SetActive(false);
            Player.playerRB.velocity = Vector3.zero;
            Player.playerRB.gravityScale = 0;

            // A new threshold is drawn on each call. For example, a 15-second timer passes if the
            // draw is 14.2. The timer resets only when an ad actually shows.
            if (adsTimer >= Random.Range(10f, 20f) && !adsHasPurchased)
            {
                showAd();
                Debug.Log("showads");
            }
        }
             
       
    }
    public void startGame()
    {
        SceneManager.LoadScene(1);
    }
    public void mainMenu()
    {
        StartCoroutine(FadeOutMainMenu());
    }
    IEnumerator FadeOutMainMenu()
    {
        blackGameOver.enabled = true;

        color = blackGameOver.color;
        // Unscaled time lets the fade run while timeScale is 0. At 5 per second, a fade from 0 to
        // full alpha takes about 0.2 s.
        while (blackGameOver.color.a < 1f)
        {
            color.a = Mathf.MoveTowards(color.a, 1, 5f * Time.unscaledDeltaTime);
            blackGameOver.color = color;
            yield return null;
        }
        SceneManager.LoadScene(0);
    }
    public void TapToPlay()
    {
        Gamecontrol.Instance.gameHasEnded = false;
        Time.timeScale = 1;
        inGame.SetActive(true);
        gameMainMenu.SetActive(false);
        Spawner.SetActive(true);

    }
    public void showAd()
    {
        // With integers, Range excludes 6. Five of the six values pick "video" and one picks
        // "rewardedVideo". If that placement isn't ready, nothing shows and the timer keeps
        // running.
        int ads = Random.Range(0, 6);

        switch(ads)
        {
            case 0: case 1: case 2: case 3: case 4:
                if(Advertisement.IsReady("video"))
                {
                    Advertisement.Show("video");
                    adsTimer = 0;
                    Debug.Log("Video");
                }
                break;

            case 5:
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo");
                    adsTimer = 0;
                    Debug.Log("ReawrdedVideo");
                }
                break;
        }
    }
    public void removeAds()
    {
        PlayerPrefs.SetInt("AdsHasRemoved",1);
        PlayerPrefs.Save();
        Adsbutton.SetActive(false);
        adsHasPurchased = true;
        Debug.Log("AdsHasRemoved");

    }
    void ResetAds()
    {
        PlayerPrefs.DeleteKey("AdsHasRemoved");
    }
}
