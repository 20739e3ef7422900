/*
 * Moves the canoe down a river spline each physics step. It advances the spline position by
 * distance at a difficulty-dependent speed, offsets the canoe sideways from the steering flags,
 * and pushes it back toward the centre when guard points dip below the terrain. Hits on obstacles,
 * power-ups and fish reach this class through a child component and change health, score and level
 * state. The static Freeze flag pauses movement: end of level, losing all health and the power-up
 * banner set it, and StartGame or the end of the banner clear it.
 */
using System.Collections.Generic;
using UnityEngine;
using JalbeLix;
using _velleTo.Scripts;
using Dreamteck.Splines;

using SaveLoad7gen;

public class CanoeDodgingController : MonoBehaviour
{
    public Spline riverSpline;

    public SplineComputer splineComputer;

    public float horizontalOffsetLimit = 10;
    public Transform cameraLowPosition;
    public Transform cameraHighPosition;
    public float cameraSensitivity = 1.0f;

    private float currentCameraParam = 0.5f;
    public bool useWholeScreenInput;

    public float verticalOffset = 2.0f;
    public float bounce = 0.5f;
    private const float touchTolerance = 2;
    /// <summary>
    /// SetDifficultyLevel overwrites canoeSpeed and horizontalSensitivity on every unfrozen physics
    /// step, so outside changes to them do not last.
    /// </summary>
    public static float canoeSpeed = 1;
    public static float horizontalSensitivity = 1;
    public static float IOShorizontalSensitivity = -0.3f;
    public static float IOShorizNullInterval = 5;

    private static CanoeDodgingController controller = null;
    /// <summary>
    /// Starts true, so the canoe stays still until StartGame clears it.
    /// </summary>
    private static bool freeze = true;

    private Transform canoeTransform;

    /// <summary>
    /// Sideways offset of the canoe child along the local x axis. Steering adds to it, and
    /// BounceBounce pulls it toward 0.
    /// </summary>
    private float currentOffsetFromMiddle;
    /// <summary>
    /// Normalized position along the spline, with 0 at the start; reaching 0.99 ends the level.
    /// </summary>
    private float currentSplineParam;

    public ResetLevel resetLevel;

    public GameEvent fishCaptureEvent;

    public GameObject player1Prefab;
    public GameObject player2Prefab;

    private ArrowButtonInput arrowButtonInput;

    static List<GameObject> inactiveFish;
    static AudioSource backgroundMusic;
    static AudioSource soundEffects;
    public AudioClip sinkObstacleSound;
    public AudioClip endOfGameMusic;

    public GameObject powerUpBanner;
    public AudioClip powerUpAudioClip;
    public EndOfLevelDialog endOfLevelDialog;
    public ResetLevelDialog resetLevelDialog;
    int numberOfPowerUps = 0;

    /// <summary>
    /// Counts down one per unfrozen physics step after an obstacle hit. While it is above 0,
    /// obstacle hits are ignored, so a contact lasting up to 5 steps costs health once.
    /// </summary>
    int collisionDebounce = 0;
    const int debounceFrames = 5;

    public static bool Freeze
    {
        get
        {
            return freeze;
        }
        set
        {
            freeze = value;
        }
    }

    Camera canoeCamera;

    Transform guardPoints;


    const string obstacleTag = "Obstacle";
    const string obstacleChildTag = "ObstacleChild";
    const string powerUpTag = "Power Up";

    /// <summary>
    /// Cleared in StartGame; SetPlayerBack returns early while it is true.
    /// </summary>
    static bool alreadyCollided = false;

    bool usingDreamteckSplines;

    bool showingPowerUpBanner = false;
    const float startPowerUpScale = 0.001f;
    const float powerUpScaleIncrement = 0.12f;
    float powerUpStartShowingTime;
    const float powerUpTimeInterval = 1.5f;

    enum PowerUpBannerStage { start, growing, showing };
    PowerUpBannerStage powerUpBannerStage;

    /// <summary>
    /// This one sample is filled by every Dreamteck Evaluate call instead of a new one per step.
    /// </summary>
    Dreamteck.Splines.SplineSample splineSample = new Dreamteck.Splines.SplineSample();

    public static CanoeDodgingController Controller  { get { return controller; } }

    void Awake()
    {
        // The last instance to run Awake while active becomes the static Controller.
        if (gameObject.activeSelf)
            controller = this;

        backgroundMusic = GetComponent<AudioSource>();
        // If the "Sound Effects" child has no AudioSource, effects play through the background
        // music source.
        soundEffects = transform.Find("Sound Effects").GetComponent<AudioSource>();
        if (soundEffects == null)
            soundEffects = backgroundMusic;

        // A non-null splineComputer selects the Dreamteck backend for every later length, travel
        // and evaluate call. Otherwise, when no Spline is assigned, the one on the object named
        // "River Spline" is looked up.
        usingDreamteckSplines = splineComputer != null;
        if (!usingDreamteckSplines)
        {
            if (riverSpline == null)
                riverSpline = GameObject.Find("River Spline").GetComponent<Spline>();
        }

        // inactiveFish is static, so each Awake discards any fish still waiting for StartGame to
        // reactivate them.
        inactiveFish = new List<GameObject>();
        if (SaveLoad7gen.SaveLoadGame.saveLoadGame != null)
        {
            var gameData = SaveLoad7gen.SaveLoadGame.saveLoadGame.activeGameData;
            // Swaps in the saved player model during Awake. Start then calls
            // ConnectOarsmanToPlayer again, which finds the new model by name.
            ReplacePlayer(gameData.player);
        }

        if (endOfLevelDialog == null)
            endOfLevelDialog = (EndOfLevelDialog)FindObjectOfType(typeof(EndOfLevelDialog));

        if (resetLevelDialog == null)
            resetLevelDialog = (ResetLevelDialog)FindObjectOfType(typeof(ResetLevelDialog));
    }
    // Start is called before the first frame update
    void Start()
    {
        // The reset event restores obstacles and power-ups, and the clear event empties their
        // tracked lists.
        resetLevel.onResetLevel += Obstacle.ResetAll;
        resetLevel.onResetLevel += PowerUp.ResetAll;
        resetLevel.onClearResetLevel += Obstacle.ClearSunkObstacleList;
        resetLevel.onClearResetLevel += PowerUp.ClearePowerUpList;

        arrowButtonInput = GetComponent<ArrowButtonInput>();

        canoeCamera = GetComponentInChildren<Camera>();
        if (canoeCamera == null)
        {
            Debug.LogError("CanoeDodgingController couldn't find Camera component!");
        }

        ConnectOarsmanToPlayer();

        Animator animator = GetComponent<Animator>();
        if (animator != null)
            animator.SetTrigger("Start");
    }

    void ConnectOarsmanToPlayer()
    {
        // Both lookups are by child path, so any player prefab must keep the "canoe/Guard Points"
        // hierarchy under its root.
        canoeTransform = transform.Find("Canoe with Oarsman");
        guardPoints = transform.Find("Canoe with Oarsman/canoe/Guard Points");

        var passCollisionUp = canoeTransform.GetComponent<PassCollisionUp>();
        // The canoe child forwards its trigger and collision callbacks here, so hits on its
        // colliders reach TriggerWithGameObject.
        passCollisionUp.doOnTriggerEnter = OnTriggerEnter;
        passCollisionUp.doOnCollisionEnter = OnCollisionEnter;
    }

    void ReplacePlayerWithPrefab(GameObject playerPrefab)
    {
        if (playerPrefab == null)
            return;

        GameObject destroyPlayer = GameObject.Find("Canoe with Oarsman");
        destroyPlayer.transform.parent = null;
        // Destroy only takes effect at the end of the frame. Renaming and unparenting the old
        // model keep the lookups for "Canoe with Oarsman" from returning it instead of the new
        // instance.
        destroyPlayer.name = "Destroyed player";
        Destroy(destroyPlayer);
        GameObject player = Instantiate(playerPrefab, transform);
        player.name = "Canoe with Oarsman";

        ConnectOarsmanToPlayer();
    }

    public void ReplacePlayer(string player)
    {
        Obtenia.Log("Called CanoeDodgeController.ReplacePlayer with {0}", player);

        // Any name other than "player1" or "player2" keeps the current model.
        switch (player)
        {
            case "player1":
                ReplacePlayerWithPrefab(player1Prefab);
                break;
            case "player2":
                ReplacePlayerWithPrefab(player2Prefab);
                break;
        }
    }


    void FixedUpdate()
    {
        // Showing the banner sets Freeze, so the banner animation runs before the freeze check to
        // keep advancing while movement is paused.
        if (showingPowerUpBanner)
        {
            ShowingPowerUpBanner();
        }

        if (Freeze)
            return;

        // Reapplied on every unfrozen step, so a difficulty change takes effect on the next step.
        SetDifficultyLevel();

        if (collisionDebounce > 0)
            --collisionDebounce;

        // The current parameter is converted to distance, speed times deltaTime is added, and the
        // result is converted back. At speed 10 and a 0.02 s step, the canoe moves 0.2 units along
        // the spline however the parameter is spaced.
        float currentLength;
        if (usingDreamteckSplines)
            currentLength = (float)splineComputer.CalculateLength(0, currentSplineParam);
        else
            currentLength = riverSpline.ConvertNormalizedParameterToDistance(currentSplineParam);

        float forwardLength = currentLength + canoeSpeed * Time.deltaTime;

        float forwardSplineParam;
        if (usingDreamteckSplines)
            forwardSplineParam = (float)splineComputer.Travel(0.0f, forwardLength);
        else
            forwardSplineParam = riverSpline.ConvertDistanceToNormalizedParameter(forwardLength);

        float lateralInput = 0;

        if (arrowButtonInput.leftButttonPressed || arrowButtonInput.rightButtonPressed)
        {
            // Right minus left gives +1, -1, or 0 when both are held.
            lateralInput = (arrowButtonInput.rightButtonPressed ? 1.0f : 0.0f) - (arrowButtonInput.leftButttonPressed ? 1.0f : 0.0f);
        }

        // At medium difficulty (sensitivity 20) with a 0.02 s step, one step of steering moves 0.4
        // units sideways.
        float horizontalDiff = lateralInput * horizontalSensitivity * Time.deltaTime;

        MoveCanoeToPoint(forwardSplineParam);

        // Step the canoe back toward the centre by bounce until no guard point is below the
        // terrain, or until it is at the centre.
        while (TerrainCollision() && currentOffsetFromMiddle != 0)
        {
            BounceBounce();
            MoveCanoeToPoint(forwardSplineParam);
        }

        // Steering is applied only after any terrain overlap has been resolved, and the lines
        // below undo it if it would put a guard point under the terrain.
        currentOffsetFromMiddle += horizontalDiff;

        MoveCanoeToPoint(forwardSplineParam);

        if (TerrainCollision())
        {
            currentOffsetFromMiddle -= horizontalDiff;
            MoveCanoeToPoint(forwardSplineParam);
        }
        // The level ends on the step that reaches 99% of the spline, not exactly at its end.
        if (forwardSplineParam >= 0.99f)
            EndOfLevel();

        // currentCameraParam is not changed in this class, so the camera sits midway between the
        // two anchors.
        canoeCamera.transform.position = Vector3.Lerp(cameraLowPosition.transform.position, cameraHighPosition.transform.position, currentCameraParam);
        canoeCamera.transform.rotation = Quaternion.Lerp(cameraLowPosition.transform.rotation, cameraHighPosition.transform.rotation, currentCameraParam);
    }

    /// <summary>
    /// Places this object on the spline, lowered by verticalOffset and oriented along it, sets the
    /// canoe child's sideways offset, and records the parameter. FixedUpdate calls it several times
    /// per step, and each call recomputes the whole pose.
    /// </summary>
    void MoveCanoeToPoint(float splineParam)
    {
        if (usingDreamteckSplines)
        {
            MoveCanoeToPointDreamteck(splineParam);
            return;
        }

        Vector3 splinePoint = riverSpline.GetPositionOnSpline(splineParam);

        Vector3 newPosition = splinePoint - verticalOffset * Vector3.up;
        transform.position = newPosition;

        transform.rotation = riverSpline.GetOrientationOnSpline(splineParam);

        canoeTransform.localPosition = Vector3.right * currentOffsetFromMiddle;

        currentSplineParam = splineParam;
    }

    void MoveCanoeToPointDreamteck(float splineParam)
    {
        splineComputer.Evaluate(splineParam, splineSample);

        Vector3 newPosition = splineSample.position - verticalOffset * Vector3.up;
        transform.position = newPosition;

        transform.rotation = splineSample.rotation;

        canoeTransform.localPosition = Vector3.right * currentOffsetFromMiddle;

        currentSplineParam = splineParam;
    }

    /// <summary>
    /// Moves the offset toward 0 by bounce without overshooting. With bounce 0.5, 1.2 becomes 0.7
    /// and -0.3 becomes 0, while an offset of exactly 0 is pushed to +0.5.
    /// </summary>
    void BounceBounce()
    {
        if (currentOffsetFromMiddle > 0)
            currentOffsetFromMiddle = Mathf.Max(currentOffsetFromMiddle - bounce, 0);
        else if (currentOffsetFromMiddle < 0)
            currentOffsetFromMiddle = Mathf.Min(currentOffsetFromMiddle + bounce, 0);
        else
            currentOffsetFromMiddle += bounce;
    }

    /// <summary>
    /// Compares each guard point's height with the active terrain's height at that point's x and z.
    /// Any point below the surface counts, and the loop still visits every point after a hit.
    /// </summary>
    bool TerrainCollision()
    {
        bool collision = false;

        // Iterating a Transform visits its direct children, so each child of Guard Points is one
        // guard point.
        foreach (Transform point in guardPoints)
        {
            float heightAboveGround = point.transform.position.y - Terrain.activeTerrain.SampleHeight(point.transform.position);
            if (heightAboveGround < 0)
            {
                collision = true;
            }
        }

        return collision;
    }

    /// <summary>
    /// Returns the canoe to the start at the centre, resets the child's transform and velocity,
    /// restores health and fires the reset event. StartGame then unfreezes it.
    /// </summary>
    public void StartOver(bool showDifficultyDialog = false)
    {
        currentSplineParam = 0;
        currentOffsetFromMiddle = 0;
        Freeze = true;
        canoeTransform.localPosition = Vector3.zero;
        canoeTransform.localRotation = Quaternion.identity;
        canoeTransform.GetComponent<Rigidbody>().velocity = Vector3.zero;

        CanoeHealthManager.Manager.RestoreHealth();

        if (resetLevel.onResetLevel != null)
            resetLevel.onResetLevel();

        StartGame();
    }

    public void OnCollisionEnter(Collision collision)
    {
        TriggerWithGameObject(collision.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        TriggerWithGameObject(other.gameObject);
    }

    void OnTriggerStay(Collider other)
    {
        // This fires on every physics step while the overlap lasts, so the same object arrives
        // repeatedly; collisionDebounce keeps that from costing health again within 5 steps.
        TriggerWithGameObject(other.gameObject);
    }

    public void TriggerWithGameObject(GameObject obj)
    {
        // The name check runs before the tag checks, so an object named "Terrain" only bounces the
        // canoe whatever its tag.
        if (obj.name.Equals("Terrain"))
        {
            BounceBounce();
            return;
        }
        if (obj.CompareTag(obstacleTag))
        {
            CollidedWithObstacle(obj);
        }
        else if (obj.CompareTag(obstacleChildTag))
        {
            // A hit on a tagged child is charged to its parent, which is expected to carry the
            // Obstacle component.
            CollidedWithObstacle(obj.transform.parent.gameObject);
        }
        else if (obj.CompareTag(powerUpTag))
        {
            CollidedWithPowerUp(obj);
        }
        else if (obj.GetComponent<Fish>() != null)
        {
            CollidedWithFish(obj);
        }

    }

    void CollidedWithObstacle(GameObject obj)
    {
        bool sunk = false;

        if (collisionDebounce > 0)
            return;

        Obstacle obstacle = obj.GetComponent<Obstacle>();
        if (obstacle)
        { 
            sunk = obstacle.Sink();
        }
        else
        {
            return;             // don't count collision with obstacle child game object
        }

        if (sunk)
        {
            return;              // no points lost if obstacle already sunk
        }

        HitSound hitSound = obj.GetComponent<HitSound>();
        if (hitSound)
            soundEffects.PlayOneShot(hitSound.GetClip());
        else
            soundEffects.PlayOneShot(sinkObstacleSound);

        Alligator alligator = obj.GetComponent<Alligator>();
        if (alligator)
        {
            alligator.Die();
        }

        // Health drops before the zero check, so starting from 3 the third counted hit (3→2→1→0)
        // sends the player back.
        CanoeHealthManager.Manager.ReduceHealth();
        if (CanoeHealthManager.Manager.HealthLevel == 0)
        {
            SetPlayerBack(obj);
        }

        collisionDebounce = debounceFrames;
    }


    void SetPlayerBack(GameObject obj)
    {
        // alreadyCollided prevents the case where a collision triggers more
        // than one contact
        if (alreadyCollided)
            return;

        Freeze = true;

        Obstacle obstacle = obj.GetComponent<Obstacle>();
        backgroundMusic.Stop();
        // Dereferences the Obstacle on the object that was hit. The reset dialog opens only when
        // the message's callback runs.
        Message.ShowMessage("You hit " + obstacle.shortDescription + "!\n\nYou have to start over!!!", () =>
        {
            ResetLevelDialog();
        });

        Obstacle.ResetAll();       
        if (resetLevel != null)
            resetLevel.DoReset();
    }

    void CollidedWithFish(GameObject obj)
    {
        // Fish are disabled rather than destroyed and kept in the static list, so StartGame can
        // reactivate them on a restart.
        inactiveFish.Add(obj);
        obj.SetActive(false);
        fishCaptureEvent.Raise(obj.GetComponent<Fish>());
    }

    void CollidedWithPowerUp(GameObject obj)
    {
        var powerUp = obj.GetComponent<PowerUp>();
        // Without a PowerUp component, numberOfPowerUps keeps its previous value and can still
        // trigger the banner.
        if (powerUp != null)
 			numberOfPowerUps = powerUp.ExecutePowerUp();

        if (numberOfPowerUps > 0)
        {
            ShowPowerUpBanner();
        }
    }

    void ShowPowerUpBanner()
    {
        // Freezing stops the canoe while FixedUpdate animates the banner.
        showingPowerUpBanner = true;
        Freeze = true;

        powerUpBannerStage = PowerUpBannerStage.start;
    }

    void ShowingPowerUpBanner()
    {
        switch (powerUpBannerStage)
        {
            case PowerUpBannerStage.start:
                // Growing from 0.001 by 0.12 per physics step passes 1.0 after 9 steps (0.001 + 9
                // × 0.12 = 1.081), so the final scale ends slightly above 1.
                powerUpBanner.transform.localScale = new Vector3(startPowerUpScale, startPowerUpScale, startPowerUpScale);
                powerUpBannerStage = PowerUpBannerStage.growing;

                powerUpBanner.SetActive(true);
                if (powerUpAudioClip != null)
                {
                    AudioSource source = GetComponent<AudioSource>();
                    if (source != null)
                        source.PlayOneShot(powerUpAudioClip);
                }

                break;

            case PowerUpBannerStage.growing:
                // increase the scale of the two power up banners in until they are full scale
                float scale = powerUpBanner.transform.localScale.x + powerUpScaleIncrement;
                powerUpBanner.transform.localScale = new Vector3(scale, scale, scale);

                // if the two power up banners are full scale, change stage to show
                if (scale >= 1.0f)
                {
                    powerUpBannerStage = PowerUpBannerStage.showing;

                    // record the time at which we start showing the power up banners
                    powerUpStartShowingTime = Time.time;
                }
                break;

            case PowerUpBannerStage.showing:
                // Time.time keeps running while the game is frozen, so the banner stays up for 1.5
                // s before health changes and movement resumes.
                if (Time.time - powerUpStartShowingTime >= powerUpTimeInterval)
                {
                    // hide the power up banners
                    showingPowerUpBanner = false;
                    powerUpBanner.SetActive(false);

                    // A count of 1 restores health to 3, or to 6 if it is already above 3; any
                    // other count fills all six slots.
                    if (numberOfPowerUps == 1)
                        CanoeHealthManager.Manager.RestoreHealth();
                    else
                        CanoeHealthManager.Manager.PowerUpHealth();

                    CanoeHealthManager.Manager.healthPanelEffect.gameObject.SetActive(true);

                    Freeze = false;
                }
                break;
        }
    }
    /// <summary>
    /// Static so that other scripts can start a run. It applies difficulty, reactivates captured
    /// fish, loads the score from saved or fresh data, applies sound preferences and unfreezes the
    /// canoe.
    /// </summary>
    public static void StartGame()
    {
        Debug.LogFormat("CanoeDodgingController.StartGame called with difficulty level {0}", Difficulty.currentLevel);
        SetDifficultyLevel();

        foreach (GameObject gameObject in inactiveFish)
            gameObject.SetActive(true);
        inactiveFish.Clear();

        SaveLoadGame.GameData gameData = new SaveLoadGame.GameData();
        if (SaveLoad7gen.SaveLoadGame.saveLoadGame == null)
            gameData.InitializeNewGameData();
        else
            gameData = SaveLoad7gen.SaveLoadGame.saveLoadGame.activeGameData;

        // The saved score becomes the counter's start value, so a restart keeps the score from the
        // save data.
        ScoreCounter.SetCounter(gameData.score, false);

        ManageSound.DoApplyPreferences();
        Freeze = false;
        alreadyCollided = false;
    }

   // These are static by accident, because StartGame is static and is called
    // from another script. It happens to work.
    static void SetDifficultyLevel()
    {
        // Levels not listed here leave the previous values in place.
        switch (Difficulty.currentLevel)
        {
            case Difficulty.Level.easy:
                canoeSpeed = 5;
                Fish.speedUp = 1;
                horizontalSensitivity = 10;
                break;
            case Difficulty.Level.medium:
                canoeSpeed = 10;
                Fish.speedUp = 2;
                horizontalSensitivity = 20;
                break;
            case Difficulty.Level.hard:
                canoeSpeed = 20;
                Fish.speedUp = 3;
                horizontalSensitivity = 20;
                break;
           }
    }

    void EndOfLevel()
    {
        Freeze = true;
        backgroundMusic.Stop();
        if (endOfGameMusic != null)
            backgroundMusic.PlayOneShot(endOfGameMusic);
        // The score is saved before the message appears, and the next-level dialog opens only when
        // the message's callback runs.
        if (SaveLoad7gen.SaveLoadGame.saveLoadGame != null)
            SaveLoad7gen.SaveLoadGame.saveLoadGame.UpdateEndOfLevel(ScoreCounter.Score());

        Message.ShowMessage("You made it!\nTotal points = " + ScoreCounter.Score().ToString(), () =>
        {
            NextLevelDialog();
        });

    }

    void NextLevelDialog()
    {
        endOfLevelDialog.ShowEndOfLevelDialog(this);
    }

    void ResetLevelDialog()
    {
        resetLevelDialog.ShowResetLevelDialog(this);
    }

    /// <summary>
    /// Clears the reset handlers before loading the next level through the object named
    /// "NextLevel". Without that object, the application quits.
    /// </summary>
    public void GoToNextLevel()
    {
        GameObject NextLevel = GameObject.Find("NextLevel");
        if (NextLevel != null)
        {
           resetLevel.ClearResetHandler();
            NextLevel.GetComponent<GoToNextLevel>().Go();
        }
        else 
             Application.Quit();
        }

    /*
     * Functions for the new Input System
     */

    public void OnMove(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
       // Only the x component of the move vector is used, and its sign picks left or right.
       Vector2 moveVector = context.ReadValue<Vector2>();
        arrowButtonInput.setByValue(moveVector[0]);
    }

    public void OnMoveAxis(UnityEngine.InputSystem.InputAction.CallbackContext context)
    {
        float moveVector = context.ReadValue<float>();
        arrowButtonInput.setByValue(moveVector);
    }

}
