/*
 * Holds the game's persistent state in one component that survives scene changes: upgrade levels,
 * resource counts, the day clock, the character choice and unlock bits. Other scripts read and
 * write these through the static instance. The save methods copy those fields, the player's x
 * position and the map objects, items and animals fetched from ObjectInstance into PlayerPrefs.
 * The load methods read them back, using the current field values as fallbacks for missing keys.
 * It also connects to Google Play, submits scores, and chains two player-centred score requests,
 * all-time then weekly, to fill maxScore/maxRank and wmaxScore/wmaxRank. Two AudioSources created
 * with the instance play looping music and one-shot effects.
 */
using UnityEngine;
using System.Collections.Generic;
using UnionAssets.FLE;

public class SharData : MonoBehaviour {
   const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
   const string LEADERBOARD_WEEKLY = "YOUR_WEEKLY_LEADERBOARD_ID";
   public GPLeaderBoard loadedLeaderBoard;
   /// <summary>
   /// displayTime is used for the all-time request and displayTime2 for the weekly one; both
   /// requests go to the same LEADERBOARD_ID.
   /// </summary>
   GPBoardTimeSpan displayTime = GPBoardTimeSpan.ALL_TIME;
   GPBoardTimeSpan displayTime2 = GPBoardTimeSpan.WEEK;
   GPCollectionType displayCollection = GPCollectionType.PUBLIC;
   string playerName = string.Empty;
   /// <summary>
   /// Selects which score fields the next leaderboard response fills: false means the all-time
   /// pair, true means the weekly pair.
   /// </summary>
   bool isWeekly =false;
	public int swordLevel;
   public int hpLevel;
   public int axeLevel;
   public int pickAxeLevel;
   public int trapLevel;
   public int mineLevel;
   public int wallLevel;
   public int fireLevle;
   public int gunLevel;
   public int gunLevel2;
   public int gunBullet;
   public int gunBullet2;
   public int trapDura;
   public int wallDura;
   public int treeCount;
	public int ironCount;
   public int meatCount;
   public int keyCount;
   public int lcoalCount;
	public int coalCount;
	public float playerHp;
   public int bejewrdCount;
   public int day;
   public float dayTime;
   public int bestPoint;
   public bool isGamePlaying;
   public float leftSensor;
   public float rightSensor;
   public float moveSpeed= 1.0f;
   public int characterNum;
   /// <summary>
   /// Bit field of unlocked characters, read and written with GetBitData/SetBitData; starting at 1
   /// means only bit 0 is set on a fresh install.
   /// </summary>
   public int characterLock = 1;
   /// <summary>
   /// Saved and loaded with the currency and unlock bits rather than with the game data; the pause
   /// menu sets it to 1 just before saving.
   /// </summary>
   public int isgameLoad ;
   /// <summary>
   /// Filled only by leaderboard responses, so these stay 0 until a response arrives.
   /// </summary>
   public long maxScore;
   public long maxRank;
   public long wmaxScore;
   public long wmaxRank;
   public List<Vector2> objectList;
   private static SharData s_Instance = null;
   AudioSource myBgmAudio;
   AudioSource myEffectAudio;

   /// <summary>
   /// HiWord and LoWord split a 32-bit int into 16-bit halves, and MAKEPARAM packs them:
   /// MAKEPARAM(5, 2) = 5 | (2 &lt;&lt; 16) = 131077, so HiWord gives 2 and LoWord gives 5.
   /// </summary>
   public int HiWord(int Number) {
      return ((Number >> 16) & 0xFFFF);
   }

   public int LoWord(int Number) {
      return (Number & 0xFFFF);
   }

   public int MAKEPARAM(int l, int h) {
      return ((l & 0xFFFF) | (h << 16));
   }

   // Use this for initialization
   void Start () {

      // Listeners are registered before connecting so the connection and score events that follow
      // reach this object.
      SA_Singleton<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);

      GooglePlayManager.ActionScoreSubmited += OnScoreSbumitted;
      GooglePlayManager.ActionScoreRequestReceived += ActionScoreRequestReceived;

      // When already connected, the handler is called directly because connect() is skipped.
      if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
         OnPlayerConnected();
      } else {
         SA_Singleton<GooglePlayConnection>.instance.connect();
      }

   }
   void OnDestroy()
   {
      // HasInstance guards the call so teardown only touches a connection object that already
      // exists.
      if (SA_Singleton<GooglePlayConnection>.HasInstance) {
         SA_Singleton<GooglePlayConnection>.instance.removeEventListener("player_connected", OnPlayerConnected);
      }

      // Unhooking the static events stops them from keeping a reference to this destroyed
      // component.
      GooglePlayManager.ActionScoreSubmited -= OnScoreSbumitted;
      GooglePlayManager.ActionScoreRequestReceived -= ActionScoreRequestReceived;

   }
       
   /// <summary>
   /// Asks for player-centred scores for the time span chosen by isWeekly; the result arrives later
   /// in ActionScoreRequestReceived. When not connected nothing is requested and the stored scores
   /// keep their old values.
   /// </summary>
   void LoadScore() {
      if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
         if(isWeekly)
            SA_Singleton<GooglePlayManager>.instance.LoadPlayerCenteredScores(LEADERBOARD_ID, displayTime2, displayCollection, 2);
         else
            SA_Singleton<GooglePlayManager>.instance.LoadPlayerCenteredScores(LEADERBOARD_ID, displayTime, displayCollection, 2);
      }
   }
   
   public void OpenUI() {
      if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
         SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
      }
   }

   /// <summary>
   /// Ignored when not connected; the score is not kept for later.
   /// </summary>
   public void SubmitScore(int score) {
      if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
         SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, score);
      }
   }


   /// <summary>
   /// On the all-time pass it stores score and rank, sets isWeekly and issues the weekly request;
   /// the weekly pass stores into the w fields and stops, so each chain ends after two requests. A
   /// null leaderboard ends the chain with the flag unchanged.
   /// </summary>
   void ActionScoreRequestReceived(GooglePlayResult obj) {
      loadedLeaderBoard = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
      if(loadedLeaderBoard == null) {
         return;
      }

      if(isWeekly) {  
         GPScore playerScore = loadedLeaderBoard.GetCurrentPlayerScore(displayTime2, displayCollection);
         wmaxScore = playerScore.score;
         wmaxRank = playerScore.rank;
      }
      else {
         GPScore playerScore = loadedLeaderBoard.GetCurrentPlayerScore(displayTime, displayCollection);
         maxScore = playerScore.score;
         maxRank = playerScore.rank;

         // Must be set before LoadScore so the next response fills the weekly fields.
         isWeekly = true;
         LoadScore();
      }

   }

   /// <summary>
   /// A submission restarts the chain from the all-time pass so both bests can pick up the new
   /// score.
   /// </summary>
   void OnScoreSbumitted(GP_GamesResult result) {
      isWeekly =false;
      LoadScore();
   }

   /// <summary>
   /// Every connection starts the score chain from the all-time pass.
   /// </summary>
   void OnPlayerConnected() {
      playerName = SA_Singleton<GooglePlayManager>.instance.player.name;
      isWeekly =false;
      LoadScore();
   }

   /// <summary>
   /// Example: GetBitData(5, 2) is true because 5 is binary 101. C# uses only the low 5 bits of a
   /// shift count, so count 32 tests bit 0.
   /// </summary>
   public bool GetBitData(int data, int count) {
      if((data & (1<<count))!=0)
         return true;
      else
         return false;
   }

   /// <summary>
   /// Example: SetBitData(5, 1, true) gives 7 and SetBitData(5, 0, false) gives 4.
   /// </summary>
   public int SetBitData(int data, int count, bool b) {
      if(b)
         return data | (1<<count);
      else
         return data & ~(1<<count);
   }

   /// <summary>
   /// Missing keys keep the current field values, so characterLock stays 1 on a fresh install.
   /// </summary>
   public void LoadBejererd() {
      bejewrdCount = PlayerPrefs.GetInt("bejewrdCount", bejewrdCount);
      characterLock = PlayerPrefs.GetInt("characterLock", characterLock);
      isgameLoad = PlayerPrefs.GetInt("isgameLoad", isgameLoad);
      // In the editor the currency is forced to 100 and bits 0–7 are set on every load, unlocking
      // characters 0 through 7.
      if(Application.isEditor) {
         instance.bejewrdCount = 100;
         for(int i=0; i<8; i++) {
            characterLock = SetBitData(characterLock, i, true);
         }
      }
   }

   /// <summary>
   /// Rebuilds the map from the saved counts; each record is a Vector4 stored under a prefix, axis
   /// letter and index, such as objItemX0. A missing count gives an empty array and a missing
   /// component stays 0. ObjectInstance.instance and its playerObject must already exist.
   /// </summary>
   public void LoadGameItemObject() {
      Vector4[] itemArray = new Vector4[PlayerPrefs.GetInt("itemCount", 0)];
      Vector4[] objArray = new Vector4[PlayerPrefs.GetInt("objCount", 0)];
      Vector4[] petArray = new Vector4[PlayerPrefs.GetInt("animalCount", 0)];

      for(int i=0; i<petArray.Length; i++) {
         petArray[i].x = PlayerPrefs.GetFloat("objAnimX"+i, petArray[i].x);
         petArray[i].y = PlayerPrefs.GetFloat("objAnimY"+i, petArray[i].y);
         petArray[i].z = PlayerPrefs.GetFloat("objAnimZ"+i, petArray[i].z);  
         petArray[i].w = PlayerPrefs.GetFloat("objAnimW"+i, petArray[i].w);

      }
      for(int i=0; i<itemArray.Length; i++) {
         itemArray[i].x = PlayerPrefs.GetFloat("objItemX"+i, itemArray[i].x);
         itemArray[i].y = PlayerPrefs.GetFloat("objItemY"+i, itemArray[i].y);
         itemArray[i].z = PlayerPrefs.GetFloat("objItemZ"+i, itemArray[i].z);
         itemArray[i].w = PlayerPrefs.GetFloat("objItemW"+i, itemArray[i].w);
      }
      for(int i=0; i<objArray.Length; i++) {
         objArray[i].x = PlayerPrefs.GetFloat("objObjsX"+i, objArray[i].x);
         objArray[i].y = PlayerPrefs.GetFloat("objObjsY"+i, objArray[i].y);
         objArray[i].z = PlayerPrefs.GetFloat("objObjsZ"+i, objArray[i].z);
         objArray[i].w = PlayerPrefs.GetFloat("objObjsW"+i, objArray[i].w);

      }

      // Only x is restored; y and z keep the player's current values.
      float playerPo = PlayerPrefs.GetFloat("playerPo", 0);
      Vector3 playerPos = ObjectInstance.instance.playerObject.transform.position;
      playerPos.x = playerPo;
      ObjectInstance.instance.playerObject.transform.position = playerPos;

      ObjectInstance.instance.SetMapAnimals(petArray);
      ObjectInstance.instance.SetMapItems(itemArray);
      ObjectInstance.instance.SetMapObject(objArray);

   }
   /// <summary>
   /// InitGameData runs first so that every missing key falls back to a fresh game's value,
   /// including the character bonus. That bonus uses characterNum as it is in memory, before the
   /// saved characterNum is read below.
   /// </summary>
   public void LoadGameData() {
      InitGameData();
      
      int version = PlayerPrefs.GetInt("version", 1);

      swordLevel = PlayerPrefs.GetInt("swordLevel", swordLevel);
      hpLevel = PlayerPrefs.GetInt("hpLevel", hpLevel);
      axeLevel = PlayerPrefs.GetInt("axeLevel", axeLevel);
      pickAxeLevel = PlayerPrefs.GetInt("pickAxeLevel", pickAxeLevel);

      treeCount = PlayerPrefs.GetInt("treeCount", treeCount);
      ironCount = PlayerPrefs.GetInt("ironCount", ironCount);
      meatCount = PlayerPrefs.GetInt("meatCount", meatCount);
      keyCount = PlayerPrefs.GetInt("keyCount", keyCount);
      lcoalCount = PlayerPrefs.GetInt("lcoalCount", lcoalCount);

      // Saved keys are converted into lcoalCount at three each: keyCount 2 with lcoalCount 1
      // becomes keyCount 0 and lcoalCount 7.
      if(keyCount > 0) {
         lcoalCount += keyCount*3;
         keyCount = 0;
      }

      day = PlayerPrefs.GetInt("day", day);
      dayTime = PlayerPrefs.GetFloat("dayTime", dayTime);
      playerHp = PlayerPrefs.GetFloat("playerHp", playerHp);
      coalCount = PlayerPrefs.GetInt("coalCount", coalCount);

      trapLevel = PlayerPrefs.GetInt("trapLevel", trapLevel);
      mineLevel = PlayerPrefs.GetInt("mineLevel", mineLevel);
      wallLevel = PlayerPrefs.GetInt("wallLevel", wallLevel);
      fireLevle = PlayerPrefs.GetInt("fireLevle", fireLevle);
      gunLevel = PlayerPrefs.GetInt("gunLevel", gunLevel);
      gunLevel2 = PlayerPrefs.GetInt("gunLevel2", gunLevel2);

      moveSpeed = PlayerPrefs.GetFloat("moveSpeed", moveSpeed);
      characterNum = PlayerPrefs.GetInt("characterNum", characterNum);
      gunBullet = PlayerPrefs.GetInt("gunBullet", gunBullet);
      gunBullet2 = PlayerPrefs.GetInt("gunBullet2", gunBullet2);
      trapDura = PlayerPrefs.GetInt("trapDura", trapDura);
      wallDura = PlayerPrefs.GetInt("wallDura", wallDura);
   }

   /// <summary>
   /// Writes the three values LoadBejererd reads; both full saves call it.
   /// </summary>
   public void SaveBejewered() {
      PlayerPrefs.SetInt("bejewrdCount", bejewrdCount);
      PlayerPrefs.SetInt("characterLock", characterLock);
      PlayerPrefs.SetInt("isgameLoad", isgameLoad);
   }
   /// <summary>
   /// Matches SaveGameData except that animalCount is written as 0 and no objAnim keys are written,
   /// so LoadGameItemObject restores no animals after this save.
   /// </summary>
   public void SaveContinueData() {
      PlayerPrefs.SetInt("version", 1);
      PlayerPrefs.SetInt("swordLevel", swordLevel);
      PlayerPrefs.SetInt("hpLevel", hpLevel);
      PlayerPrefs.SetInt("axeLevel", axeLevel);
      PlayerPrefs.SetInt("pickAxeLevel", pickAxeLevel);
      PlayerPrefs.SetInt("characterNum", characterNum);

      PlayerPrefs.SetInt("treeCount", treeCount);
      PlayerPrefs.SetInt("ironCount", ironCount);
      PlayerPrefs.SetInt("meatCount", meatCount);
      PlayerPrefs.SetInt("keyCount", keyCount);
      PlayerPrefs.SetInt("lcoalCount", lcoalCount);


      PlayerPrefs.SetFloat("playerHp", playerHp);

      PlayerPrefs.SetInt("day", day);
      PlayerPrefs.SetFloat("dayTime", dayTime);
   
      PlayerPrefs.SetInt("coalCount", coalCount);

      PlayerPrefs.SetInt("gunLevel", gunLevel);
      PlayerPrefs.SetInt("gunLevel2", gunLevel2);
      PlayerPrefs.SetInt("trapLevel", trapLevel);
      PlayerPrefs.SetInt("mineLevel", mineLevel);
      PlayerPrefs.SetInt("wallLevel", wallLevel);
      PlayerPrefs.SetInt("fireLevle", fireLevle);

      // Only x is stored, matching what LoadGameItemObject restores.
      PlayerPrefs.SetFloat("playerPo", ObjectInstance.instance.playerObject.transform.position.x);

      PlayerPrefs.SetFloat("moveSpeed", moveSpeed);

      PlayerPrefs.SetInt("gunBullet", gunBullet);
      PlayerPrefs.SetInt("gunBullet2", gunBullet2);
      PlayerPrefs.SetInt("wallDura", wallDura);
      PlayerPrefs.SetInt("trapDura", trapDura);

      SaveBejewered();

      // ObjectInstance fills these arrays through out parameters. Each count key is written with
      // its array's length, so loading reads exactly that many records; keys left from a larger
      // earlier save are not read.
      Vector4[] obj;
      Vector4[] item;
      ObjectInstance.instance.GetMapItem(out item);
      ObjectInstance.instance.GetMapObject(out obj);

  
      Vector4[] pet;
      ObjectInstance.instance.GetMapAnimal(out pet);


      PlayerPrefs.SetInt("animalCount", 0);
      PlayerPrefs.SetInt("itemCount", item.Length);
      for(int i=0; i<item.Length; i++) {
         PlayerPrefs.SetFloat("objItemX"+i, item[i].x);
         PlayerPrefs.SetFloat("objItemY"+i, item[i].y);
         PlayerPrefs.SetFloat("objItemZ"+i, item[i].z);
         PlayerPrefs.SetFloat("objItemW"+i, item[i].w);
      }
      PlayerPrefs.SetInt("objCount", obj.Length);
      for(int i=0; i<obj.Length; i++) {
         PlayerPrefs.SetFloat("objObjsX"+i, obj[i].x);
         PlayerPrefs.SetFloat("objObjsY"+i, obj[i].y);
         PlayerPrefs.SetFloat("objObjsZ"+i, obj[i].z);
         PlayerPrefs.SetFloat("objObjsW"+i, obj[i].w);
      }
   }

   /// <summary>
   /// Writes every key that LoadGameData and LoadGameItemObject read, including the animal records.
   /// </summary>
   public void SaveGameData() {
      PlayerPrefs.SetInt("version", 1);
      PlayerPrefs.SetInt("swordLevel", swordLevel);
      PlayerPrefs.SetInt("hpLevel", hpLevel);
      PlayerPrefs.SetInt("axeLevel", axeLevel);
      PlayerPrefs.SetInt("pickAxeLevel", pickAxeLevel);
      PlayerPrefs.SetInt("characterNum", characterNum);

      PlayerPrefs.SetInt("treeCount", treeCount);
      PlayerPrefs.SetInt("ironCount", ironCount);
      PlayerPrefs.SetInt("meatCount", meatCount);
      PlayerPrefs.SetInt("keyCount", keyCount);
      PlayerPrefs.SetInt("lcoalCount", lcoalCount);


      PlayerPrefs.SetFloat("playerHp", playerHp);

      PlayerPrefs.SetInt("day", day);
      PlayerPrefs.SetFloat("dayTime", dayTime);
   
      PlayerPrefs.SetInt("coalCount", coalCount);

      PlayerPrefs.SetInt("gunLevel", gunLevel);
      PlayerPrefs.SetInt("gunLevel2", gunLevel2);
      PlayerPrefs.SetInt("trapLevel", trapLevel);
      PlayerPrefs.SetInt("mineLevel", mineLevel);
      PlayerPrefs.SetInt("wallLevel", wallLevel);
      PlayerPrefs.SetInt("fireLevle", fireLevle);

      PlayerPrefs.SetFloat("playerPo", ObjectInstance.instance.playerObject.transform.position.x);

      PlayerPrefs.SetFloat("moveSpeed", moveSpeed);

      PlayerPrefs.SetInt("gunBullet", gunBullet);
      PlayerPrefs.SetInt("gunBullet2", gunBullet2);
      PlayerPrefs.SetInt("wallDura", wallDura);
      PlayerPrefs.SetInt("trapDura", trapDura);

      SaveBejewered();

      Vector4[] obj;
      Vector4[] item;
      ObjectInstance.instance.GetMapItem(out item);
      ObjectInstance.instance.GetMapObject(out obj);

      Vector4[] pet;
      ObjectInstance.instance.GetMapAnimal(out pet);


      PlayerPrefs.SetInt("animalCount", pet.Length);
      for(int i=0; i<pet.Length; i++) {
         PlayerPrefs.SetFloat("objAnimX"+i, pet[i].x);
         PlayerPrefs.SetFloat("objAnimY"+i, pet[i].y);
         PlayerPrefs.SetFloat("objAnimZ"+i, pet[i].z);
         PlayerPrefs.SetFloat("objAnimW"+i, pet[i].w);

      }
      PlayerPrefs.SetInt("itemCount", item.Length);
      for(int i=0; i<item.Length; i++) {
         PlayerPrefs.SetFloat("objItemX"+i, item[i].x);
         PlayerPrefs.SetFloat("objItemY"+i, item[i].y);
         PlayerPrefs.SetFloat("objItemZ"+i, item[i].z);
         PlayerPrefs.SetFloat("objItemW"+i, item[i].w);
      }
      PlayerPrefs.SetInt("objCount", obj.Length);
      for(int i=0; i<obj.Length; i++) {
         PlayerPrefs.SetFloat("objObjsX"+i, obj[i].x);
         PlayerPrefs.SetFloat("objObjsY"+i, obj[i].y);
         PlayerPrefs.SetFloat("objObjsZ"+i, obj[i].z);
         PlayerPrefs.SetFloat("objObjsW"+i, obj[i].w);

      }

   }

   /// <summary>
   /// Sets fresh-game defaults, then adds a starting bonus chosen by characterNum; values outside
   /// 0–8 get no bonus.
   /// </summary>
   public void InitGameData() {
      lcoalCount = 0;
      treeCount = 0;
	   ironCount = 0;
      meatCount = 0;
      keyCount = 0;
      playerHp = 0;
      coalCount = 0;
      day = 0;
      dayTime = 0;
      bestPoint =0;

      trapLevel = 0;
      mineLevel = 0;
      wallLevel = 0;
      fireLevle = 0;
      swordLevel = 0;
      hpLevel = 0;
      axeLevel = 0;
      pickAxeLevel = 0;
      moveSpeed = 1.0f;
      trapDura = 0;
      wallDura = 0;
      gunBullet = 0;
      gunLevel = 0;
      gunLevel2 = 0;
      gunBullet2 = 0;

     switch(characterNum) {
         case 0:
            axeLevel = 1;
            break;
         case 1:
            moveSpeed = 1.25f;
            break;
         case 2:
            pickAxeLevel = 1;
            break;
         case 3:
            hpLevel = 1;
            break;
         case 4:
            axeLevel = 1;
            pickAxeLevel = 1;
            break;
         case 5:
            meatCount = 5;
            break;
         case 6:
            trapLevel = 1;
            break;
         case 7:
            coalCount = 5;
            break;
         case 8:
            swordLevel = 1;
            moveSpeed = 1.25f;
            break;
      }

      // HP is set after the switch so the hpLevel bonus counts: character 3 starts at 100 + 1*20 =
      // 120, every other character at 100.
      playerHp = 100 + hpLevel*20;
   }


   /// <summary>
   /// Swaps the clip on the looping source and restarts playback.
   /// </summary>
   public void PlayeBgm(AudioClip a) {
      myBgmAudio.clip =a;
      myBgmAudio.Play();
   }


   /// <summary>
   /// PlayOneShot lets effects overlap on the non-looping source at volume v.
   /// </summary>
   public void PlayEffect(AudioClip a, float v) {
      myEffectAudio.PlayOneShot(a, v);
   }

   /// <summary>
   /// Lazily finds a SharData in the scene, or creates a GameObject holding one. Only the creation
   /// branch also adds the looping music source and the one-shot effect source.
   /// </summary>
   public static SharData instance
   {

      get
      {

       
         if( s_Instance == null ) 
         {
            s_Instance = FindObjectOfType(typeof(SharData)) as SharData; 
         }
         if( s_Instance == null ) 
         {
            GameObject container = new GameObject("SharData");
            s_Instance = container.AddComponent(typeof(SharData)) as SharData;
            s_Instance.myBgmAudio = container.AddComponent<AudioSource>();
            s_Instance.myBgmAudio.loop =true;
            s_Instance.myEffectAudio = container.AddComponent<AudioSource>();
            s_Instance.myEffectAudio.loop =false;
         }
         return s_Instance;
      }
   }

 
   /// <summary>
   /// Dropping the cached reference makes a later getter call search the scene again.
   /// </summary>
   void OnApplicationQuit() {
      s_Instance = null;
   }
   /// <summary>
   /// Keeps this object alive across Application.LoadLevel, so the shared state survives scene
   /// reloads such as the pause menu's return to scene 0.
   /// </summary>
   void Awake() {
      DontDestroyOnLoad(this);
   }
}
