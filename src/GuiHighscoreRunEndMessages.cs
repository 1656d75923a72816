/*
 * Scene singleton for a run-end highlight panel with an optional title and description. ShowPanel
 * plays its tweens by id, the setters fill in or hide each half, and HideAfter hides the panel
 * after a number of roughly one-second steps. It is hidden whenever the object is enabled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;

public class GuiHighscoreRunEndMessages : MonoBehaviour
{
    public GameObject panel;
    public GameObject upper;
    public GameObject lower;
    public TextMeshProUGUI title;
    public TextMeshProUGUI description;

    private int counter = 0;
    private int waitTime = 4;

    private static GuiHighscoreRunEndMessages _instance;
    public static GuiHighscoreRunEndMessages Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GuiHighscoreRunEndMessages)) as GuiHighscoreRunEndMessages;
            }
            return _instance;
        }
    }

    void OnEnable()
    {
        HidePanel();
    }

    public void ShowPanel(string id)
    {
        // Both halves are re-shown here, because an empty title or description hides its half.
        lower.SetActive(true);
        upper.SetActive(true);

        // Cancels any running hide countdown, so a new panel is not closed on the old timer.
        StopCountdown();
        panel.SetActive(true);
        panel.GetComponent<DOTweenAnimation>().DORestartAllById(id);
    }

    private void StopCountdown()
    {
        StopCoroutine("CountDown");
        StopCoroutine("MyDelayMethod");
    }

    public void HidePanel()
    {
        panel.SetActive(false);
        StopCountdown();
    }

    public void SetPanelTitle(string tit, bool flicker)
    {
        if (tit == string.Empty)
        {
            upper.SetActive(false);
        }

        if (flicker)
        {
            // The flicker component is only switched on or off; a missing component would throw.
            title.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = true;
        }
        else
        {
            title.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
        }

        title.text = tit;
    }

    public void SetPanelDescription(string desc, bool flicker)
    {

        if (desc == string.Empty)
        {
            lower.SetActive(false);
        }
        if (flicker)
        {
            description.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = true;
        }
        else
        {
            description.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
        }

        description.text = desc;
    }

    /// <summary>
    /// Counting restarts from zero. For example, HideAfter(3) hides the panel after the third step,
    /// and 0 or 1 hide it after the first.
    /// </summary>
    public void HideAfter(int howLongWait)
    {
        counter = 0;
        waitTime = howLongWait;
        StartCoroutine("CountDown");
    }

    IEnumerator CountDown()
    {
        // WaitForSeconds runs on scaled time, so a wait of timeScale seconds lasts about one real
        // second whenever timeScale is above zero.
        yield return StartCoroutine("MyDelayMethod", 1f * Time.timeScale);
        counter++;
        if (counter < waitTime)
        {
            // Each step starts a new CountDown by name, so StopCountdown can cancel the chain.
            StartCoroutine("CountDown");
        }
        else
        {
            HidePanel();
        }
    }
    IEnumerator MyDelayMethod(float delay)
    {

        yield return new WaitForSeconds(delay);
    }
}
