/// <summary>
/// Shows the player's level, gold and cash from the GameSetting singleton, and dims a video-ad
/// button with a countdown while the ad cooldown runs. Navigation handlers set the bank source on
/// GameSetting, ask LevelController to load a scene and then show the loading panel. Escape calls
/// OnBack only when tutorials are over, goBack is set, and a raycast at the back button's screen
/// position reaches the button itself. Labels are refreshed on Start and after each gold or cash
/// change.
/// </summary>
public class TopBarLogic : UnityEngine.MonoBehaviour {
    public UILabel levelLabel;
    public UILabel goldLabel;
    public UILabel cashLabel;
    public TopBarExperienceBar topBarExperienceBar;
    public UnityEngine.GameObject panelLoading;
    public UnityEngine.GameObject panelSetting;
    public UnityEngine.GameObject panelHint;
    public bool isTop;

    public bool goBack = true;
    public UnityEngine.Transform backBtn;
    public UILabel videoTime;
    public UISprite videoSprite;

    /// <summary>
    /// Turns the back button's local position into a screen point, casts a ray there and checks
    /// whether the nearest visible hit is the button.
    /// </summary>
    public bool canGoBack() {
        UnityEngine.Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        // Adds the collider centre to the button position, with its y negated, so the ray aims at
        // the collider.
        UnityEngine.Vector3 backBtnPos = backBtn.localPosition + new UnityEngine.Vector3(backBtn.GetComponent<UnityEngine.BoxCollider>().center.x, -(backBtn.GetComponent<UnityEngine.BoxCollider>().center.y), 0.0F);
        // Maps a centre-origin UI x to pixels, e.g. x = -400 with a fixed width of 960 gives
        // (-0.417 + 0.5) = 0.083 of Screen.width.
        float x = (backBtnPos.x / NGUITools.GetRoot(gameObject).GetComponent<UIRoot>().GetFixedWidth() + 0.5f) * UnityEngine.Screen.width;
        // For example, y = 320 with manualHeight 640 gives (1 - 0.5) = half of Screen.height.
        float y = (1.0f - (backBtnPos.y / NGUITools.GetRoot(gameObject).GetComponent<UIRoot>().manualHeight)) * UnityEngine.Screen.height;
        UnityEngine.Ray ray = cam.ScreenPointToRay(new UnityEngine.Vector3(x, y, 0));
        UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
        // The mask also covers the NGUIPopup layer, so a popup's collider in front of the button
        // can be the hit instead of the button.
        var hits = UnityEngine.Physics.RaycastAll(ray, 5.0F, 1 << gameObject.layer | (1 << UnityEngine.LayerMask.NameToLayer("NGUIPopup")));
        if (hits.Length > 1) {
            // Sorting by distance makes the loop below pick the closest hit that UICamera reports
            // as visible.
            System.Array.Sort(hits, delegate(UnityEngine.RaycastHit r1,UnityEngine.RaycastHit r2) {
                    return r1.distance.CompareTo(r2.distance);
                });
            for (int i = 0, imax=hits.Length; i < imax; ++i) {
                if (UICamera.IsVisible(ref hits[i])) {
                    hit = hits[i];
                    break;
                }
            }
        } else if (hits.Length == 1) {
            // A single hit is taken without the visibility check.
            hit = hits[0];
        }


        // A default RaycastHit has no collider, so finding no hit returns false.
        return hit.collider != null && hit.collider.transform.gameObject == backBtn.gameObject;
    }

    public float GetExperienceRate() {
        return GameSetting.GetInstance().playerConfiguration.GetLevelRate();
    }
	
	// Update is called once per frame
	void Update () {
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape) && canGoBack() && GameSetting.GetInstance().isTutorialsOver &&goBack)
        {
            
            OnBack();
        }


        // Runs every frame, so the countdown text keeps updating until the cooldown ends.
        if (UnityAdsHelper.IsCoolingDownOver())
        {
            if (videoTime != null)
            {
                videoTime.gameObject.SetActive(false);
                videoSprite.alpha = 1f;
            }
        }
        else
        {
            if (videoSprite != null)
            {
                videoSprite.alpha = 0.3f;
                videoTime.gameObject.SetActive(true);
                videoTime.text = UnityAdsHelper.GetCoolingDownTime();
            }
        }
	}

	void Start () {
		updateUserInfo ();
	}
	
	void OnDestroy () {
	
	}

	public void updateUserInfo () {
        levelLabel.text = "Lv." + GameSetting.GetInstance().playerConfiguration.GetLevel().ToString();
        goldLabel.text = GameSetting.GetInstance().playerConfiguration.resource.gold.ToString();
        cashLabel.text = GameSetting.GetInstance().playerConfiguration.resource.cash.ToString();
		topBarExperienceBar.updateData ();
	}

    /// <summary>
    /// Adds gold, refreshes the labels, then saves the settings.
    /// </summary>
    void GetFreeCoin(int gold)
    {
        GameSetting.GetInstance().addGold(gold);
        updateUserInfo();
        GameSetting.GetInstance().save();
    }

    public void OnBack() {
        panelLoading.SetActive(true);
        LevelController.GetInstance().backLastLevel();
    }

    public void OnPushToBank()
    {
        GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.TOPBAR;
        // Marks the shop scene to be opened for the bank.
        LevelController.GetInstance().transmitObject = "bank";
        LevelController.GetInstance().loadLevelAsync("shop");
        showLoading();
    }

    public void OnPushToEquip()
    {
        GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.TOPBAR;
        LevelController.GetInstance().loadLevelAsync("Equip");
        showLoading();
    }

    public void OnPushToWeapon()
    {
        GameSetting.GetInstance().bankSource = GameSetting.BANK_SOURCE.TOPBAR;
        LevelController.GetInstance().loadLevelAsync("weapon");
        showLoading();
    }

    public void OpenGiftDialog()
    {
        UnityAdsHelper.ShowVideoAd(FreeGoldListener);
    }

    /// <summary>
    /// Video-ad completion callback. It grants 100 cash and 5 gold, refreshes the labels and
    /// records the watch time that the cooldown check reads.
    /// </summary>
    private void FreeGoldListener() {
        Resource resource = new Resource();
        resource.cash = 100;
        resource.gold = 5;
        GameSetting.GetInstance().purchaseSingleResource(resource);
        updateUserInfo();
        UnityAdsHelper.SetLastWatchTime();
    }

    public void showLoading () {
		panelLoading.SetActive (true);
	}

	public void ShowPanelSetting () {
		// Each call creates a new copy, parented under this bar.
		UnityEngine.GameObject panelSettingMask = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (panelSetting);
		// Reparenting this way keeps the world transform, so the local scale and position are
		// reset next.
		panelSettingMask.transform.parent = transform;
		panelSettingMask.transform.localScale = new UnityEngine.Vector3 (1, 1, 1);
		panelSettingMask.transform.localPosition = new UnityEngine.Vector3 (0, 0, -160f);
	}
	
	public void ShowPanelHint () {
		UnityEngine.GameObject panelHintMask = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (panelHint);
		panelHintMask.transform.parent = transform;
		panelHintMask.transform.localScale = new UnityEngine.Vector3 (1, 1, 1);
		panelHintMask.transform.localPosition = new UnityEngine.Vector3 (0, 0, -160f);
	}

    
}
