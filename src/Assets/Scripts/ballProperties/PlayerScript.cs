/*
 * Drives the player ball in a Unity scene: it reads settings from PlayerPrefs (difficulty, control
 * mode, sound switches, chosen ball, current mission), pushes the Rigidbody each physics step, and
 * reports progress to ScoreManager.ScoreM, GemsManager.GemsM and the InGame component on inGame.
 * Start runs first and sets sounds, speed and the ball's look; StartPlayer then assigns rb and
 * distToGround, which the movement and ground checks depend on, so it has to run before input can
 * move the ball. Trigger events count tiles and gems and detect a fall, which sets isDead and
 * shows inBetween. continueGame then puts the ball back near the last tile it left.
 */
using UnityEngine;
using System;

public class PlayerScript : MonoBehaviour
{

    /// <summary>
    /// Force multiplier for left-right control only: set to 15, 20 or 25 by difficulty in Start and
    /// raised in steps by CalculateSpeed.
    /// </summary>
    private float speed;
    private Rigidbody rb;
    private Vector3 movment;
    /// <summary>
    /// Last steering side, -1 or 1; keeps the ball drifting that way when nothing is touched, and
    /// continueGame resets it to 0.
    /// </summary>
    private int direction;

    public GameObject cam;
    /// <summary>
    /// Half the collider's height, so a downward ray from the centre of this length plus a margin
    /// just reaches below the ball.
    /// </summary>
    float distToGround;

    /// <summary>
    /// Set when the ball leaves a tile with nothing beneath it; blocks touch steering and drift
    /// until continueGame clears it.
    /// </summary>
    public bool isDead;
    /// <summary>
    /// Set true in StartPlayer and read through isEnabled; FixedUpdate itself does not check it.
    /// </summary>
    public bool enable;


    public GameObject inGame;

    public GameObject endGame;

    public GameObject inBetween;

    public Animator cameraAnim;

    public GameObject player;

    /// <summary>
    /// Collider most recently exited; continueGame uses its name and position to choose the respawn
    /// point.
    /// </summary>
    private Collider lastTile;

    /// <summary>
    /// Score at which speed was last raised, so each threshold adds speed once even if the score
    /// stays on it for many steps.
    /// </summary>
    private int lastScore;

    /// <summary>
    /// Selects the branch in checkMission and forms the PlayerPrefs key "mission" plus this number.
    /// </summary>
    private int currentMissionNumber = 0;

    /// <summary>
    /// Once true, FixedUpdate stops calling checkMission for the rest of this object's life.
    /// </summary>
    private Boolean missionComplete = false;

    /// <summary>
    /// Index 0 is played for gem pickups, index 1 as music in StartPlayer, so the AudioSource order
    /// on the object matters.
    /// </summary>
    private AudioSource[] sounds;

    /// <summary>
    /// Textures for ball values 12 and up, indexed by ball minus 12.
    /// </summary>
    public Texture[] ballImages;


    private static PlayerScript instance;
    public static PlayerScript Instance {
        get {
            if(instance == null) {
                // Looked up on first access and cached; if no PlayerScript exists the field stays
                // null and the search repeats on the next access.
                instance = FindObjectOfType<PlayerScript>();
            }
            return instance;
        }
    }

    // Use this for initialization
    public void Start()
    {
        sounds = gameObject.GetComponents<AudioSource>();

        setPlayerTexture();

        // Any difficulty other than the three known strings falls back to 15, the same as easy.
        if (PlayerPrefs.GetString("difficulty").Equals("easy"))
        {
            speed = 15;
        }
        else if (PlayerPrefs.GetString("difficulty").Equals("medium"))
        {
            speed = 20;
        }
        else if (PlayerPrefs.GetString("difficulty").Equals("hard"))
        {
            speed = 25;
        }
        else
        {
            speed = 15f;
        }

        // GetInt returns 0 for a missing key, so a player with no stored mission gets mission 0.
        currentMissionNumber = PlayerPrefs.GetInt("mission");
    }

    public void StartPlayer()
    {
        // extents.y is half the bounds height; isGrounded and isUnderGround measure their rays
        // from this value.
        distToGround = GetComponent<Collider>().bounds.extents.y;

        rb = GetComponent<Rigidbody>();
        enable = true;

        if (PlayerPrefs.GetString("music").Equals("on"))
        {
            sounds[1].Play();
        }
    }

    void FixedUpdate()
    {

        // Steering only happens while grounded, so the ball cannot be steered in the air; only the
        // left-right mode also raises speed.
        if (PlayerPrefs.GetString("move") == "leftright" && isGrounded())
        {
            CalculateSpeed();
            LeftRightMove();
        }
        else if (PlayerPrefs.GetString("move") == "gyroscope" && isGrounded())
        {
            GyroscopeMove();
        }

        if (!missionComplete)
        {
            // Polled every physics step because the score and gem counts change from trigger
            // events, not here.
            checkMission(currentMissionNumber);
        }

    }

    /// <summary>
    /// With easy, reaching score 10 takes speed from 15 to 15.5 and sets lastScore to 10; score 20
    /// makes it 16. At score 0 the modulo test passes but 0 is not greater than lastScore, so
    /// nothing is added at the start.
    /// </summary>
    private void CalculateSpeed()
    {
        int score = ScoreManager.ScoreM.Score;

        if (PlayerPrefs.GetString("difficulty").Equals("easy"))
        {
            if (score % 10 == 0 && score > lastScore)
            {
                speed += 0.5f;
                lastScore = score;
            }
        }
        else if (PlayerPrefs.GetString("difficulty").Equals("medium"))
        {
            if (score % 15 == 0 && score > lastScore)
            {
                speed += 0.25f;
                lastScore = score;
            }
        }

        else if (PlayerPrefs.GetString("difficulty").Equals("hard"))
        {
            if (score % 20 == 0 && score > lastScore)
            {
                speed += 0.1f;
                lastScore = score;
            }
        }
        else
        {
            if (score % 10 == 0 && score > lastScore)
            {
                speed += 0.5f;
                lastScore = score;
            }
        }
    }


    /// <summary>
    /// Only the first touch counts. While touching, the push is sideways only; without a touch the
    /// ball gets a forward push plus drift toward the last side.
    /// </summary>
    private void LeftRightMove()
    {
        if (this.isActiveAndEnabled)
        {
            if (Input.touchCount > 0 && !isDead)
            {

                Touch touch = Input.GetTouch(0);

                // Screen.width / 2 is integer division, and a touch exactly on that column matches
                // neither branch, so no force is applied.
                if (touch.position.x < Screen.width / 2)
                {
                    movment = new Vector3(-0.8f, 0, 0);
                    rb.AddForce(movment * speed);
                    direction = -1;
                    // The camera yaws 0.05 degrees per physics step toward the steering side, so
                    // holding a side turns the view gradually.
                    cam.transform.Rotate(0, -0.05f, 0);
                }
                else if (touch.position.x > Screen.width / 2)
                {
                    movment = new Vector3(0.8f, 0, 0);
                    rb.AddForce(movment * speed);
                    direction = 1;
                    cam.transform.Rotate(0, 0.05f, 0);
                }
            }
            else if (!isDead && isGrounded())
            {
                // Example with speed 15 and direction 1: force is (4.5, 0, 7.5); after
                // continueGame sets direction to 0 the push is straight forward.
                rb.AddForce(new Vector3(direction * 0.3f, 0, 0.5f) * speed);
            }
        }
    }

    /// <summary>
    /// Uses only the sign of the tilt, so force has a fixed size of (±4, 0, 0.4) whatever the tilt
    /// or speed; a reading of exactly 0 applies nothing.
    /// </summary>
    public void GyroscopeMove()
    {
        if (this.isActiveAndEnabled)
        {
            if (Input.acceleration.x < 0)
            {
                movment = new Vector3(-4, 0, 0.4f);
                rb.AddForce(movment);
                direction = -1;
                cam.transform.Rotate(0, -0.05f, 0);
            }
            else if (Input.acceleration.x > 0)
            {
                movment = new Vector3(4, 0, 0.4f);
                rb.AddForce(movment);
                direction = 1;
                cam.transform.Rotate(0, 0.05f, 0);
            }
        }
    }

    public bool isGrounded()
    {
        // The ray goes 0.1 beyond the ball's half height, so it hits only ground touching or just
        // under the ball.
        return Physics.Raycast(transform.position, -Vector3.up, distToGround + 0.1f);
    }

    private bool isUnderGround()
    {
        // A ray shorter than the half height hits only if a surface lies above the ball's bottom
        // point, inside its lower half.
        return Physics.Raycast(transform.position, -Vector3.up, distToGround - 0.01f);
    }

    public bool isEnabled()
    {
        return enable;
    }

    void OnTriggerExit(Collider other)
    {
        // Assigned for every exited trigger, not just tiles, so continueGame may respawn relative
        // to any trigger left last.
        lastTile = other;

        if (other.tag == "Tile")
        {
            RaycastHit hit;
            Ray ray = new Ray(this.transform.position, -Vector3.up);
            // This ray has no length limit, so a fall is detected only when nothing at all lies
            // below the ball, not merely when it is airborne.
            bool isRayIntersectingObj = Physics.Raycast(ray, out hit);

            if (!isRayIntersectingObj)
            {
                lastTile = other;
                isDead = true;
                // Showing inBetween is the only action taken here; the ball keeps falling under
                // physics until continueGame runs.
                inBetween.SetActive(true);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Pickup")
        {
            // Deactivating the pickup first keeps it from being counted again on a later trigger.
            other.gameObject.SetActive(false);
            GemsManager.GemsM.Gems += 1;
            GemsManager.GemsM.SetGems();
            if (PlayerPrefs.GetString("effects").Equals("on"))
            {
                sounds[0].Play();
            }
        }

        // A tile scores only if the ball is grounded when it enters, so tiles touched while
        // airborne give no point.
        if (other.tag == "Tile" && isGrounded())
        {
            ScoreManager.ScoreM.Score += 1;
            ScoreManager.ScoreM.SetScore();
        }

    }

    public void continueGame()
    {

        // Kinematic with no gravity while the position is set, so physics does not act on the ball
        // during the move.
        rb.useGravity = false;
        rb.isKinematic = true;

        direction = 0;

        // Matching uses Collider.ToString, which contains the object's name; the first match wins,
        // so a name containing both "Current" and "Left" is placed one unit to the right. If no
        // name matches, the ball is not moved.
        if (this.lastTile.ToString().Contains("StartPlace"))
        {
            player.transform.position = new Vector3(0.5f, 7.7f, -11f);
        }
        else if (this.lastTile.ToString().Contains("Slope"))
        {
            player.transform.position = new Vector3(0.5f, 10f, -1f);
        } else if (this.lastTile.ToString().Contains("Current"))
        {
            // New position is 3 units above the tile and shifted 1 unit in x; Left tiles shift the
            // other way.
            player.transform.position = new Vector3(lastTile.transform.position.x + 1, lastTile.transform.position.y + 3, lastTile.transform.position.z);
        } else if (this.lastTile.ToString().Contains("Right")) {
            player.transform.position = new Vector3(lastTile.transform.position.x + 1, lastTile.transform.position.y + 3, lastTile.transform.position.z);
        } else if (this.lastTile.ToString().Contains("Left")) {
            player.transform.position = new Vector3(lastTile.transform.position.x - 1, lastTile.transform.position.y + 3, lastTile.transform.position.z);
        }

        rb.isKinematic = false;
        rb.useGravity = true;

        isDead = false;
    }

    /// <summary>
    /// Missions 0 to 5 need easy, 6 to 11 medium and 12 to 17 hard. In each group of six the goals
    /// are score 10, 30, 50 and then gems 10, 20, 30. Any other number matches no branch. Only
    /// mission 0 first checks whether its key is already stored as complete.
    /// </summary>
    private void checkMission(int missionNumber)
    {
        if (missionNumber == 0)
        {
            if (!PlayerPrefs.GetString("mission" + currentMissionNumber.ToString()).Equals("complete"))
            {
                if (PlayerPrefs.GetString("difficulty").Equals("easy"))
                {
                    if (ScoreManager.ScoreM.Score >= 10)
                    {
                        // The coroutine runs on this component, so it stops if this object is
                        // disabled or destroyed.
                        StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                        PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                        // Setting the flag after storing the result keeps the mission from firing
                        // again on every following step.
                        missionComplete = true;
                    }
                }
            }
        }

        else if (missionNumber == 1)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("easy"))
            {
                if (ScoreManager.ScoreM.Score >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 2)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("easy"))
            {
                if (ScoreManager.ScoreM.Score >= 50)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 3)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("easy"))
            {
                if (GemsManager.GemsM.Gems >= 10)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 4)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("easy"))
            {
                if (GemsManager.GemsM.Gems >= 20)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 5)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("easy"))
            {
                if (GemsManager.GemsM.Gems >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 6)
        {
            // Same pattern as missions 0 to 2, but counted only when difficulty is medium.
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (ScoreManager.ScoreM.Score >= 10)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 7)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (ScoreManager.ScoreM.Score >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 8)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (ScoreManager.ScoreM.Score >= 50)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 9)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (GemsManager.GemsM.Gems >= 10)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 10)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (GemsManager.GemsM.Gems >= 20)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 11)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("medium"))
            {
                if (GemsManager.GemsM.Gems >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 12)
        {
            // Same pattern again, counted only when difficulty is hard.
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (ScoreManager.ScoreM.Score >= 10)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 13)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (ScoreManager.ScoreM.Score >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 14)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (ScoreManager.ScoreM.Score >= 50)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 15)
        {
            // Gem goals use the running total in GemsManager.GemsM, which OnTriggerEnter raises by
            // one per pickup.
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (GemsManager.GemsM.Gems >= 10)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 16)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (GemsManager.GemsM.Gems >= 20)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }

        }
        else if (missionNumber == 17)
        {
            if (PlayerPrefs.GetString("difficulty").Equals("hard"))
            {
                if (GemsManager.GemsM.Gems >= 30)
                {
                    StartCoroutine(inGame.GetComponent<InGame>().missionComplete());
                    PlayerPrefs.SetString("mission" + currentMissionNumber.ToString(), "complete");
                    missionComplete = true;
                }
            }
        }
    }

    /// <summary>
    /// Ball values 0 to 11 only tint the material's colour; higher values swap in a texture
    /// instead.
    /// </summary>
    void setPlayerTexture()
    {
        int curBall = PlayerPrefs.GetInt("ball");

        if (curBall == 0)
        {
            player.GetComponent<Renderer>().material.color = new Color32(230, 230, 250, 255);
        }
        else if (curBall == 1)
        {
            player.GetComponent<Renderer>().material.color = new Color32(102, 102, 102, 255);
        }
        else if (curBall == 2)
        {
            player.GetComponent<Renderer>().material.color = new Color32(0, 255, 127, 255);
        }
        else if (curBall == 3)
        {
            player.GetComponent<Renderer>().material.color = new Color32(0, 255, 255, 255);
        }
        else if (curBall == 4)
        {
            player.GetComponent<Renderer>().material.color = new Color32(255, 215, 0, 255);
        }
        else if (curBall == 5)
        {
            player.GetComponent<Renderer>().material.color = new Color32(14, 47, 68, 255);
        }
        else if (curBall == 6)
        {
            player.GetComponent<Renderer>().material.color = new Color32(0, 255, 0, 255);
        }
        else if (curBall == 7)
        {
            player.GetComponent<Renderer>().material.color = new Color32(128, 0, 0, 255);
        }
        else if (curBall == 8)
        {
            player.GetComponent<Renderer>().material.color = new Color32(255, 0, 255, 255);
        }
        else if (curBall == 9)
        {
            player.GetComponent<Renderer>().material.color = new Color32(8, 141, 165, 255);
        }
        else if (curBall == 10)
        {
            player.GetComponent<Renderer>().material.color = new Color32(255, 138, 0, 255);
        }
        else if (curBall == 11)
        {
            player.GetComponent<Renderer>().material.color = new Color32(255, 102, 102, 255);
        }
        else
        {
            // Example: ball 13 selects ballImages[1]. The key is read again here rather than
            // reusing curBall, which gives the same value.
            player.GetComponent<Renderer>().material.mainTexture = ballImages[PlayerPrefs.GetInt("ball") - 12];
        }
    }
}
