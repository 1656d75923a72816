/*
 * Scene singleton that shows a timed banner for an incident, with a translated title and subline.
 * A coroutine chain waits out the duration, hides the panel and then tells Control the incident
 * has ended. Showing a new incident restarts the timer.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;

public class GUIIncidentPanel : MonoBehaviour
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI subline;
    public GameObject incidentPanel;

    private static GUIIncidentPanel _instance;

    public static GUIIncidentPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                // Found in the scene on first access and cached; stays null if no such component
                // exists.
                _instance = FindObjectOfType(typeof(GUIIncidentPanel)) as GUIIncidentPanel;
            }
            return _instance;
        }
    }

    private float showDuration = 0f;

    public void ShowIncidentPanel(IncidentManager.Incident incident)
    {
        // Uses a default display time of 3.5 seconds.
        ShowIncidentPanel(incident, 3.5f);
    }

    public void ShowIncidentPanel(IncidentManager.Incident incident, float duration)
    {
        // Read later by WaitToHide, so the value set by the latest call is the one used.
        showDuration = duration;

        incidentPanel.SetActive(true);

        incidentPanel.GetComponent<DOTweenAnimation>().DOPlay();

        // The generic subline is the default, and the checks below overwrite it for bossfight,
        // skillTutorial and chickenSuperpower.
        subline.text = TranslationManager.GetRandomUITranslation("Incident_generic_subline");

        if(incident == IncidentManager.Incident.bossfight)
        {
            subline.text = TranslationManager.GetRandomUITranslation("Incident_bossfight_subline");
        }

        if(incident == IncidentManager.Incident.skillTutorial)
        {
            // Fills the "amount" placeholder with the number of actions the skill onboarding
            // needs.
            subline.text = TranslationManager.GetRandomUITranslation("Incident_skillTutorial_subline", new System.Collections.Generic.Dictionary<string, string>() { { "amount", OnBoarding_Skill.actionsNeeded.ToString() } });
        }

        if (incident == IncidentManager.Incident.chickenSuperpower)
        {
            subline.text = TranslationManager.GetRandomUITranslation("Incident_chickenSuperpower_subline");
        }


        // The title key comes from the enum name: bossfight gives "Incident_bossfight_title".
        title.text = TranslationManager.GetRandomUITranslation("Incident_" + incident.ToString() + "_title");
        // Both coroutines were started by name, so stopping them by name cancels an earlier timer
        // that would otherwise hide the new panel early and end the incident.
        StopCoroutine("WaitToHide");
        StopCoroutine("MyDelayMethod");


        StartCoroutine("WaitToHide");
    }

    IEnumerator WaitToHide()
    {
        // Waits the full duration in scaled time, then hides the panel and ends the incident, in
        // that order.
        yield return StartCoroutine("MyDelayMethod", showDuration);

        HideIncidentPanel();

        Control.Instance.EndIncident();
    }

    public void HideIncidentPanel()
    {
        // Stopping the timers here means a manual hide does not trigger a later EndIncident call.
        if (incidentPanel.activeSelf)
        {
            StopCoroutine("WaitToHide");
            StopCoroutine("MyDelayMethod");
        }

        incidentPanel.SetActive(false);
    }

    IEnumerator MyDelayMethod(float delay)
    {

        yield return new WaitForSeconds(delay);
    }
}
