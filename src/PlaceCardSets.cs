/*
 * Builds the vertical card collection. Init sizes this RectTransform from fixed row heights, then
 * walks showOrder and creates one object per entry, placing each at a running Y that grows more
 * negative. An entry containing "insert_" gets a special object; any other entry gets the shared
 * card set prefab for a parsed avatar group. Each created CardSet goes, in show order, into the
 * static cardSetList, which LoadGameRefresh and RectTransScaler read. Scale comes from
 * ScreenAdjust on Init and on every screen-change event; Awake subscribes to that event and
 * OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections.Generic;
using ZooPartyPlatform;

public class PlaceCardSets : MonoBehaviour 
{
   public CardSet cardSetPrefab;
    
   /// <summary>
   /// Rebuilt by each PlaceSets call and holds only the placed objects that carry a CardSet.
   /// </summary>
   public static List<CardSet> cardSetList;
   
    
    public GameObject[] specialsObjects;
    
    private CardSet tmpSet;
    private GameObject go;
    
    /// <summary>
    /// Height of each special, indexed by the number after "insert_". Sizing counts
    /// showOrder.Length minus this array's 13 entries as ordinary rows, so the rect matches only
    /// when each special appears exactly once.
    /// </summary>
    private float[] specialsHeight = new float[] {-440, -480, -430, -230, -280, -350, -300, -2580, -300, -300, -280, -480, -480};
    
    //Use for initiation
    private CharacterClassDataSet cdSet;
    
	public MaterialProvider.AVATARGROUPS nameHelper;
	
	/// <summary>
	/// showOrder index of the special whose instance name contains "GroundFloor".
	/// </summary>
	public int groundSet;
	public bool cardsPlaced=false;
	
	/// <summary>
	/// Class ids in placement order, filled only for entries that carry a CardSet.
	/// </summary>
	public List<int> classOrder;
	public int highestClass;
	public GameObject hider;
	public GameObject inBetweenStorey;
	
	public bool doRescale = false;
	
    private static PlaceCardSets _instance;
    public static PlaceCardSets Instance
    {
        get
        {
            if(_instance == null) 
                _instance = GameObject.FindObjectOfType(typeof(PlaceCardSets)) as PlaceCardSets;
            return _instance;
        }
    }
    //Screen adjust scale
    private void ScreenAdjust()
    {
        // The checks run in order and later ones win: 0.9 by default, 0.75 when the aspect is at
        // most 0.5, and 0.65 on desktop or TV devices whatever the aspect.
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        
		//iPad
		if(ScreenOrientationManager.aspect<=0.5f)
   		{
            transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
   		}

    	if(SystemOrientation.REALDEVICE==SystemOrientation.RealDevice.desktop)
   		{
            transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
   		}

		if(SystemOrientation.REALDEVICE==SystemOrientation.RealDevice.appleTV ||
			SystemOrientation.REALDEVICE==SystemOrientation.RealDevice.fireTV ||
			SystemOrientation.REALDEVICE==SystemOrientation.RealDevice.androidTV)
 		{
			transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
 		}
    }
    
    
    
    void Awake()
    {
        ScreenOrientationManager.OnScreenChanged += ScreenAdjust;
    }

    void OnDestroy() { ScreenOrientationManager.OnScreenChanged -= ScreenAdjust; }
    

    
    public string insertName = "insert_";

    /// <summary>
    /// Each entry is either "insert_" plus a special index or the exact name of an AVATARGROUPS
    /// member; a null entry throws in PlaceSets.
    /// </summary>
    public string[] showOrder = new string[20];

    
    public void Init()
    {
        PlaceSets();
        
        cardsPlaced = true;
        // Restarts the capture scale cycle, so the next OnEnable in capture mode begins at 0.9.
        cheaterCaptureScale = 0;
        ScreenAdjust();
    }

    int cheaterCaptureScale = 0;
    void OnEnable()
	{
		// Runs only in capture mode, where each enable steps the scale through 0.9, 0.75 and 0.5,
		// then wraps back to 0.9 on the fourth enable.
		if(!CHEATER.HIDEFORCAPTURE)
		{
			return;
		}

        if(cheaterCaptureScale==0)
            transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        if(cheaterCaptureScale==1)
            transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        if(cheaterCaptureScale==2)
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        
        cheaterCaptureScale++;
        if(cheaterCaptureScale>=3){
            cheaterCaptureScale = 0;
        }
	}

	public void LoadGameRefresh()
	{
		// cardSetList is null until PlaceSets has run, so this needs Init first.
		for(int i =0; i< cardSetList.Count; i++)
		{
			cardSetList[i].RefreshAllCards();
		}
	}
    
	void PlaceSets () 
	{
        cardSetList = new List<CardSet>();
        
        classOrder = new List<int>();
        
        // With the defaults (positionY -750, 20 slots) the sum is 750, plus the specials' -6930,
        // plus -1500, plus 7 rows of -480, plus -240, which gives -11280; sizeDelta.y then becomes
        // 11280.
        rectHeight = Mathf.Abs(positionY);
        for(int i = 0; i<specialsHeight.Length; i++){
            rectHeight += specialsHeight[i];
        }
        rectHeight += positionY*2;
        for(int i = 0; i<showOrder.Length-specialsHeight.Length; i++){
            rectHeight += height;
        }
        rectHeight += height*.5f;
        RectTransform rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, -rectHeight);
		for(int i = 0; i<showOrder.Length; i++)
		{
            if(showOrder[i].Contains("insert_"))
            {
                //SpecialEvents
                //Use specialsHeight[index] instead of height
                string str = showOrder[i];
                // "insert_3" gives 3 after the 7-character prefix, and that index selects both the
                // object and its height.
                int index = int.Parse(str.Substring(7, str.Length-7));
                go = Instantiate(specialsObjects[index]);
                // Passing false keeps local values, so the localPosition set next is relative to
                // this container.
                go.transform.SetParent(transform, false);
                go.transform.localPosition = new Vector3(0, positionY, 0);
                
                CardSet specialSet = go.GetComponent<CardSet>();
                // A special without a CardSet is only placed and spaced; it joins neither
                // cardSetList nor classOrder.
                if(specialSet!=null)
                {
                    cdSet = CharacterClassData.characterClasses[specialSet.characterClass];
                    classOrder.Add(specialSet.characterClass);
                    
                    tmpSet = go.GetComponent<CardSet>();
                    tmpSet.characterClass = cdSet.classId;
                    tmpSet.MyCollectionOrder(i);
                    cardSetList.Add(tmpSet);
                }
                
                // An instantiated object's name is the prefab name plus "(Clone)", so Contains is
                // used rather than equality.
                if(go.name.Contains("GroundFloor"))
                {
                    groundSet = i;
                }          
                
                positionY +=specialsHeight[index];
            } else {
                // Enum.Parse throws if the entry is not a member name; the member's integer value
                // indexes characterClasses.
                nameHelper = (MaterialProvider.AVATARGROUPS)System.Enum.Parse(typeof(MaterialProvider.AVATARGROUPS), showOrder[i].ToString());
                cdSet = CharacterClassData.characterClasses[(int)nameHelper];
                classOrder.Add(cdSet.classId);
				
                go = Instantiate(cardSetPrefab.gameObject);
                go.transform.SetParent(transform, false);
                go.transform.localPosition = new Vector3(0, positionY, 0);

                tmpSet = go.GetComponent<CardSet>();
                tmpSet.characterClass = cdSet.classId;
                tmpSet.MyCollectionOrder(i);
                cardSetList.Add(tmpSet);
                positionY +=height;
            }

		}
	}
    public float rectHeight;

    private float height = -480;
    /// <summary>
    /// This running Y cursor is never reset, so sets start at -750 only on the first placement.
    /// </summary>
    private float positionY = -750;
}
