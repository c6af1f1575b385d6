/*
 * Hooks every GoldBase buy button to one click handler. The handler finds the clicked entry and
 * uses the button's object name to ask GUNStoreController, via SendMessage, for 10000, 100000 or
 * 1000000 currency.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoldStore : MonoBehaviour {
	
	public List<GoldBase> GoldGet = new List<GoldBase>();
	

	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Start () {
		for(int i = 0; i < GoldGet.Count; i++){
			dfButton buyBtn = GoldGet[i].BuyBtn;
			buyBtn.Click += HandleClick;
			
			}
	
		}
	
	
	void HandleClick( dfControl control, dfMouseEventArgs mouseEvent ) 
		{
		Debug.Log( ((dfButton)control).Text + " clicked" );
		for(int i = 0; i < GoldGet.Count; i++){
			
			if(GoldGet[i].BuyBtn == control ){
				
				// A matching button with any other name sends nothing.
				if(GoldGet[i].BuyBtn.name == "Get 10000 Gold"){
					GameObject.Find("GUNStoreController").SendMessage("GetCurrencies","10000");
				}
				else if(GoldGet[i].BuyBtn.name == "Get 100000 Gold"){
					GameObject.Find("GUNStoreController").SendMessage("GetCurrencies","100000");
				}
				else if(GoldGet[i].BuyBtn.name == "Get 1000000 Gold"){
					GameObject.Find("GUNStoreController").SendMessage("GetCurrencies","1000000");
				}
			
			}// end if GoldBase
				
		}//end for
		
	}//handle
	
	public void SoomlaItemCallback(bool sucess){
		if(!sucess){
			return;
		}
		// On success, Get1KGold is called once for each GoldGet entry, with that entry's Name.
		for(int i = 0; i < GoldGet.Count; i++){
			MainController.Instance.Get1KGold(GoldGet[i].Name);
		}
	}
	
	
	
}
