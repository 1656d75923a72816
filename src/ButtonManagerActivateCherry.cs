/*
 * Controls a power-up button on the start screen that opens the power-up selection overlay. Each
 * frame it hides the button outside the start screen, when no power-ups are banked, or once a
 * power-up is in use (unless PowerupManager debug is on); otherwise it shows the button. The first
 * time power-ups are available and no panel is open, it also tries to show a tutorial panel. The
 * static GO holds the most recently enabled instance's object.
 */
using UnityEngine;

public class ButtonManagerActivateCherry : MonoBehaviour {
	
	public GameObject myButton;
	
	public void OnClick() {

		GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.powerUpSelect);
		AnalyticsManager.Instance.PowerUpOverlayOpen();

	}
	
	public static GameObject GO;
	
	void OnEnable() {

		GO=gameObject;

		myButton.SetActive(false);

		if(CoinBank.POWERUPS>0 && !OverlayOptionsManager.powerupCherryExplain) {
			GameRoundsManager.INSTANTRESTART=false;
		}
	}
	
	void Update() {

		Control.State gameMode=Control.Instance.mode;
		if(gameMode==Control.State.startscreen) {
			if(CoinBank.POWERUPS>0) {
				
				if(myButton.activeSelf) {
					
					if(!PowerupManager.Instance.debug) {
						if(PowerupManager.CURRENTPOWERUP!=PowerupManager.PowerUpType.nopowerupInUse) {
							
							myButton.SetActive(false);
						}
					}
					
				} else {
					
					if(!OverlayOptionsManager.powerupCherryExplain
					   && !Persistence.JUMPPADS && !GuiOverlayWindowManager.Instance.panelActive) {
						
						GameRoundsManager.INSTANTRESTART=false;
						
					// The explanation flag is set only when ShowPanel reports success, so a
					// refused panel is tried again on a later frame.
					if(GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.cherryTutorial,0.7f)) 
							OverlayOptionsManager.powerupCherryExplain=true;



					}
					
					
					if(PowerupManager.CURRENTPOWERUP==PowerupManager.PowerUpType.nopowerupInUse)
					myButton.SetActive(true);
				}
			} else {
				
				if(myButton.activeSelf==true) {
					myButton.SetActive(false);
				}
			}
		} else {
			
			if(myButton.activeSelf==true) {
				myButton.SetActive(false);
			}
		}
		
	}
	
	
}
