/*
 * Turns clicks during a run into actions. A click away from the player and black holes spends 10
 * power on a platform. A click with too little power, or on a black hole, spawns a short-lived
 * explosion. A click on the player nudges it and shows a taunt. The class also holds the single
 * instance and the gameHasEnded flag that other scripts read.
 */
using UnityEngine;

public class Gamecontrol : MonoBehaviour
{
    public static Gamecontrol Instance;
    //platform//
    public GameObject Platform;
    public GameObject Explotion;
    public float radius = 1f;
    private bool mouseInPlayerCircle;
    private bool mouseInBlackhole;
    public LayerMask blackhole;
    public LayerMask player;
    public Vector2 mousePosition;
    //--//

    //isDead//
    public bool gameHasEnded;

    
    private string[] randomText = new string[] {"Ouch" , "Ouch!"};
    public GameObject dialogue;
    Vector2 textOffset = new Vector2(0, 1);
    private bool touchInPlayerCircle = false;

    AudioSource audioSource;
    public AudioClip audioClip1;
    public AudioClip audioClip2;

    public GameObject gameOverMenu;
    public GameObject inGame;
    public GameObject spawner;

    private Vector3 RandomVector = new Vector2(0.5f, 0.2f);
    private void Awake()
    {
        // Keeps the first instance, and a later copy destroys its own GameObject.
        if (Instance == null)
           
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
    void Start ()
    {
      
            audioSource = GetComponent<AudioSource>();
       
            // Time stays frozen until CanasScript.TapToPlay sets it back to 1 and shows the
            // in-game panel.
            if (!inGame.activeSelf)
            {
                Time.timeScale = 0;
            }
            else if (inGame.activeSelf)
            {
                 Time.timeScale = 1;
                spawner.SetActive(true);
            }
     }

	public void Update ()
    {
        
        mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Both overlap tests use the same radius around the click's world point, and the results
        // choose the branch below.
        mouseInBlackhole = Physics2D.OverlapCircle(mousePosition, radius, blackhole);
        mouseInPlayerCircle = Physics2D.OverlapCircle(mousePosition, radius, player);
        // Branches are tested in order. For example, with 8 power a click on the player takes the
        // explosion branch, so the nudge needs at least 10 power.
        if (Input.GetMouseButtonDown(0) && !mouseInPlayerCircle && Player.playerPower >= 10 && inGame.activeSelf && !mouseInBlackhole)
        {
            Player.playerPower -= 10;
            audioSource.PlayOneShot(audioClip1);
            Instantiate(Platform, mousePosition, Quaternion.identity);
        }
        else if(Input.GetMouseButtonDown(0)&& Player.playerPower < 10 && inGame.activeSelf || Input.GetMouseButtonDown(0) && inGame.activeSelf && mouseInBlackhole)
        {
            audioSource.PlayOneShot(audioClip2);
            GameObject tempExplosion = Instantiate(Explotion, mousePosition, Quaternion.identity);
            Destroy(tempExplosion, 2f); 
        }
        else if(Input.GetMouseButtonDown(0) && mouseInPlayerCircle && inGame.activeSelf && !mouseInBlackhole)
        {
            audioSource.PlayOneShot(audioClip2);
            // Only the static copy changes here. Player overwrites it from the rigidbody each
            // physics step, so the offset only shifts where the dialogue spawns.
            Player.playerPosition += new Vector2(Random.Range(-RandomVector.x, RandomVector.x), Random.Range(-RandomVector.y, RandomVector.y));
            GameObject TempDialogue = Instantiate(dialogue, textOffset + Player.playerPosition, Quaternion.identity);
            TempDialogue.transform.parent = Player.playerRB.transform;
            TempDialogue.GetComponent<TextMesh>().text = randomText[Random.Range(0 , randomText.Length)];
            Destroy(TempDialogue, 3f);
            }
            else if(Input.GetMouseButtonDown(0))
            {
            audioSource.PlayOneShot(audioClip1);
        }
	}
}
