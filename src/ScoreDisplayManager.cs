/*
 * Shows the single score display that matches currentMode. The displays array is indexed by the
 * enum value (highscore 0, cup 1, team 2), and none shows nothing. SetScoreDisplayMode activates
 * the chosen display with its DOTweenAnimation paused; StartGameDisplay later restarts that
 * animation. The array therefore needs at least three entries, each with a DOTweenAnimation.
 */
using UnityEngine;
using DG.Tweening;

public class ScoreDisplayManager : MonoBehaviour
{
    public enum ScoreModes {highscore, cup, team, none};
    public ScoreModes currentMode = ScoreModes.none;
    
    public GameObject[] displays;
    
    private static ScoreDisplayManager _instance;
    
    public static ScoreDisplayManager Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(ScoreDisplayManager)) as ScoreDisplayManager;
            return _instance;
        }
    }
    
    public void SetScoreDisplayMode(ScoreModes newMode)
    {
        currentMode = newMode;
        HideAll();
        SetCurrentDisplay();
    }
    
    public void HideAll()
    {
        foreach(GameObject g in displays)
        {
            g.SetActive(false);
        }
    }
    
    public void StartGameDisplay()
    {
        if(currentMode!=ScoreModes.none)
        {
            // DORestart plays the display's animation again from its beginning.
            displays[(int)currentMode].GetComponent<DOTweenAnimation>().DORestart(false);    
        }
    }
    
    void SetCurrentDisplay()
    {
        HideAll();
        if(currentMode==ScoreModes.none){
            // do nothing
        } else {
            displays[(int)currentMode].SetActive(true);
            displays[(int)currentMode].GetComponent<DOTweenAnimation>().DOPause();
        }
    }
}
