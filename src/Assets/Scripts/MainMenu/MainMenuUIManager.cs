/*
 * Drives the main menu, the level select screen and the remove-ads purchase. Level buttons read
 * per-level lock flags from PlayerPrefs to show lock icons and to decide whether a level can
 * start, and an unlocked choice is saved as levelSelected for the game scene. Purchases go through
 * the native billing plugin: OnEnable requests products and subscribes to its events, and the buy
 * and restore buttons start a request and raise showPurchaseMessage. The result callbacks clear
 * that flag and, on success, hide the banner and store inAppPurchased.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class MainMenuUIManager : MonoBehaviour
{
	public GameObject mainMenu;
	public GameObject selectLevel;
	public GameObject[] locks;
	private bool showPurchaseMessage;
	private GUIStyle currentStyle;
	void Start ()
	{
		mainMenu.gameObject.SetActive(true);
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showBannerAd();
		
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
	}

	void Update ()
	{
		// Escape opens the quit popup only while the main menu itself is showing, not on the level
		// select screen.
		if(Input.GetKeyDown(KeyCode.Escape) && mainMenu.activeInHierarchy)
		{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().displayApplicationQuitPopup();
		}
	}
	
	public void PlayPressed()
	{
		
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		mainMenu.gameObject.SetActive(false);
		selectLevel.gameObject.SetActive(true);
		SetUpLevels();
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().hideCPIcon();
	}

	public void MoreGamesPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showMoreApps();
	}

	public void AppOfTheDayPressed()
	{ 

	}

	public void RateUsPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showRateUs();
	}

	public void SelectLevelBackPressed()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		selectLevel.gameObject.SetActive(false);
		mainMenu.gameObject.SetActive(true);
		GameObject.Find("CrossPromotion").GetComponent<CrossPromotion>().showCPIcon();
		GameObject.Find("AdsInAppManager").GetComponent<AdsInappManager>().showInterstitialAd();
	}

	/// <summary>
	/// num is the 1-based level. A lock value of 0 saves the level and loads scene 2, a value of 1
	/// shows the locked popup, and any other value does neither. PlayerPrefs.GetInt returns 0 for a
	/// missing key, so a level with no stored flag counts as unlocked.
	/// </summary>
	public void SelectLevelNextButtonPressed(int num)
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		if(PlayerPrefs.GetInt("level"+num+"Locked")==0)
		{
			PlayerPrefs.SetInt("levelSelected",num);
			PlayerPrefs.Save ();
			Application.LoadLevel(2);
		}
		else if(PlayerPrefs.GetInt("level"+num+"Locked")==1)
		{
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Sorry";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text="Unlock this level by playing the previous levels first";
		}

		// Runs whether or not the level was started.
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().showInterstitialAd ();
	}

	/// <summary>
	/// Maps level i+1 to locks[i], so locks needs at least 15 entries. A flag that is neither 0 nor
	/// 1 leaves that icon as it was.
	/// </summary>
	public void SetUpLevels()
	{
		for(int i=0;i<15;i++)
		{
			if(PlayerPrefs.GetInt("level"+(i+1)+"Locked")==0)
			{
				locks[i].gameObject.SetActive(false);
			}
			else if(PlayerPrefs.GetInt("level"+(i+1)+"Locked")==1)
			{
				locks[i].gameObject.SetActive(true);
			}
		}
	}

	public void PrivacyClick()
	{
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		GameObject.Find ("AdsInAppManager").GetComponent<AdsInappManager> ().ShowPrivacyPolicy ();
	}

	/*
	NO AD*/

	void OnEnable ()
	{
		// Requests product details each time the object is enabled. OnDisable removes exactly the
		// three handlers added here, so the billing events keep no reference to a disabled menu.
		NPBinding.Billing.RequestForBillingProducts (NPSettings.Billing.Products);
		
		//Register for events
		Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
	}

	void OnDisable ()
	{
		Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishRequestForBillingProducts;
		Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
		Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
	}


	/// <summary>
	/// Only logs the result; when products is null, just the error is logged.
	/// </summary>
	void OnDidFinishRequestForBillingProducts (BillingProduct[] products, string error)
	{
		Debug.Log (string.Format ("Billing products request finished. Error = {0}.", error));
		
		if (products != null) {
			Debug.Log (string.Format ("Totally {0} billing products information were received.", products.Length));
			
			foreach (BillingProduct _product in products) {
				Debug.Log (_product.ToString ());
			}
		}
	}


	void OnDidFinishTransaction (BillingTransaction _transaction)
	{
		showPurchaseMessage=false;
		// Success needs both the verified state and the purchased state. Any other result only
		// removes the wait overlay, which was cleared above.
		if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED) {
			//evaluate purchased product
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Success";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text="Removed Ads Successfully!";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			FindObjectOfType<AdsInappManager> ().gameObject.GetComponent<AdsInappManager> ().hideBannerAd ();
			PlayerPrefs.SetInt("inAppPurchased",1);
			PlayerPrefs.Save();
		}
	}



	void OnDidFinishRestoringPurchases (BillingTransaction[] transactions, string error)
	{
		showPurchaseMessage=false;
		// Only the first restored transaction is checked, and a null or empty array counts as
		// nothing restored.
		if (transactions != null && transactions.Length > 0 && transactions[0].VerificationState == eBillingTransactionVerificationState.SUCCESS && transactions[0].TransactionState == eBillingTransactionState.PURCHASED) {
			//evaluate purchased product
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpHeadingText.text="Success";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().popUpMessageText.text="Removed Ads Successfully!";
			GameObject.Find("PopupManager").GetComponent<PopUpManager>().DisplayPopUp();
			FindObjectOfType<AdsInappManager> ().gameObject.GetComponent<AdsInappManager> ().hideBannerAd ();
			PlayerPrefs.SetInt("inAppPurchased",1);
			PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Buys the first configured product and shows the wait overlay until one of the callbacks
	/// above clears showPurchaseMessage.
	/// </summary>
	public void removeAdsClicked(){ 
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		//Display waiting indicator
		showPurchaseMessage=true;
		
		//Buy product
		NPBinding.Billing.BuyProduct (NPSettings.Billing.Products [0]);
		
	}
	public void restorePurchaseClicked(){
		GameObject.Find("SoundManager").GetComponent<SoundManager>().playSound();
		//Display waiting indicator
		showPurchaseMessage=true;
		
		//Restore purchases
		NPBinding.Billing.RestorePurchases ();

	}

	void OnGUI ()
	{
		if (showPurchaseMessage) {
			InitStyles ();

			//draw rect
			GUI.Box (new Rect (0f, 0f, Screen.width, Screen.height), "", currentStyle);
			
			//write content
			string _title = "Please wait while processing your purchase...";
			float _width = _title.Length * 10;
			float BASE_RESOLUTION = 768f;
			// The font size scales with screen height against a 768-pixel base, so a screen 1536
			// pixels high gives 84.
			GUI.skin.label.fontSize = Mathf.RoundToInt (Screen.height / BASE_RESOLUTION * 42);
			GUI.Label (new Rect (10, 500f, Screen.width, Screen.height), _title);
			
		}
	}

	/// <summary>
	/// Builds the overlay style once and keeps it. This happens inside OnGUI because GUI.skin can
	/// only be read there, and OnGUI can run several times per frame.
	/// </summary>
	private void InitStyles ()
	{
		if (currentStyle == null) {
			currentStyle = new GUIStyle (GUI.skin.box);
			currentStyle.normal.background = MakeTex (10, 10, (new Color (0f, 0f, 0f, 0.75f)));
		}
	}
	
	/// <summary>
	/// Fills width times height pixels with one colour, so 10 by 10 gives 100, and Apply uploads
	/// them to the texture.
	/// </summary>
	private Texture2D MakeTex (int width, int height, Color col)
	{
		Color[] pix = new Color[width * height];
		for (int i = 0; i < pix.Length; ++i) {
			pix [i] = col;
		}
		Texture2D result = new Texture2D (width, height);
		result.SetPixels (pix);
		result.Apply ();
		return result;
	}
}
