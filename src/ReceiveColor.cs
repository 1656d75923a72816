/*
 * Two components take a base color and apply it to a UI Image or to UI text. Each scales red,
 * green and blue by lightness and replaces alpha with transparency. SetColor is private, so from
 * outside the class it is reachable only by name, for example through Unity's SendMessage.
 */
using UnityEngine;
using ZooPartyPlatform;

[ExecuteInEditMode]
public class ReceiveGUIImageColor : MonoBehaviour
{
    private Color myColor, classColor;
    private UnityEngine.UI.Image rend;
    
    public float transparency = 1;
    public float lightness = 1;
    
    public CollectorsCard cardRoot;
    
    void Awake()
    {
        rend = GetComponent<UnityEngine.UI.Image>();
    }
    
    /// <summary>
    /// With col (1, 0.5, 0.2, 1), lightness 0.5 and transparency 0.8, the result is (0.5, 0.25,
    /// 0.1, 0.8); a lightness above 1 can push channels past 1.
    /// </summary>
    void SetColor(Color col)
    {
        myColor = col;
        classColor = myColor;
        myColor.a = transparency;
        
        myColor.r = lightness * classColor.r;
        myColor.g = lightness * classColor.g;
        myColor.b = lightness * classColor.b;
        
        // The Image is fetched again when Awake has not yet run or found none.
        if(rend==null)
        {
            rend = GetComponent<UnityEngine.UI.Image>();
        }
        
        rend.color = myColor;
        lastColor = myColor;
    }

    Color lastColor;
  
}

[ExecuteInEditMode]
public class ReceiveGUITextColor : MonoBehaviour
{
    private Color myColor, classColor;
    private UnityEngine.UI.Text txt;
    private TMPro.TextMeshProUGUI textmeshPro;
    
    public float transparency = 1;
    public float lightness = 1;
    
    public CollectorsCard cardRoot;
    
    void Awake()
    {
        txt = GetComponent<UnityEngine.UI.Text>();
        textmeshPro = GetComponent<TMPro.TextMeshProUGUI>();
    }
    
    void SetColor(Color col)
    {
        myColor = col;
        classColor = myColor;
        myColor.a = transparency;
        
        myColor.r = lightness * classColor.r;
        myColor.g = lightness * classColor.g;
        myColor.b = lightness * classColor.b;
        
        // TextMeshPro wins when both components exist; the legacy Text is used only otherwise, and
        // it must then be present.
        if(textmeshPro!=null)
        {
            textmeshPro.color = myColor;
        }else{
            txt.color = myColor;
        }
        
    }
}
