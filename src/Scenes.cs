/*
 * Builds one scene into the player loop. It creates the objects the scripts use and sets their
 * references by plain assignment, and the index chooses which canvas panel starts active. Objects
 * are created in a fixed order, and the loop runs scripts in creation order, so Awake, Start and
 * Update reach the camera, player, floor and the rest in this order. Layer numbers pair with the
 * masks given to Gamecontrol. The prefabs at the end are inactive templates for Instantiate.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes, built with the engine's own calls as the scene files would build them.
// Scene 0 opens on the main menu; scene 1 (retry) goes straight into play.
public static class Scenes
{
    public static void Load(int index)
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        // The camera position is carried into taps, because ScreenToWorldPoint adds it: with the
        // camera at (0, 0, -10), pixel (732, 960) maps to world (1, 0, -10).
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>();
        CameraFellow cameraFellow = mainCamera.AddComponent<CameraFellow>();

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // Layer 8 is the bit 1 << 8 = 256 that control.player selects in Physics2D.OverlapCircle,
        // so changing one means changing the other; layer 9 below likewise pairs with 1 << 9 =
        // 512.
        player.layer = 8;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<AudioSource>();
        Player playerScript = player.AddComponent<Player>();
        playerScript.cameraPosition = mainCamera.transform;
        playerScript.audioClip1 = Clip("bounce");
        cameraFellow.player = player.transform;

        GameObject floor = new GameObject("Floor");
        floor.tag = "Floor";
        floor.transform.position = new Vector3(0, -6.5f, 0);
        floor.AddComponent<Collider2D>();
        floor.AddComponent<Floor>().player = player.transform;

        GameObject background = new GameObject("Background");
        Child("Layer1", background);
        // Layer2 starts 10 units above Layer1, the same 10 that is given as backgroundSize.
        Child("Layer2", background).transform.position = new Vector3(0, 10, 0);
        background.AddComponent<RepectBackGround>().backgroundSize = 10;

        GameObject backdrop = new GameObject("Backdrop");
        Mesh mesh = new Mesh();
        // One triangle in submesh 0 with three normals toward -z. GetTriangles hands out copies,
        // so a change to the indices takes effect only through SetTriangles.
        mesh.normals = new Vector3[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) };
        mesh.SetTriangles(new int[] { 0, 1, 2 }, 0);
        backdrop.AddComponent<MeshFilter>().mesh = mesh;
        backdrop.AddComponent<MeshCollider>();
        backdrop.AddComponent<ReverseNormals>();

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<AudioSource>();
        CanasScript canasScript = canvas.AddComponent<CanasScript>();
        canasScript.audioClip3 = Clip("game over");
        GameObject fadeIn = Child("FadeIn", canvas);
        Image black = fadeIn.AddComponent<Image>();
        black.color = Color.black;
        fadeIn.AddComponent<mainMenuFadein>().Black = black;
        canasScript.gameMainMenu = Child("MainMenu", canvas);
        canasScript.Adsbutton = Child("AdsButton", canasScript.gameMainMenu);
        canasScript.inGame = Child("InGame", canvas);
        // Score must stay the first child of InGame and Power the second, because Host reads the
        // texts by child index.
        GameObject score = Child("Score", canasScript.inGame);
        score.AddComponent<Score>().scoreText = score.AddComponent<Text>();
        GameObject power = Child("Power", canasScript.inGame);
        Power_UI powerUI = power.AddComponent<Power_UI>();
        powerUI.powerText = power.AddComponent<Text>();
        powerUI.player = player;
        canasScript.gameOverMenu = Child("GameOverMenu", canvas);
        CanvasGroup canvasGroup = canasScript.gameOverMenu.AddComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
        canasScript.gameOverMenu.AddComponent<GameOveMenuScript>().GameOverMenuUI = canvasGroup;
        GameObject bestScore = Child("BestScore", canasScript.gameOverMenu);
        bestScore.AddComponent<BestScore>().highScore = bestScore.AddComponent<Text>();
        canasScript.blackGameOver = Child("BlackGameOver", canvas).AddComponent<Image>();
        canasScript.blackGameOver.color = new Color(0, 0, 0, 0);
        canasScript.blackGameOver.enabled = false;
        // Index 0 shows only the main menu and index 1 only the in-game panel; any other index
        // shows neither, and the game-over menu always starts hidden.
        canasScript.gameMainMenu.SetActive(index == 0);
        canasScript.inGame.SetActive(index == 1);
        canasScript.gameOverMenu.SetActive(false);

        GameObject spawner = new GameObject("Spawner");
        canasScript.Spawner = spawner;
        // Positions are world positions, so the orb and its field sit at (1.5, 3) and the black
        // hole and its pull at (-1.5, 3), wherever the spawner is.
        GameObject powerOrb = Child("PowerOrb", spawner, 1.5f, 3);
        // A trigger collider makes Physics2D.Touch send OnTriggerEnter2D and OnTriggerStay2D to
        // this object instead of making a bounce.
        Trigger(powerOrb);
        firstObstacle orb = powerOrb.AddComponent<firstObstacle>();
        GameObject powerField = Child("PowerField", spawner, 1.5f, 3);
        Trigger(powerField);
        powerField.AddComponent<ParticleSystem>();
        powerField.AddComponent<First_Obstacle_Radius>();
        GameObject blackHole = Child("BlackHole", spawner, -1.5f, 3);
        blackHole.layer = 9;
        Trigger(blackHole);
        blackHole.AddComponent<secondObstacle>();
        blackHole.AddComponent<rotation>().zRotation = 5;
        GameObject blackHolePull = Child("BlackHolePull", spawner, -1.5f, 3);
        Trigger(blackHolePull);
        blackHolePull.AddComponent<SecondObstacleRadius>();

        GameObject gameControl = new GameObject("GameControl");
        gameControl.AddComponent<AudioSource>();
        Gamecontrol control = gameControl.AddComponent<Gamecontrol>();
        control.blackhole = 1 << 9;
        control.player = 1 << 8;
        control.audioClip1 = Clip("tap");
        control.audioClip2 = Clip("fizzle");
        control.gameOverMenu = canasScript.gameOverMenu;
        control.inGame = canasScript.inGame;
        control.spawner = spawner;

        new GameObject("IAP").AddComponent<IAPManager>();

        // Prefabs are built inactive, so their scripts never run and Find skips them. Instantiate
        // clones come out active and named with (Clone), which is the name Host counts as
        // platforms.
        GameObject platform = Prefab("Platform");
        platform.AddComponent<Collider2D>();
        // A gravity scale of 0 keeps the loop's Rigidbody2D step from pulling clones down; each
        // clone copies this value along with the component.
        platform.AddComponent<Rigidbody2D>().gravityScale = 0;
        Platform platformScript = platform.AddComponent<Platform>();
        GameObject explosion = Prefab("Explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<randomParticleRotation>().z = true;
        platformScript.collisionExplosion = explosion;
        GameObject dialogue = Prefab("Dialogue");
        dialogue.AddComponent<TextMesh>();
        GameObject powerBurst = Prefab("PowerBurst");
        powerBurst.AddComponent<ParticleSystem>();
        powerBurst.AddComponent<AudioSource>();
        powerBurst.AddComponent<FirstObstacle_Attractor>().audioClip1 = Clip("collect");
        powerBurst.AddComponent<RemoveParticle>();
        orb.firstParticle = powerBurst;
        control.Platform = platform;
        control.Explotion = explosion;
        control.dialogue = dialogue;
    }

    static GameObject Child(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.position = new Vector3(x, y, 0);
        return child;
    }

    static void Trigger(GameObject gameObject)
    {
        gameObject.AddComponent<Collider2D>().isTrigger = true;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    // blank placeholder
    static AudioClip Clip(string name)
    {
        // The name is all the clip holds; AudioSource.PlayOneShot prints it, as in "play bounce".
        return new AudioClip { name = name };
    }
}
