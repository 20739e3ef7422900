/*
 * When a captured Fish is reported, looks up its FishInfoTable entry and shows its image and
 * points for timeToShowInfo seconds. The points are multiplied by a difficulty bonus and held in
 * currentScoreIncrement. They are added to the ScoreCounter only when the panel closes, either on
 * timeout in Update or when a new fish arrives first, so no capture's points are dropped. Start
 * hides the panel and, if a prefab is set, spawns a fish model on the Fish layer.
 */
using UnityEngine;
using UnityEngine.UI;

using JalbeLix;

public class ScoreInfoPanel : MonoBehaviour
{
    public float timeToShowInfo = 5.0f;
    public GameObject fishPrefab = null;
    
    private Image scoreInfoPanel;
    public RawImage scoreInfoImage;
    public Text scoreInfoMessage;
    public Texture blankFishImage;
    public ScoreCounter scoreCounter;
    public AudioSource audioSource;
    private Transform fishLocation;
    [SerializeField]
    private FishInfoTable fishInfoTable = null;
    private bool showingPanel = false;
    private int currentScoreIncrement = 0;
    private float timeShown = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        scoreInfoPanel = GetComponent<Image>();
        scoreInfoImage = transform.Find("Score Info Image").GetComponent<RawImage>();
        scoreInfoMessage = transform.Find("Score Info Message").GetComponent<Text>();
        if ( fishPrefab != null ) {
            var g = Instantiate(fishPrefab, fishLocation).transform.GetComponentInChildren<SkinnedMeshRenderer>().gameObject;
            g.layer = LayerMask.NameToLayer("Fish");
        }
        EnablePanel(false);
    }

    // Update is called once per frame
    void Update()
    {
        if ( showingPanel ) {
            timeShown += Time.deltaTime;
            // The test is strictly greater, so the panel closes on the first frame after the full
            // duration has passed.
            if ( timeShown > timeToShowInfo ) {
                FinishShowInfoPanel();
            }
        }
    }

    void EnablePanel(bool enable) {
        scoreInfoPanel.enabled = enable;
        scoreInfoImage.enabled = enable;
        scoreInfoMessage.enabled = enable;
    }

    void ShowScoreInfoPanel(FishInfoTable.FishInfo fishInfo) {

        if ( showingPanel ) {         // Roll-up previous display
            FinishShowInfoPanel();
        }
        
        timeShown = 0;
        int b = Bonus();
        // Example: a 10-point fish on hard gives 10 × 3 = 30 points, shown as "Name = 10 x 3". On
        // easy the " x " suffix is omitted.
        currentScoreIncrement = fishInfo.points*b;
        
        showingPanel = true;
        EnablePanel(true);

        scoreInfoImage.texture = fishInfo.image;
        scoreInfoMessage.text = fishInfo.displayName + " = " + fishInfo.points.ToString() + ( b == 1 ? "" : " x "+b.ToString() );
        audioSource.Play();
    }

    void FinishShowInfoPanel() {
        var s = scoreCounter.DoGetScore();
        // DoSetCounter rings the counter's bell by default, so the sound plays when points are
        // banked, not at capture.
        scoreCounter.DoSetCounter(s+currentScoreIncrement);
        currentScoreIncrement = 0;

        showingPanel = false;
        EnablePanel(false);
    }

    /// <summary>
    /// Multiplier by difficulty: easy 1, medium 2, hard 3, and any other level 1.
    /// </summary>
    int Bonus() {
        switch (Difficulty.currentLevel) {
            case Difficulty.Level.easy: return 1;
            case Difficulty.Level.medium: return 2;
            case Difficulty.Level.hard:return 3;
            default: return 1;
        }
    }
        
    public void CapturedFish(Object obj) {

        // The as cast yields null for anything that is not a Fish; that case logs and returns.
        Fish f = obj as Fish;
            
        if ( f == null ) {       
            Debug.LogFormat("ScoreInfoPanel.CapturedFish got called with object '{0}' which is not a Fish.", obj);
            return;
        }

        FishInfoTable.FishInfo? fi = GetFishInfo(f);

        // With no entry, only the image and text are reset. The panel's shown state is left as is
        // and no points are queued.
        if ( fi == null ) {
            Debug.LogFormat("Couldn't find info for fish {0}", f.FishName());
            scoreInfoImage.texture = blankFishImage;
            scoreInfoMessage.text = "";
        }
        else {
            // convert <nullable>fi into FishInfo
            FishInfoTable.FishInfo fii = (FishInfoTable.FishInfo)fi;
            Debug.LogFormat("Found fish info for fish: {0}", fii.displayName);
            ShowScoreInfoPanel(fii);
        }        
    }

    private FishInfoTable.FishInfo? GetFishInfo(Fish f) {
        var fishName = f.FishName();
        Debug.Log("About to call GetFishInfo");
        return fishInfoTable.GetFishInfo(fishName);
    }
    
}
