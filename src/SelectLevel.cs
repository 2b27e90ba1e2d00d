/*
 * Shows the level grid for one of three worlds, numbered from 1, with PlayerPrefs key arrays
 * indexed by world minus one. open seeds the world's unlocked-level count, swaps each button to
 * that world's sprites, and enables only the first N buttons, where N is the stored count. The
 * unlock-all button appears only while fewer than 10 levels are unlocked. ChoosetLevel publishes
 * the chosen level through the static CurrentLevel fields and loads the scene "Level" plus the
 * world number.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectLevel : MonoBehaviour {
	public Sprite[] World1;
	public Sprite[] Wold2;
	public Sprite[] World3;

	public GameObject[] AllLevels;
	public LoadingPage _loading;		
	public static int WorldNum=1;
	public static int CurrentLevel=1;

	public Text TotalCoins;



	private static SelectLevel _instance;
	public static SelectLevel Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<SelectLevel> ();

			return _instance;
		}
	}
    public GameObject UnlockAllBtn;
    /// <summary>
    /// Starts the background music, then hides the page, which also calls AdManager.RunActions. The
    /// page is shown only through open.
    /// </summary>
    void Awake()
    {
		_instance = this;
        AudioClipManager.Instance.Play(MenuSounds.BG);
        SoundManager.Instance.SetVolume(0.6f);
        Debug.Log("isMenuNavigation:===" + WorldSelection.isMenuNavigation);
        close();

    }
	int InitLeveNo=1;
	/// <summary>
	/// Writes only when the key is missing: 1 normally, or 10 if the world's restore flag is
	/// "true". A count that is already stored is left unchanged.
	/// </summary>
	void CheckLevelsData(int WorldNo){
		InitLeveNo = 1;
		if (PlayerPrefs.GetString (StoreManager.RESTORE_LEVELS_DATA [WorldNo-1]) == "true") {
			InitLeveNo = 10;
		}
		if (!PlayerPrefs.HasKey (StoreManager.LEVELS_UNLOCK_DATA[WorldNo-1]))
			PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK_DATA[WorldNo-1], InitLeveNo);

	}
	float scaleVal=1.2f;

	public void open(int Index){
        
        this.gameObject.SetActive (true);
		CheckLevelsData (Index);

		if (PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [Index-1]) >= 10) {
			UnlockAllBtn.SetActive (false);
		} else {
            UnlockAllBtn.SetActive(true);
            iTween.MoveFrom (UnlockAllBtn, iTween.Hash ("y",-600, "time", .5, "delay", 0.1, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			CancelInvoke ("AnimateButton");
			Invoke ("AnimateButton",3);
		}

		ChangeSprite (Index);
		CheckLocks (Index);

	}



	/// <summary>
	/// Each world's sprite array needs at least AllLevels.Length entries. An Index other than 1–3
	/// leaves the sprites unchanged.
	/// </summary>
	void ChangeSprite(int Index){
		for (int i = 0; i < AllLevels.Length; i++) {
			if (Index == 1) {
				AllLevels [i].GetComponent<Image> ().sprite = World1 [i];
			} else if (Index == 2) {
				AllLevels [i].GetComponent<Image> ().sprite = Wold2 [i];
			} else if (Index == 3) {
				AllLevels [i].GetComponent<Image> ().sprite = World3 [i];
			}
		}

	}
	/// <summary>
	/// Reads WorldNum, which CheckLocks sets during open, so it acts on the world opened most
	/// recently. Tweens are stopped and the scale reset before the pulse restarts.
	/// </summary>
	void AnimateButton(){
		iTween.Stop (UnlockAllBtn);
		if (PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [WorldNum-1]) >= 10) {
			UnlockAllBtn.SetActive (false);
		} else {
			UnlockAllBtn.SetActive (true);
			UnlockAllBtn.transform.localScale = new Vector3 (1, 1, 1);
			iTween.ScaleFrom (UnlockAllBtn, iTween.Hash ("x",scaleVal, "y", scaleVal, "time", 0.8, "delay", 0.1, "islocal", true,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
		}
	}
	public void close(){
		this.gameObject.SetActive (false);
        AdManager.instance.RunActions(AdManager.PageType.LvlSelection, 1,0);

    }



    void Start () {

	}
	void OnEnable(){
		TotalCoins.text = StoreManager.GET_COINS ().ToString ();
	}

	/// <summary>
	/// Button i is enabled when i is below the stored count. For example, a count of 3 enables
	/// buttons 0–2 and shows the "Lock" child on the rest, so each button needs that child.
	/// </summary>
	void CheckLocks(int WorldNo){

		WorldNum = WorldNo;
		MenuPage.isHelpLevel = false;
		for (int i = 0; i < AllLevels.Length; i++) {
			AllLevels [i].GetComponent<Button> ().interactable = false;
			if (i < PlayerPrefs.GetInt (StoreManager.LEVELS_UNLOCK_DATA [WorldNo-1])) {
				AllLevels [i].transform.Find ("Lock").gameObject.SetActive (false);
				AllLevels [i].GetComponent<Button> ().interactable = true;
			} else {
				AllLevels [i].transform.Find ("Lock").gameObject.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Index is stored as given, and world 2 loads the scene "Level2".
	/// </summary>
	public void ChoosetLevel(int Index){

		CurrentLevel = Index;																	

		LevelSelection.CurrentLevel = CurrentLevel;

		_loading.open ();
		string LevelName = "Level" + WorldNum;

		SceneManager.LoadScene (LevelName);
	}

	/// <summary>
	/// Worlds 1, 2 and 3 map to BuyItem 3, 4 and 5; any other WorldNum does nothing.
	/// </summary>
	public void UnlockAllLevels(){
        if(WorldNum==1)
        AdManager.instance.BuyItem(3, true);
        if (WorldNum == 2)
            AdManager.instance.BuyItem(4, true);
        if (WorldNum == 3)
            AdManager.instance.BuyItem(5, true);
    }
	public void UNLOCK_ALL_LEVELS(){
		PlayerPrefs.SetInt (StoreManager.LEVELS_UNLOCK_DATA [WorldNum-1], AllLevels.Length);
		CheckLocks (WorldNum);
	}
	void Update () {
	
	}
}
