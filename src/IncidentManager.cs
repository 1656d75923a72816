/*
 * Starts and ends in-game incidents. StartIncident picks the steps for each Incident value: most
 * show a random player's speech bubble, switch the environment weather, set the environment block,
 * notify Control and show the incident panel, while some skip parts of that sequence. IncidentEnd
 * clears the block again, and HideIncidentPanel only forwards to the panel. Instance finds the
 * scene's component lazily and caches it.
 */
using UnityEngine;

public class IncidentManager : MonoBehaviour {
	public enum Incident {alien,faith,undead,glitchField,bossfight,skillTutorial,chickenSuperpower,monolith,none};
	public Incident debugIncident;
	/// <summary>
	/// Cached on the first Instance read; if no IncidentManager is in the scene, Instance returns
	/// null and the next read searches again.
	/// </summary>
	static IncidentManager _instance;
	public static IncidentManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(IncidentManager)) as IncidentManager;
			}
			return _instance;
		}
	}
	void Awake(){
	}
	/// <summary>
	/// Only releases the environment block set by StartIncident; weather and panel are not changed
	/// here.
	/// </summary>
	public void IncidentEnd(){
		//called when incident complete...
		EnvironmentManager.Instance.ChangeBlock(false);
	}


	public void HideIncidentPanel(){
		if (GUIIncidentPanel.Instance != null){
			GUIIncidentPanel.Instance.HideIncidentPanel ();
		}
	}
	public void StartIncident(Incident whichOne){
		// No incident starts once the game is over, including the panel-only ones.
		if (Control.Instance.mode == Control.State.gameover){
			return;
		}
		// Incident.none and any value without a case fall through the switch and do nothing.
		switch (whichOne){
		case Incident.alien:
			int source = Control.Instance.GetRandomActivePlayer(-1);
			// The float passed with the text differs per incident: 3.5 for alien, glitchField,
			// bossfight and monolith, 2.5 for faith and undead, 5.0 for chickenSuperpower.
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_alien_bubbleComment"),3.5f);
			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.alien,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			Control.Instance.DoIncident();
			// The panel is optional, so each case checks for it; the bubble, weather and block
			// calls run even without one.
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		case Incident.faith:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_faith_bubbleComment"),2.5f);
			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.faith,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			Control.Instance.DoIncident();
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		case Incident.undead:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_undead_bubbleComment"),2.5f);

			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.eerie,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			Control.Instance.DoIncident();
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		case Incident.glitchField:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_glitchField_bubbleComment"),3.5f);

			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.glitchField,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			Control.Instance.DoIncident();
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		// Unlike the other weather incidents, the boss fight does not call Control.DoIncident
		// here.
		case Incident.bossfight:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_bossfight_intro_bubbleComment"),3.5f);
			
			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.bossfight,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		// Only opens the panel, passing 999 as its extra argument; no bubble, weather or block
		// change.
		case Incident.skillTutorial:
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne,999f);
			}
			break;
		// Shows a bubble and the panel but leaves weather, block and Control untouched, so
		// IncidentEnd's unblock has nothing of this one to undo.
		case Incident.chickenSuperpower:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_chickenSuperpower_bubbleComment"),5.0f);	
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		case Incident.monolith:
			source = Control.Instance.GetRandomActivePlayer(-1);
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_monolith_bubbleComment"),3.5f);
			EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.moon,true);
			EnvironmentManager.Instance.ChangeBlock(true);
			Control.Instance.DoIncident();
			if (GUIIncidentPanel.Instance != null){
				GUIIncidentPanel.Instance.ShowIncidentPanel(whichOne);
			}
			break;
		}
	}



}
