/*
 * Keeps the central game state alive across scene loads. Awake makes the first instance the static
 * singleton, resets every static flag and counter, and destroys any later copy. Each frame, Update
 * freezes the ground count at death, ends a rush after enough ground, stops the spawners when no
 * lives remain and refreshes the score texts. On the first game-over frame it stores the points in
 * SaveObject, writes that to disk and shows the game-over panel. Other scripts use the static
 * members, such as SetSkipStation from OnRoofControl and the SaveObject counters from pickups. The
 * rush methods temporarily change level speed, points per second and the player's jump cooldown.
 */
using MoreMountains.InfiniteRunnerEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class MontaroManager : MonoBehaviour
{
    public Text[] LastDistance;
    public Text[] BestDistance;
    public Text[] TextDogeCoin;

    public GameObject FadePanel;
    public GameObject spawnersManager;

    public static GameManager MMgameManager;

    public GameObject GameOverPlane;

    /// <summary>
    /// In-memory save data shared by every script; DoLoadGame replaces it as a whole and only
    /// DoSaveGame writes it to disk.
    /// </summary>
    public static SaveGameObject SaveObject = new SaveGameObject();

    public static int MontarLive = 3;

    public static bool OnRush = false;

    public static bool OnManeiteiru = false;

    public static bool TriggerChickenGroup = false;
    public static bool TriggerBird1Group = false;
    public static bool TriggerBird2Group = false;

    public static string LastCreatedGroundTag = string.Empty;

    public static bool GameOver = false;

    private static MontaroManager s_Kernel;

    public static int HouseCount;
    public static int GroundCount;
    private static int ReallyGroundCount;

    public int RushThroughHouseCount = 10;

    private int RushStartHouseCount;
    private int ManekinekoStartHouseCount;
    /// <summary>
    /// GroundCount recorded on the first frame with no lives left; -1 means nothing has been
    /// recorded yet.
    /// </summary>
    private int DieGroundCount = -1;

    /// <summary>
    /// NaN marks a value not yet captured, so the pre-rush settings are stored only on the first
    /// rush and reused for every later one.
    /// </summary>
    private float OriginalGameSpeed = float.NaN;
    private float OriginalCooldownBetweenJumps = float.NaN;

    private static bool bHasSkipStaion = false;

    private LevelManager levelManager;

    /// <summary>
    /// Looks up the player by tag on every access and returns null when no object carries the tag.
    /// </summary>
    private GameObject TestPlayer
    {
        get
        {

            return GameObject.FindGameObjectWithTag("Player");
        }
    }

    private GameObject Manekineko
    {
        get
        {


            return GameObject.FindGameObjectWithTag("Manekineko");
        }
    }

    private static MontaroManager Kernel
    {
        get
        {
            // Adding the component runs its Awake at once, which assigns s_Kernel, so later calls
            // return that same instance.
            if (s_Kernel == null)
                return new GameObject("Montaro Manger").AddComponent<MontaroManager>();
            return s_Kernel;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
    }
    private void Awake()
    {
        // Only the first manager survives; any later copy destroys itself before it can reset the
        // statics.
        if (s_Kernel != null)
        {
            Destroy(gameObject);
            return;
        }

        s_Kernel = this;
        name = "Montaro Manger";

        // Static values outlive scenes, so the first instance resets them here and starts the
        // ground sequence at "Eki".
        HouseCount = 0;
        GroundCount = 0;
        ReallyGroundCount = 0;

        MontarLive = 3;
        OnRush = false;
        OnManeiteiru = false;
        TriggerChickenGroup = false;
        TriggerBird1Group = false;
        TriggerBird2Group = false;
        GameOver = false;
        bHasSkipStaion = false;

        LastCreatedGroundTag = "Eki";

        MMgameManager = FindObjectOfType<GameManager>();

        DontDestroyOnLoad(gameObject);
        
    }
    // Update is called once per frame
    void Update()
    {
        //設定在主角殞命時更新State
        if (MontarLive < 1 && DieGroundCount < 0)
        {
            // Freezes the distance counter at death: the first lifeless frame records GroundCount,
            // and later frames force it back to that value. A recorded value of zero is never
            // restored, because only values above zero are restored.
            DieGroundCount = GroundCount;
        }
        else if(DieGroundCount > 0)
        {
            GroundCount = DieGroundCount;
        }



        // Example: a rush that started at GroundCount 20 with RushThroughHouseCount 10 ends once
        // GroundCount reaches 31.
        if (RushStartHouseCount + RushThroughHouseCount < GroundCount && OnRush)   //若為衝刺狀態中 且 走過這局一定的房子 則停止衝刺
        {
            RushStop();
        }
        if (MontarLive < 1)   //若已經死亡則 關閉生成器
        {
            StopSpawner();
        }

        RefreshScoreUI();
        // The panel's active state acts as a once-only guard, so the save is not repeated on the
        // frames after the panel appears.
        if ((GameOver || MMgameManager.Status == GameManager.GameStatus.GameOver) && !GameOverPlane.activeSelf)
        {
            SaveObject.Distance = MMgameManager.Points;
            DoSaveGame();
            GameOverPlane.SetActive(true);
        }
    }

    public static void RefreshScoreUI()
    {
        // Once the player is dead or the panel is shown, only the GameOver flag is set, and the
        // texts keep their last values.
        if(MontarLive < 1 || Kernel.GameOverPlane.activeInHierarchy)
        {
            GameOver = true;
            return;
        }

        foreach (Text last in Kernel.LastDistance)
        {
            // The custom format pads to nine digits in groups of three, so 1234 shows as "000 001
            // 234".
            last.text = Singleton<GameManager>.Instance.Points.ToString("000 000 000"); ;
        }
        foreach (Text best in Kernel.BestDistance)
        {
            best.text = SaveObject.fBestDistance.ToString("000 000 000");
        }

        foreach (Text textDc in Kernel.TextDogeCoin)
        {
            // Six digits in two groups, so 42 coins show as "000 042".
            textDc.text = SaveObject.iDogeCoinCount.ToString("000 000");
        }
    }

    /// <summary>
    /// Returns -3.32 while lives remain and -7.18 once none are left.
    /// </summary>
    public static float GetPostionXByLive()
    {
        return (MontarLive >= 1 ? -3.82f : -7.68f) + 0.5f;
    }

    public void GoRush()
    {
        // Does nothing while a rush is running or when no player is tagged. The start count feeds
        // Update's stop check, and points per second go through the GameManager on this same
        // GameObject.
        if (!OnRush && TestPlayer != null)
        {
            RushStartHouseCount = GroundCount;
            OnRush = true;

            if (float.IsNaN(OriginalGameSpeed))
                OriginalGameSpeed = levelManager.MaximumSpeed;
            levelManager.MaximumSpeed = 4;
            GetComponent<GameManager>().SetPointsPerSecond(16);

            if (float.IsNaN(OriginalCooldownBetweenJumps))
                OriginalCooldownBetweenJumps = TestPlayer.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().CooldownBetweenJumps;
            TestPlayer.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().CooldownBetweenJumps = 0;
            // Passes a position 0.5 units right of the player to SetInitialPosition; RushStop
            // shifts it back by the same amount.
            TestPlayer.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().SetInitialPosition(TestPlayer.transform.position + Vector3.right * 0.5f);
        }
    }

    void RushStop()
    {
        // With no tagged player nothing changes and OnRush stays true, so Update calls this again
        // next frame.
        if (TestPlayer != null)
        {
            OnRush = false;

            if (!float.IsNaN(OriginalGameSpeed))
                levelManager.MaximumSpeed = OriginalGameSpeed;
            else
                levelManager.MaximumSpeed = 2.5f;
            GetComponent<GameManager>().SetPointsPerSecond(10);
            if (!float.IsNaN(OriginalCooldownBetweenJumps))
                TestPlayer.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().CooldownBetweenJumps = OriginalCooldownBetweenJumps;
            TestPlayer.GetComponent<MoreMountains.InfiniteRunnerEngine.Jumper>().SetInitialPosition(TestPlayer.transform.position + Vector3.left * 0.5f);

        }
    }

    void GoManekineko()
    {
        if (!OnManeiteiru)
        {
            ManekinekoStartHouseCount = GroundCount;

            OnManeiteiru = true;

            // Needs an object tagged Manekineko that carries a CoinManeki component.
            Manekineko.GetComponent<CoinManeki>().Maneiteiru = true;
        }
    }

    void ManekinekoStop()
    {
        OnManeiteiru = false;

        Manekineko.GetComponent<CoinManeki>().Maneiteiru = false;
    }

    /// <summary>
    /// Writes SaveObject to SaveData/Save.sav under persistentDataPath and creates the folder if
    /// needed; File.Create truncates any existing file. Serialization errors are logged, and the
    /// stream is still closed after them.
    /// </summary>
    public static void DoSaveGame()
    {
        Debug.Log("Saving saved data....");

        string filePath = Application.persistentDataPath + "/SaveData";
        string fileName = "Save.sav";

        if (!Directory.Exists(filePath))
        {
            Directory.CreateDirectory(filePath);
        }

        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream fileStream = File.Create(filePath + "/" + fileName);
        
        try
        {
            binaryFormatter.Serialize(fileStream, SaveObject);
        }
        catch (System.Runtime.Serialization.SerializationException e)
        {
            Debug.LogError("Unserializable! Save fall. Error Message: " + e.ToString());
        }
        fileStream.Close();
    }

    /// <summary>
    /// Replaces SaveObject only when the file exists and deserializes; otherwise the current
    /// object, a fresh SaveGameObject by default, stays in place.
    /// </summary>
    public static void DoLoadGame()
    {
        Debug.Log("Loading saved data....");

        string filePath = Application.persistentDataPath + "/SaveData";
        string fileName = "Save.sav";

        if (Directory.Exists(filePath) && File.Exists(filePath + "/" + fileName))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream fileStream = File.Open(filePath + "/" + fileName, FileMode.Open);

            if (fileStream != null)
            {
                try
                {
                    SaveObject = (SaveGameObject)binaryFormatter.Deserialize(fileStream);
                }
                catch (System.Runtime.Serialization.SerializationException e)
                {
                    Debug.LogError("Unserializable! Load fall. Error Message: " + e.ToString());
                    fileStream.Close();

                    return;
                }
                fileStream.Close();
            }
        }
    }

    public void Restart()
    {
        FadePanel.GetComponent<FadeAndLoad>().FadeOutToGamming();
    }
    
    void StopSpawner()
    {
        spawnersManager.GetComponent<SpawnerManager>().DiedStop();
    }

    public static void SetReallyGroundCountAdd()
    {
        ReallyGroundCount += 1;
    }

    /// <summary>
    /// Runs at most once per manager lifetime, with the flag reset in Awake. It jumps GroundCount
    /// to the spawner's station ending level when that level is positive.
    /// </summary>
    public static void SetSkipStation()
    {
        if (!bHasSkipStaion)
        {
            int stationLvel = Kernel.spawnersManager.GetComponent<SpawnerManager>().GetStationEndingLevel();

            if (stationLvel > 0)
            {
                GroundCount = stationLvel;
            }

            bHasSkipStaion = true;
        }
    }

    /// <summary>
    /// Changes only the in-memory save; the choice is stored on the next DoSaveGame.
    /// </summary>
    public static int Skin
    {
        get
        {

            return SaveObject.iSkinSelect;
        }
        set
        {
            SaveObject.iSkinSelect = value;
        }
    }

    public static void ToShake()
    {
        ScreenShake.isshakeCamera = true;
    }
    /// <summary>
    /// Sets the ScreenShake parameters on the manager's own GameObject before raising the shared
    /// shake flag; the parameterless overload only raises the flag.
    /// </summary>
    public static void ToShake(float ShakeForce, float ShakeTime)
    {
        Kernel.GetComponent<ScreenShake>().shakeDelta = ShakeForce;
        Kernel.GetComponent<ScreenShake>().shakeTime = ShakeTime;
        ScreenShake.isshakeCamera = true;
    }
}
