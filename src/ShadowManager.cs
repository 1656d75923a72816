/*
 * Switches the shadows of each light in miscLights between Hard and None, following
 * OptionsManager.shadowsEnabled. DoToggleShadows flips that option and then applies it. When
 * turning shadows on, it also sets redoTest on FirstLaunchPerformanceChecker.
 */
using UnityEngine;

public class ShadowManager : MonoBehaviour
{
    public static bool SHADOWSENABLED = false;
    
    public Light[] miscLights;

    /// <summary>
    /// Holds the last mode applied to the lights.
    /// </summary>
    public LightShadows shadowMode;
    
    private static ShadowManager _instance;
    public static ShadowManager Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(ShadowManager)) as ShadowManager;
            return _instance;
        }
    }
    
    public void SceneChangeLightCheck()
    {
    }
    
    public void SetShadowsTo(bool mode)
    {
        if(mode){
            shadowMode = LightShadows.Hard;
        } else {
            shadowMode = LightShadows.None;
        }
        
        foreach(Light l in miscLights)
        {
            l.shadows = shadowMode;
        }
    }
    
    public void SetShadows()
    {
        SetShadowsTo(OptionsManager.shadowsEnabled);
    }

    public void DoToggleShadows()
    {
        if(OptionsManager.shadowsEnabled)
        {
            OptionsManager.shadowsEnabled = false;
        } else {
            // redoTest is set only when shadows are switched on.
            FirstLaunchPerformanceChecker.Instance.redoTest = true;
            OptionsManager.shadowsEnabled = true;
        }
        SetShadows();
    }
}
