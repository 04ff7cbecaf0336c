/*
 * Keeps one ad controller alive across scene loads, starts the ad plugin, and each frame shows or
 * hides the ad to match Globals.adType and the game state. Awake does the setup and schedules
 * lateADSetting five seconds later. When Update sees Globals.adType change, it hides the ad and
 * logs the new type. For type 0 it then shows the ad only in permitted game states, and for type 2
 * it shows it at all times. TapjoyCurrencyEarned parses the awarded points, reports them to the
 * myIAP_UI object and stores them.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class adBridge : MonoBehaviour {
	
	private bool showAD = false;
	private int myADType;
	private bool adTypeSet = false;
	
	/// <summary>
	/// Static, so the first instance survives scene loads and any later copy destroys itself in
	/// Awake.
	/// </summary>
	private static bool instance;
	
	private bool noAdmob = false;
	
	// Use this for initialization
	public virtual void  Awake (){
		if(instance)
			Destroy(gameObject);
		else{
			instance = true;
			DontDestroyOnLoad(gameObject);
			AdBinding.SetCallBackHandler("myAD");
			AdBinding.InitAd();
			if(Globals.isDebug)
				AdBinding.setTestingAd(true);
			else
				AdBinding.setTestingAd(false);
			
			// If Update has already handled a type change within these five seconds, adTypeSet is
			// true and the first log is skipped.
			this.Invoke("lateADSetting", 5f);
		}
	}
	
	private void  lateADSetting (){
		if(adTypeSet)
			return;
		AdBinding.ADLogSettings(myADType);
		Globals.adType = myADType;
		adTypeSet = true;
	}
	
	public virtual void Update (){
		// Once either purchase counter is positive, noAdmob stays true for this object's lifetime
		// and blocks type-0 ads.
		if(!noAdmob && (Globals.iap1 + Globals.iap2) > 0)
			noAdmob = true;
		
		if(Globals.adType != myADType){
			showAD = false;
			AdBinding.HideAd();
			AdBinding.ADLogSettings(Globals.adType);
			myADType = Globals.adType;
			adTypeSet = true;
		}
		
		if(Globals.adType == 0){
			// A type-0 ad needs an odd scene index, a negative showCut, no open dialog, buy panel
			// or menu, and saving allowed.
			if(!noAdmob && Globals.currentSceneIdx % 2 != 0 && Globals.showCut < 0
				&& !Globals.onDialog
				&& !Globals.onDialog && !Globals.onDialog && Globals.inGame && !Globals.inMainmenu && !Globals.inToolmenu && !Globals.showBuy && !Globals.noSave){
				if(!showAD){
					Globals.DBG("ShowAD");
					showAD = true;
					AdBinding.ShowAd();
				}
			}else{
				if(showAD){ 
					Globals.DBG("HideAD");
					AdBinding.HideAd();
					showAD = false;
				}
			}
		}
		if(Globals.adType == 2){ // tapjoy
			if(!showAD){
				Globals.DBG("ShowAD2");
				showAD = true;
				AdBinding.ShowAd();
			}
		}
	}
	
	public virtual void  TapjoyCurrencyEarned (string points){
		int pts = UnityBuiltins.parseInt(points);
		GameObject myIAP_UI = GameObject.Find("myIAP_UI");
		if(myIAP_UI == null)
			Globals.DBG("myIAP no found!");
		else
			Globals.DBG("myIAP ok!");
		if(myIAP_UI)
			myIAP_UI.SendMessage("showS", "恭喜獲得 " + pts + " 文錢！" );
		Debug.Log("You've got: " +  pts );
		// The stored value is replaced by this award, not added to.
		PlayerPrefs.SetInt("tapMoney",  pts);
	}
}
