/*
 * Runs a gun-selection screen that cycles through three gun slots (indexes 0 to 2), shows the
 * matching model and bar, and switches the Buy, Next, lock and price UI by the saved unlock index.
 * Cash and progress live in the PlayerPrefs keys "TotalCash" and "totalgunUnlock", and gunNo is
 * the index shared by forward, backword and buy. start() refreshes the cash text, switches
 * GuiManager to panel 12, saves gunNo and enables the first camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelectionTest : MonoBehaviour {
	public static GunSelectionTest instance;
	public int gunNo;
	public int[] gunPrice;
	public GameObject nextBtn;
	public GameObject buyBtn;
	public GameObject gunLock;
	public GameObject notenoughMoney;
	public GameObject priceBack;

	public GameObject[] guns;
	public Text gunPriceText;
	public Text totalCashGunText;
	public GameObject[] sniperBar;
	// Use this for initialization

	void Awake () {
		instance = this;
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void start(){
		totalCashGunText.text=PlayerPrefs.GetInt("TotalCash").ToString();
		Debug.Log ("2222*********");
		GuiManager.instance.SetUiPanels(12);
		PlayerPrefs.SetInt("gunNo",gunNo);
		GuiManager.instance.cameras[0].SetActive(true);
		GuiManager.instance.cameras[1].SetActive(false);
	}
	void moneyTextClose(){
		notenoughMoney.SetActive(false);
	}
	public void buy(){
		// Guns unlock strictly in order: a purchase only goes ahead when the saved unlock index is
		// exactly one below the shown gun, so with totalgunUnlock 0, gun 1 can be bought but gun 2
		// does nothing.
		if(PlayerPrefs.GetInt("totalgunUnlock")==gunNo-1){
			if(PlayerPrefs.GetInt("TotalCash") >= gunPrice[gunNo]){
				nextBtn.SetActive(true);
				buyBtn.SetActive(false);
				priceBack.SetActive(false);
				int CoinsNo = PlayerPrefs.GetInt ("TotalCash");
							CoinsNo -= gunPrice[gunNo];
							PlayerPrefs.SetInt ("TotalCash", CoinsNo);
				totalCashGunText.text=PlayerPrefs.GetInt("TotalCash").ToString();
				PlayerPrefs.SetInt("totalgunUnlock",gunNo);
				gunLock.SetActive(false);

			}else{
				notenoughMoney.SetActive(true);
				// The warning hides itself two seconds later through moneyTextClose.
				Invoke("moneyTextClose",2f);
			}
		}
	}

	public void forward(){
		gunNo++;
		// Wraps after the last slot, so 2 steps forward to 0.
		if (gunNo > 2) {
			gunNo = 0;
		}



		for(int i=0;i<guns.Length;i++){
			guns [i].SetActive (false);
		}
		guns [gunNo].SetActive (true);

		for(int j=0;j<sniperBar.Length;j++){
			sniperBar [j].SetActive (false);
		}
		sniperBar [gunNo].SetActive (true);

		// A gun at or below the saved unlock index counts as owned and offers Next; any later gun
		// shows Buy, the price and the lock instead.
		if(PlayerPrefs.GetInt("totalgunUnlock")>=gunNo){
			buyBtn.SetActive(false);
			priceBack.SetActive(false);
			nextBtn.SetActive(true);
			gunLock.SetActive(false);
		}else{
			buyBtn.SetActive(true);
			priceBack.SetActive(true);
			nextBtn.SetActive(false);
			gunLock.SetActive(true);
		}

		gunPriceText.text=gunPrice[gunNo].ToString();
	}

	public void backword(){
		gunNo--;
		if (gunNo < 0) {
			// Wraps before the first slot, so 0 steps back to 2.
			gunNo = 2;
		}



		for(int i=0;i<guns.Length;i++){
			guns [i].SetActive (false);
		}
		guns [gunNo].SetActive (true);
		for(int j=0;j<sniperBar.Length;j++){
			sniperBar [j].SetActive (false);
		}
		sniperBar [gunNo].SetActive (true);
		if(PlayerPrefs.GetInt("totalgunUnlock")>=gunNo){
			buyBtn.SetActive(false);
			priceBack.SetActive(false);
			nextBtn.SetActive(true);
			gunLock.SetActive(false);
		}else{
			buyBtn.SetActive(true);
			priceBack.SetActive(true);
			nextBtn.SetActive(false);
			gunLock.SetActive(true);
		}
		gunPriceText.text=gunPrice[gunNo].ToString();
	}

	public void mainMenuGun(){
		GuiManager.instance.SetUiPanels(0);
	}
}
