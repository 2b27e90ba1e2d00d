/*
 * Runs the gun selection screen. It shows one gun model at a time from AllGuns, along with its
 * bullet, reload and damage figures from parallel arrays, and a price or "Share" label while that
 * gun is locked. Lock state is stored in PlayerPrefs as "UNLOCK" or "LOCK" strings under the
 * StoreManager.WEAPON_UNLOCK keys. CheckGunLocks seeds those keys from weaponlock and copies
 * stored values back into it. NextGun and PrevGun step GunIndex and redraw the screen, ChooseGun
 * and Purchasegunnow unlock guns and record the pick in one of two static slots, and
 * OpenLevelSelection then loads the level selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SelectGun : MonoBehaviour {

	public MenuPage _menupage;
	public LoadingPage _loadingpage;
	public StorePage _storepage;

	/// <summary>
	/// These three arrays run parallel to AllGuns: UpdtaeGunDetails shows entry GunIndex of each,
	/// so each needs at least as many entries as AllGuns has.
	/// </summary>
	int[] BulletCount = { 15, 7, 20,10, 25, 13, 30, 15, 35, 18, 40, 20, 40, 23, 40, 25, 40, 25, 40, 25, 40, 40, 40, 40, 40 }; 
	float[] RelaodCount = { 3.7f, 2.9f, 3f, 3.4f, 3f, 2.9f, 3f, 2.16f, 3.25f,2.9f, 3.7f, 2.9f, 3f, 3.4f, 3f, 2.9f, 3f, 2.16f, 3.25f,2.9f, 3.7f, 2.9f, 3f, 3.4f, 3f }; 
	int[] DamageCount = { 10, 12, 15 , 22, 25, 30, 35, 38, 40, 42, 45, 48, 50, 50, 40, 42, 43, 38, 40, 45, 50, 53, 55, 58, 60}; 

	/// <summary>
	/// Holds the default lock state per gun, with guns 0 and 1 starting unlocked. It is written to
	/// PlayerPrefs only for keys not yet stored, and after CheckGunLocks it mirrors the stored
	/// values. Its length is the gun count used by the unlock loops.
	/// </summary>
	string[] weaponlock = { "UNLOCK", "UNLOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK", "LOCK" };

	/// <summary>
	/// These are two separate selection slots. The even indices 0–20 plus 21–24 go into
	/// SelectedGunIndex, and the odd indices 1–19 go into SelectedGunIndex2, matching the split
	/// SetGunName uses. Being static, both keep their values across scene loads.
	/// </summary>
	public static int SelectedGunIndex = 0;
	public static int SelectedGunIndex2 = 1;
	public GameObject[] AllGuns;
	public Text[] GunCost;
	public Text TotalCoins;
	public Text BulletTxt;
	public Text ReloadTxt;
	public Text DamagTxt;
    public Text GunName;
    public Text TipText;

	private static SelectGun _instance;

	public GameObject VideoBtn;
	public GameObject UnlockAllBtn;

	public Text GunsPriceText;
	public Text BuyText;

	static int TweenCount=0;

    public Sprite[] BuySprite;

    public Image buybutonimage;

    public GameObject BuyBtn;

	/// <summary>
	/// Returns the instance cached by Awake, or searches the scene if Awake has not run yet. It is
	/// still null when no SelectGun exists.
	/// </summary>
	public static SelectGun Instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<SelectGun> ();
			
			return _instance;
		}
	}
	public GameObject[] AllButtons;

	void Awake(){
		_instance = this;
		CheckAndShowCOins ();
		buybutonimage.enabled = false;
        Debug.Log("WorldSelection.isMenuNavigation:=="+ WorldSelection.isMenuNavigation);
        // The page closes only when navigation came from the menu and the current level is not 10.
        // For example, a true flag with CurrentLevel 4 closes the page, while a true flag with
        // CurrentLevel 10 opens it.
        if (WorldSelection.isMenuNavigation&&SelectLevel.CurrentLevel!=10) {
			close ();
		} else {
			open ();
		}
	}


	void CheckAndShowCOins(){
		TotalCoins.text = StoreManager.GET_COINS ().ToString ();
	}
    float delatime = 0;
    /// <summary>
    /// Buttons slide in from 600 units below their local position, one after another. With three
    /// buttons the delays are 0, 0.2 and 0.4 s, and VideoBtn then drops in from 600 above at 0.6 s.
    /// </summary>
    void Start () {
        Debug.Log("isMenuNavigation:===" + WorldSelection.isMenuNavigation);
        for (int i=0;i< AllButtons.Length;i++) {
           
            iTween.MoveFrom (AllButtons[i], iTween.Hash ("y",-600, "time", .5, "delay", delatime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
            delatime += 0.2f ;
        }
		iTween.MoveFrom (VideoBtn, iTween.Hash ("y",600, "time", .5, "delay", delatime, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
    }

	/// <summary>
	/// For each WEAPON_UNLOCK key, writes the weaponlock default when the key is missing and
	/// otherwise copies the stored value into weaponlock, so stored state overrides the defaults.
	/// </summary>
	void CheckGunLocks(){
		for (int i = 0; i < StoreManager.WEAPON_UNLOCK.Length; i++) {
            if (!PlayerPrefs.HasKey (StoreManager.WEAPON_UNLOCK[i]))
                PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK[i], weaponlock[i]);
            else
            {
                weaponlock[i] = PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[i]);
            }
        }

        // When the restore flag is "true", all keys are forced to "UNLOCK" in PlayerPrefs.
        // weaponlock picks up these values on the next call.
        if (PlayerPrefs.GetString(StoreManager.RESTORE_GUNS_DATA) == "true") {
			for (int i = 0; i < weaponlock.Length; i++) {
				PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK [i], "UNLOCK");
			}
		}


    }

    /// <summary>
    /// Labels a gun from a fixed index list: even indices up to 20 and all of 21–24 get "ASSAULT",
    /// and any other index gets "SNIPER". For example, 7 gives SNIPER and 22 gives ASSAULT.
    /// </summary>
    void SetGunName(int GunIndex)
    {
        if (GunIndex == 0|| GunIndex == 2 || GunIndex == 4 || GunIndex == 6 || GunIndex == 8||
            GunIndex == 10 || GunIndex == 12 || GunIndex == 14 || GunIndex == 16 ||
            GunIndex == 18 || GunIndex == 20 || GunIndex == 21 || GunIndex == 22 ||
            GunIndex == 23 || GunIndex == 24)
        {
            GunName.text = "ASSAULT";
        }
        else
        {
            GunName.text = "SNIPER";
        }
    }
	/// <summary>
	/// Index of the gun on display. It starts at 0 for each new component, and open reuses whatever
	/// value it holds.
	/// </summary>
	int GunIndex = 0;
	int indexvalue;
	float scaleVal=1.2f;
	/// <summary>
	/// CheckGunLocks runs first so the keys exist before they are read. Only the gun at GunIndex is
	/// left active. The price appears only for "LOCK"; any other stored value leaves the labels as
	/// they were.
	/// </summary>
	public void open(){
		this.gameObject.SetActive (true);
		CheckGunLocks ();
		for (int i = 0; i < AllGuns.Length; i++) {
			AllGuns [i].SetActive (false);
		}
		AllGuns [GunIndex].SetActive (true);
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "UNLOCK")
        {
            GunsPriceText.text = string.Empty;
            GunsPriceText.gameObject.SetActive(false);
            BuyText.text = string.Empty;
            buybutonimage.enabled = false;
        }
        else

        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "LOCK") {
            GunsPriceText.gameObject.SetActive(true);
            GunsPriceText.text = StoreManager.WeaponCost [GunIndex].ToString ();
			buybutonimage.enabled = true;
            BuyText.text = string.Empty;
            SetGunName(GunIndex);
		}
		CheckAndShowCOins ();


		// Scales are reset to 1 before new ScaleFrom tweens start, so an interrupted pulse does
		// not become the base scale.
		VideoBtn.transform.localScale = UnlockAllBtn.transform.localScale = new Vector3 (1, 1, 1);
		TweenCount++;
		// Cancelling first keeps repeated opens from stacking several delayed AnimateButtons
		// calls; the pulse starts 3 s after the last open.
		CancelInvoke ("AnimateButtons");
		Invoke ("AnimateButtons", 3);
		UpdtaeGunDetails ();
		CheckGunUnlockStatus ();

        // The tip stays visible for 5 s after open.
        Invoke("HideTipText", 5);
    }
    void HideTipText()
    {
        TipText.gameObject.SetActive(false);
    }
	void CheckGunUnlockStatus(){
		int count = 0;
		for (int i = 0; i < weaponlock.Length; i++) {
			if(PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[i])=="UNLOCK")
			count++;
		}
		// The unlock-all button is hidden once every gun is unlocked.
		if (count == weaponlock.Length)
			UnlockAllBtn.SetActive (false);
		else {

			// Otherwise the button pulses endlessly between 1.2 times its size and its current
			// scale, in ping-pong.
			iTween.ScaleFrom (UnlockAllBtn, iTween.Hash ("x", scaleVal, "y", scaleVal, "time", 0.8, "delay", 0.1, "islocal", true, "easetype", iTween.EaseType.easeInSine, "looptype", iTween.LoopType.pingPong));
		}
	
	}

	/// <summary>
	/// Invoked 3 s after open and gives VideoBtn the same ping-pong pulse.
	/// </summary>
	void AnimateButtons(){

		iTween.ScaleFrom (VideoBtn, iTween.Hash ("x",scaleVal, "y", scaleVal, "time", 0.8,"delay",0.1, "islocal", true,"easetype",iTween.EaseType.easeInSine,"looptype",iTween.LoopType.pingPong));
	}

	void UpdtaeGunDetails(){
		BulletTxt.text = BulletCount [GunIndex].ToString ();
		// The reload time is shown with "Sec" appended, so 2.9 shows as "2.9Sec".
		ReloadTxt.text = RelaodCount [GunIndex]+"Sec";
		DamagTxt.text = DamageCount [GunIndex].ToString ();

	}


	/// <summary>
	/// Moves one step forward and stops at the last gun instead of wrapping, then redraws the
	/// model, stats and price label.
	/// </summary>
	public void NextGun(){
		if (GunIndex < AllGuns.Length -1) {
			GunIndex++;
		}
		if (GunIndex > AllGuns.Length - 1) {
			GunIndex =24;
		}
		for (int i = 0; i < AllGuns.Length; i++) {
			AllGuns [i].SetActive (false);
		}
        Debug.Log(PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) + "GUNINDEX:==" + GunIndex);
		AllGuns [GunIndex].SetActive (true);
		UpdtaeGunDetails ();
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "UNLOCK")
        {
            GunsPriceText.text = string.Empty;
            GunsPriceText.gameObject.SetActive(false);
            buybutonimage.enabled = false;
            BuyText.text = string.Empty;
        }
        else
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "LOCK") {
            // While gun 3 is locked it shows "Share" instead of a price, because Purchasegunnow
            // unlocks it through a share.
            if (GunIndex == 3)
            {
                buybutonimage.enabled = true;
                GunsPriceText.text = "Share";
                GunsPriceText.gameObject.SetActive(true);
            }
            else
            {
                GunsPriceText.gameObject.SetActive(true);
                GunsPriceText.text = StoreManager.WeaponCost[GunIndex].ToString();
                buybutonimage.enabled = true;
                BuyText.text = string.Empty;
            }

        }

        // BuySprite[1] marks a gun already held in either slot. For example, with slots 0 and 1,
        // browsing to gun 1 shows it and browsing to gun 2 does not.
        if (SelectedGunIndex == GunIndex|| SelectedGunIndex2 == GunIndex)
        {
            BuyBtn.gameObject.GetComponent<Image>().sprite = BuySprite[1];
        }
        else
        {
            BuyBtn.gameObject.GetComponent<Image>().sprite = BuySprite[0];
        }

        SetGunName(GunIndex);
    }
	/// <summary>
	/// Mirrors NextGun but steps backward and stops at gun 0.
	/// </summary>
	public void PrevGun(){
		if (GunIndex > 0) {
			GunIndex--;
		}
		if (GunIndex < 0) {
			GunIndex =0;
		}
		for (int i = 0; i < AllGuns.Length; i++) {
			AllGuns [i].SetActive (false);
		}
		Debug.Log (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) + "GUNINDEX:==" +GunIndex);
		AllGuns [GunIndex].SetActive (true);
		UpdtaeGunDetails ();
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "UNLOCK")
        {
            GunsPriceText.text = string.Empty;
            GunsPriceText.gameObject.SetActive(false);
            BuyText.text = string.Empty;
			buybutonimage.enabled = false;
        }
        else
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[GunIndex]) == "LOCK") {
            if (GunIndex==3)
            {
                GunsPriceText.text = "Share";
                GunsPriceText.gameObject.SetActive(true);
                buybutonimage.enabled = true;
            }
            else
            {
                GunsPriceText.gameObject.SetActive(true);
                GunsPriceText.text = StoreManager.WeaponCost[GunIndex].ToString();
                buybutonimage.enabled = true;
                BuyText.text = string.Empty;
            }
		}
        if (SelectedGunIndex == GunIndex || SelectedGunIndex2 == GunIndex)
        {
            BuyBtn.gameObject.GetComponent<Image>().sprite = BuySprite[1];
        }
        else
        {
            BuyBtn.gameObject.GetComponent<Image>().sprite = BuySprite[0];
        }

        SetGunName(GunIndex);
    }

	/// <summary>
	/// Setting isMenuNavigation makes a later Awake of this page close it again, unless
	/// CurrentLevel is 10.
	/// </summary>
	public void close(){
		this.gameObject.SetActive (false);
	
		WorldSelection.isMenuNavigation=true;
		_menupage.Open ();

	}

	/// <summary>
	/// An unlocked gun only goes into its slot using the even/odd split. A locked gun is bought
	/// when StoreManager.CHECK_AND_DEDUCTCOINS returns true for its cost: it is selected, stored as
	/// "UNLOCK", stripped of its "Lock" child, and weaponlock and the coin label are refreshed. If
	/// the check fails, or the stored value is neither "UNLOCK" nor "LOCK", the store page opens.
	/// </summary>
	public void ChooseGun(int index){
        Debug.Log(weaponlock[index] + ":==I:====" + index +">>"+ PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[index]));
		if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[index]) == "UNLOCK") {

            if (index == 0|| index == 2 || index == 4 || index == 6 || index == 8 ||
                index == 10 || index == 12 || index == 14 || index == 16 ||
                index == 18 || index == 20 || index == 21 || index == 22 ||
                index == 23 || index == 24)
            {
                SelectedGunIndex = index;
            }
            else
            if (index == 1 ||
                index == 3 || index == 5 || index == 7 || index == 9||
                index == 11 || index == 13 || index == 15 || index == 17 ||
                index == 19)
            {
                SelectedGunIndex2 = index;
            }
        } else if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[index]) == "LOCK"){

            if(StoreManager.CHECK_AND_DEDUCTCOINS(StoreManager.WeaponCost[index]))
			{
				if(index == 0|| index == 2 || index == 4 || index == 6 || 
					index == 8 || index == 10 || index == 12 || index == 14 || 
					index == 16 || index == 18 || index == 20 || index == 21 || 
					index == 22 || index == 23 || index == 24)
				{
					SelectedGunIndex = index;
				}
				else
				if(index == 1 || index == 3 || index == 5 || index == 7 || 
					index == 9 || index == 11 || index == 13 || index == 15 || 
					index == 17 || index == 19)
				{
					SelectedGunIndex2 = index;
				}
				PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK[index], "UNLOCK");

				// Find returns null when there is no child named "Lock", so this check avoids
				// dereferencing it.
				if(AllGuns[index].transform.Find("Lock"))
					AllGuns[index].transform.Find("Lock").gameObject.SetActive(false);

				CheckGunLocks ();
				CheckAndShowCOins();
			}else{
				_storepage.open ();
			}
		} else {
			_storepage.open ();
		}
	}

	/// <summary>
	/// Writes "UNLOCK" for each gun, then CheckGunLocks copies those values into weaponlock.
	/// </summary>
	public void UNLOCK_ALL_GUNS(){
		for (int i = 0; i < weaponlock.Length; i++) {
			PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK [i], "UNLOCK");

		}
	
		CheckGunLocks ();
	}

	/// <summary>
	/// Hides the gun camera, shows the loading page, then loads the "LEVELSELECTION" scene by name,
	/// which must be in the build settings.
	/// </summary>
	public void OpenLevelSelection(){
        Debug.Log("isMenuNavigation:===" + WorldSelection.isMenuNavigation);
        if (Instance)
        {
            Instance.HideAndEnableGunCam(false);
        }
        _loadingpage.open();
        print("GunIndex" + GunIndex);
        SceneManager.LoadScene ("LEVELSELECTION");
	}
	void Update () {
	
	}


	public void UnlockAllGuns(){
	}

	public void WatchVideo(){
	}
		
	public void Back(){
		close ();
	}

	/// <summary>
	/// Acts on the gun on display. An unlocked gun is selected and the game goes to level
	/// selection. A locked gun other than 3 is bought when the coins suffice. Gun 3 unlocks through
	/// a share, and any other case falls through to BuyItem(1, true).
	/// </summary>
	public void Purchasegunnow()
	{
        indexvalue = GunIndex;
       
        if (PlayerPrefs.GetString(StoreManager.WEAPON_UNLOCK[indexvalue]) == "UNLOCK")
        {
            BuyBtn.gameObject.GetComponent<Image>().sprite = BuySprite[1];
            if (indexvalue == 0 || indexvalue == 2 || indexvalue == 4 || indexvalue == 6 ||
                indexvalue == 8 || indexvalue == 10 || indexvalue == 12 || indexvalue == 14 ||
                indexvalue == 16 || indexvalue == 18 || indexvalue == 20 || indexvalue == 21 ||
                indexvalue == 22 || indexvalue == 23 || indexvalue == 24)
            {
                SelectedGunIndex = indexvalue;
            }
            else
                if (indexvalue == 1 ||
                indexvalue == 3 || indexvalue == 5 || indexvalue == 7 || indexvalue == 9 ||
                indexvalue == 11 || indexvalue == 13 || indexvalue == 15 || indexvalue == 17 ||
                indexvalue == 19)
            {
                SelectedGunIndex2 = indexvalue;
            }
            print(indexvalue + "indexvalue");
            ChooseGun(GunIndex);
            OpenLevelSelection();
        }
        else
		if (indexvalue!=3 && StoreManager.WeaponCost [indexvalue] <= PlayerPrefs.GetInt (StoreManager.KEY_COINS)) {

			PlayerPrefs.SetInt (StoreManager.KEY_COINS, PlayerPrefs.GetInt (StoreManager.KEY_COINS) - StoreManager.WeaponCost [indexvalue]);
			PlayerPrefs.SetString (StoreManager.WEAPON_UNLOCK [indexvalue], "UNLOCK");

            if (indexvalue == 0 || indexvalue == 2 || indexvalue == 4 || indexvalue == 6 ||
                indexvalue == 8 || indexvalue == 10 || indexvalue == 12 || indexvalue == 14 ||
                indexvalue == 16 || indexvalue == 18 || indexvalue == 20 || indexvalue == 21 ||
                indexvalue == 22 || indexvalue == 23 || indexvalue == 24)
            {
                SelectedGunIndex = indexvalue;
            }
            else
                if (indexvalue == 1 ||
                indexvalue == 3 || indexvalue == 5 || indexvalue == 7 || indexvalue == 9 ||
                indexvalue == 11 || indexvalue == 13 || indexvalue == 15 || indexvalue == 17 ||
                indexvalue == 19)
            {
                SelectedGunIndex2 = indexvalue;
            }


            buybutonimage.enabled = false;
            GunsPriceText.text = string.Empty;
            GunsPriceText.gameObject.SetActive(false);
            BuyText.text = string.Empty;
			CheckAndShowCOins();
		}
		else
		if(indexvalue == 3)
        {
            AdManager.instance.fbShare();
            // The unlock runs on a 2 s timer after fbShare is called and does not depend on any
            // result from the share.
            Invoke("UnlockShareGun", 2.0f);
        }
        else
        {
            AdManager.instance.BuyItem(1, true);
        }
        // On the share path this runs before the delayed unlock, so UnlockShareGun calls it again
        // afterwards.
        CheckGunUnlockStatus();

    }
    /// <summary>
    /// Stores gun 3 as unlocked and clears its price label. weaponlock is synced on the next
    /// CheckGunLocks call.
    /// </summary>
    void UnlockShareGun()
    {
        PlayerPrefs.SetString(StoreManager.WEAPON_UNLOCK[3], "UNLOCK");
        buybutonimage.enabled = false;
        GunsPriceText.text = string.Empty;
        GunsPriceText.gameObject.SetActive(false);
        BuyText.text = string.Empty;
        CheckGunUnlockStatus();
    }

	/// <summary>
	/// The argument goes straight to SetActive, so true activates GunCam and false deactivates it.
	/// </summary>
	public void HideAndEnableGunCam(bool isHide=true)
	{
		GunCam.SetActive (isHide);
	}
    public GameObject GunCam;

}
