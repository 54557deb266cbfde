/*
 * Drives the in-game store screen: category buttons slide the coin or cash offer panel in, a back
 * action steps out one level at a time, and each offer handler starts the matching purchase
 * through InAppHandler, then appends a tag to the shared analytics flow string and reports it.
 */
using UnityEngine;

public class IAPScreenManager : MonoBehaviour {

	public AnimateTweenUsingPositionArray CoinsPanel;
	public AnimateTweenUsingPositionArray CashPanel;

	public AnimateTweenUsingPositionArray CoinsButton;
	public AnimateTweenUsingPositionArray CashButton;
	public AnimateTweenUsingPositionArray IAPScreen;
	/// <summary>
	/// 0 while the two category buttons are shown and 1 once a coin or cash panel is open; onBACK
	/// reads it to decide how far to go back.
	/// </summary>
	private int Scene;

	public MainMenu MenuScript;
	
	// Use this for initialization
	void Start () {


				
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void onGetCoins()
	{
		Scene = 1;
		// Index 0 is used to bring an element on screen and 1 to move it off, as the reverse calls
		// in onBACK show.
		CoinsPanel.MoveToPostion (0, false, 0.3f);
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0.0f);
		// Each step appends to Constants.EventFlowString, so the string grows over the visit and
		// is reported after every append.
		Constants.EventFlowString += ":AddGold";
		Constants.ReportEventFlowString (); 
	}

	void onGetCash()
	{
		Scene = 1;
		CashPanel.MoveToPostion (0, false, 0.3f);
		CoinsButton.MoveToPostion (1, false, 0.2f);
		CashButton.MoveToPostion (1, false, 0.0f);
		Constants.EventFlowString += ":AddCash";
		Constants.ReportEventFlowString (); 
	}
	
	void onBACK()
	{
		// From the top level, back closes the whole store and clears MenuScript.isIAPView when a
		// menu is linked; from an open panel it only returns to the category buttons.
		if(Scene == 0)
		{
			if(MenuScript!=null)
			{
				MenuScript.isIAPView=false;
			}
			IAPScreen.MoveToPostion(1,false,0.0f);
			CoinsButton.MoveToPostion (0, false, 2.0f);
			CashButton.MoveToPostion (0, false, 2.0f);
		}
		else
		{
			Scene = 0;
			CoinsButton.MoveToPostion (0, false, 0.5f);
			CashButton.MoveToPostion (0, false, 0.5f);
			// Both panels are moved off because Scene does not record which of them was opened.
			CoinsPanel.MoveToPostion (1, false, 0.0f);
			CashPanel.MoveToPostion (1, false, 0.0f);
		}
	}

	void Offer1Selected()
	{
		InAppHandler.Purchase_Coins1 ();
		Constants.EventFlowString += ":Gold150"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer2Selected()
	{
		InAppHandler.Purchase_Coins2 ();
		Constants.EventFlowString += ":Gold400"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer3Selected()
	{
		InAppHandler.Purchase_Coins3 ();
		Constants.EventFlowString += ":Gold800"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer4Selected()
	{
		InAppHandler.Purchase_Coins4 ();
		Constants.EventFlowString += ":Gold1600"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer5Selected()
	{
		InAppHandler.Purchase_Coins5 ();
		Constants.EventFlowString += ":Gold2500"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer6Selected()
	{
		InAppHandler.Purchase_Coins6 ();
		Constants.EventFlowString += ":Gold4500"; 
		Constants.ReportEventFlowString (); 
	}
	void Offer6aSelected()
	{
		// Offer6a and Offer6b buy Coins7 and Coins8, and Offer7 to Offer12b buy Cash1 to Cash8, so
		// offer numbers and product numbers do not line up.
		InAppHandler.Purchase_Coins7 ();
		Constants.EventFlowString += ":Gold7000"; 
		Constants.ReportEventFlowString (); 
	}
	void Offer6bSelected()
	{
		InAppHandler.Purchase_Coins8 ();
		Constants.EventFlowString += ":Gold10000"; 
		Constants.ReportEventFlowString (); 
	}
	void Offer7Selected()
	{
		InAppHandler.Purchase_Cash1 ();
		Constants.EventFlowString += ":Cash20700"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer8Selected()
	{
		InAppHandler.Purchase_Cash2 ();
		Constants.EventFlowString += ":Cash55200"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer9Selected()
	{
		InAppHandler.Purchase_Cash3 ();
		Constants.EventFlowString += ":Cash110400"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer10Selected()
	{
		InAppHandler.Purchase_Cash4 ();
		Constants.EventFlowString += ":Cash220800"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer11Selected()
	{
		InAppHandler.Purchase_Cash5 ();
		Constants.EventFlowString += ":Cash345000"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer12Selected()
	{
		InAppHandler.Purchase_Cash6 ();
		Constants.EventFlowString += ":Cash621000"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer12aSelected()
	{
		InAppHandler.Purchase_Cash7 ();
		Constants.EventFlowString += ":Cash966000"; 
		Constants.ReportEventFlowString (); 
	}

	void Offer12bSelected()
	{
		InAppHandler.Purchase_Cash8 ();
		Constants.EventFlowString += ":Cash1380000"; 
		Constants.ReportEventFlowString (); 
	}

	void removeAdsSelected()
	{
		// Ad removal reports through its own GA event with the current level number, not through
		// the flow string.
		InAppHandler.Purchase_AdRemoval ();
		GA.API.Design.NewEvent("Level" + PreferenceManager.getLevelNumber() + ":Store:RemoveAds");
	}
}
