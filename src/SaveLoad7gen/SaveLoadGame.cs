/*
 * Keeps one persistent component that holds three save slots plus the slot being played, loads
 * them from a data file on Start, and writes them back after a new game or a finished level. Awake
 * claims the static saveLoadGame reference, and Start then loads gameFile, patches missing fields
 * and raises saveFileLoaded. Play works on activeGameData, a copy of one slot.
 * SaveActiveGameDataToFile copies it back into its slot in gameFile before saving the whole file,
 * so slot changes reach disk only through that method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SaveLoad7gen
{
    public class SaveLoadGame : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to run Awake; later instances log an error and remove
        /// themselves in Start.
        /// </summary>
        public static SaveLoadGame saveLoadGame = null;
        /// <summary>
        /// InitializeGameFile writes this into gameFile.version; Start treats a loaded file with no
        /// version as empty and reinitializes it.
        /// </summary>
        private static string fileVersion = "1.1";
        private static string fileVersion_1_0 = "1.0";
        /// <summary>
        /// Level order used for progression: UpdateEndOfLevel moves to the next entry, and the last
        /// entry is the one GameData.Finished checks for.
        /// </summary>
        private static string[] levels = { "Canoe Dodge Level 0",
                                           "Canoe Dodge Level 1",
                                           "Canoe Dodge Level 2",
                                           "Canoe Dodge Level 3",
                                           "Canoe Dodge Level 4",
                                           "Finished" };
        /// <summary>
        /// Set in Awake for a duplicate instance, so Start skips loading and destroys this
        /// component.
        /// </summary>
        private bool doNotInitialize = false;

        /// <summary>
        /// Raised at the end of Start on both paths, the duplicate path included, so listeners run
        /// even when this instance is discarded.
        /// </summary>
        public UnityEngine.Events.UnityEvent saveFileLoaded;

        // data objects, start, load, save, functions

        [System.Serializable]
        public struct GameData
        {
            public bool slotOccupied;
            public int score;
            public string level;
            public double health;
            public string player;
            public string difficulty;

            /// <summary>
            /// The compare ignores case, so a level stored as finished or FINISHED also counts.
            /// </summary>
            public bool Finished()
            {
                return level.ToLower() == "finished";
            }

            /// <summary>
            /// Resets to a fresh game at the first level with 3 health; slotOccupied stays false,
            /// so callers starting a real game must set it.
            /// </summary>
            public void InitializeNewGameData()
            {
                slotOccupied = false;
                score = 0;
                level = levels[0];
                health = 3;
                player = "player1";
                difficulty = "easy";
            }

            public void LogGameData()
            {
                Debug.LogFormat("slotOccupied = {0}", slotOccupied);
                Debug.LogFormat("score = {0}", score);
                Debug.LogFormat("level = {0}", level);
                Debug.LogFormat("health = {0}", health);
                Debug.LogFormat("player = {0}", player);
                Debug.LogFormat("difficulty = {0}", difficulty);
                // A null difficulty prints as an empty value above, so this extra line makes it
                // visible; Start replaces null difficulties with easy.
                if (difficulty == null)
                {
                    Debug.Log("difficulty is null");
                }
            }

            public string GetLogGameData()
            {
                string s = "";
                s += string.Format("slotOccupied = {0}", slotOccupied);
                s += string.Format("\nscore = {0}", score);
                s += string.Format("\nlevel = {0}", level);
                s += string.Format("\nhealth = {0}", health);
                s += string.Format("\nplayer = {0}", player);
                s += string.Format("\ndifficulty = {0}", difficulty);
                if (difficulty == null)
                {
                    s += string.Format("\ndifficulty is null");
                }
                return s;
            }
        }

        /// <summary>
        /// Left out of Unity's serialization of this component; Start fills it from the data file
        /// instead.
        /// </summary>
        [System.NonSerialized]
        public GameFile gameFile;

        public struct GameFile
        {
            public string version;
            public GameData slot1;
            public GameData slot2;
            public GameData slot3;
            /// <summary>
            /// Only read by GetLogGameFile; SaveLoadGame tracks the slot in play in its own private
            /// activeSlot field.
            /// </summary>
            public int? activeSlot;

            /// <summary>
            /// Resets all three slots and stamps the current version; activeSlot keeps its value.
            /// </summary>
            public void InitializeGameFile()
            {
                version = SaveLoadGame.fileVersion;
                slot1.InitializeNewGameData();
                slot2.InitializeNewGameData();
                slot3.InitializeNewGameData();
            }

            public void LogGameFile()
            {
                Debug.LogFormat("version = {0}", version);
                Debug.Log("Slot 1");
                slot1.LogGameData();
                Debug.Log("Slot 2");
                slot2.LogGameData();
                Debug.Log("Slot 3");
                slot3.LogGameData();
            }

            public string GetLogGameFile()
            {
                string s = "";
                s += string.Format("version = {0}", version);
                s += string.Format("\nSlot 1");
                s += "\n" + slot1.GetLogGameData();
                s += string.Format("\nSlot 2");
                s += "\n" + slot2.GetLogGameData();
                s += string.Format("\nSlot 3");
                s += "\n" + slot3.GetLogGameData();

                // Boxing the value gives both branches the type object; an unset slot prints null.
                s += string.Format("\nactiveSlot: {0}", this.activeSlot.HasValue ? (object)this.activeSlot.Value : "null");
                return s;
            }
        }

        /// <summary>
        /// Runs before any Start, so the singleton is decided before any instance loads data.
        /// </summary>
        private void Awake()
        {
            if (saveLoadGame == null)
            {
                saveLoadGame = this;
            }
            else
            {
                Debug.LogError("Tried to instantiate second instance of SaveLoadGame!");
                doNotInitialize = true;
            }
        }

        /// <summary>
        /// Holds 1 to 3 once ContinueWithGameSlot or NewGameWithSlot picks a slot. It stays null
        /// until then, and while it is null a save leaves every slot unchanged.
        /// </summary>
        private int? activeSlot = null;

        /// <summary>
        /// Working copy of the chosen slot; GameData is a struct, so edits here do not touch
        /// gameFile until UpdateGameFileSlot copies it back.
        /// </summary>
        public GameData activeGameData;

        // Start is called before the first frame update
        void Start()
        {
            if (doNotInitialize)
            {
                saveFileLoaded.Invoke();
                // Destroy(this) removes only this component, not its GameObject.
                Destroy(this);
                return;
            }
            // Keeps the surviving instance and its loaded data alive across scene loads.
            DontDestroyOnLoad(gameObject);
            activeGameData.InitializeNewGameData();
            gameFile.InitializeGameFile();
            // The loaded file replaces the defaults set just above.
            gameFile = FileIO_velleTo<GameFile>.Load("data" , "canoe_dodge.data");

            // set difficulty to easy for legacy file, if not already set
            if (gameFile.slot1.difficulty == null)
            {
                gameFile.slot1.difficulty = "easy";
            }
            if (gameFile.slot2.difficulty == null)
            {
                gameFile.slot2.difficulty = "easy";
            }
            if (gameFile.slot3.difficulty == null)
            {
                gameFile.slot3.difficulty = "easy";
            }

            Debug.Log(gameFile.GetLogGameFile());
            // A file without a version is treated as empty, and all three slots are reset; this
            // also overwrites the difficulty patches above.
            if (gameFile.version == null)
            {
                gameFile.InitializeGameFile();
            }
            saveFileLoaded.Invoke();
        }

        /// <summary>
        /// Returns a copy of the slot. Slot numbers are 1-based, and any other number logs an error
        /// and returns a default GameData with null strings.
        /// </summary>
        public GameData GetSlotData(int slot)
        {
            switch (slot)
            {
                case 1:
                    return gameFile.slot1;
                case 2:
                    return gameFile.slot2;
                case 3:
                    return gameFile.slot3;
                default:
                    Debug.LogErrorFormat("In GetSlotData got invalid slot number {0}", slot);
                    break;
            }
            return new GameData();
        }

        // returns null for invalid level number
        public static string GetLevelName(int level)
        {
            // Level numbers are 1-based: 1 gives Canoe Dodge Level 0, 6 gives Finished, and 0 or 7
            // give null.
            int index = level - 1;
            if (index > -1 && index < levels.Length)
            {
                return levels[index];
            }
            return null;
        }

        public void SaveActiveGameDataToFile()
        {
            // The active slot is copied into gameFile first, then the whole file with all three
            // slots is saved.
            UpdateGameFileSlot();
            FileIO_velleTo<GameFile>.Save(this.gameFile, "data" , "canoe_dodge.data");
        }

        public void ContinueWithGameSlot(int slot)
        {
            activeSlot = slot;
            activeGameData = GetSlotData(slot);
            // In debug builds a forceLevel that passes the 1-based name check overrides the saved
            // level; the int overload then loads it as a build index.
            if (Debug.isDebugBuild && GetLevelName(StartGameDialog.forceLevel) != null)
            {
                SceneManager.LoadScene(StartGameDialog.forceLevel);
            }
            else
            {
                // Loads by the stored level name, which must match a scene in the build.
                SceneManager.LoadScene(activeGameData.level);
            }
        }

        /// <summary>
        /// Marks the slot occupied and saves at once, so the slot shows as taken on disk before any
        /// level is played; no scene is loaded here.
        /// </summary>
        public void NewGameWithSlot(int slot, string player)
        {
            activeSlot = slot;
            activeGameData.InitializeNewGameData();
            activeGameData.slotOccupied = true;
            activeGameData.player = player;
            SaveActiveGameDataToFile();
        }

        // returns -1 if levelName not valid
        public static int LevelNumberFor(string levelName)
        {
            // Unlike GetLevelName, this gives the 0-based index: Canoe Dodge Level 0 gives 0,
            // Finished gives 5.
            return System.Array.IndexOf(levels, levelName);
        }

        private void UpdateGameFileSlot()
        {
            if (!activeSlot.HasValue)
            {
                return;
            }
            // Assigning the struct copies activeGameData into the slot.
            switch (activeSlot.Value)
            {
                case 1:
                    gameFile.slot1 = activeGameData;
                    break;
                case 2:
                    gameFile.slot2 = activeGameData;
                    break;
                case 3:
                    gameFile.slot3 = activeGameData;
                    break;
                default:
                    Debug.LogErrorFormat("Invalid value '{0}' for activeSlot in SaveActiveGameDataToFile", activeSlot);
                    break;
            }
        }

        public void UpdateEndOfLevel(int newScore)
        {
            activeGameData.score = newScore;
            // Example: from Canoe Dodge Level 2 the index is 2, so the level becomes Canoe Dodge
            // Level 3, and from Level 4 it becomes Finished. A name not in the list gives -1,
            // which maps to Level 0.
            int currentLevel = LevelNumberFor(activeGameData.level);
            activeGameData.level = levels[currentLevel + 1];
            SaveActiveGameDataToFile();
        }

        /// <summary>
        /// Resets all three slots in gameFile and logs them through both JsonUtility and TinyJson
        /// side by side, which changes the in-memory save data.
        /// </summary>
        void TestGameData()
        {
            gameFile.slot1.InitializeNewGameData();
            gameFile.slot2.InitializeNewGameData();
            gameFile.slot3.InitializeNewGameData();

            string jsonString;
            jsonString = JsonUtility.ToJson(gameFile);
            Debug.Log("gameSlots = " + jsonString);

            jsonString = TinyJson.JSONWriter.ToJson(gameFile);
            Debug.Log("gameSlots2 = " + jsonString);
        }
    }
}
