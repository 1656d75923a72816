/*
 * Makes a pair of eyelid sprites blink by enabling their renderers, which stay hidden while the
 * eyes are open. No Update is defined here, so a caller must drive BlinkUpdate each frame. Before
 * the first NextBlink, blinkWait is zero and the counter starts at -1, so the first blink comes
 * after about one second.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EyeColor : MonoBehaviour {

	public Color eyeColor;
	public SpriteRenderer leftEyeLid,rightEyeLid;
	
	// blink time range
	Color grey = new Color(0.25f,0.25f,0.25f,1.0f);
	private float minWait = 0.1f;
	private float maxWait = 0.5f;
	private float blinkLength = 0.2f;
	private float longwaitMin = 1.0f;
	private float longwaitMax = 8.0f;
	
	float blinkWait;
	float blinkCounter = -1.0f;
	
	
	// Use this for initialization
	void Start () {
		if(leftEyeLid != null){
			leftEyeLid.gameObject.GetComponent<Renderer>().receiveShadows = true;
		}
		if(rightEyeLid != null){
			rightEyeLid.gameObject.GetComponent<Renderer>().receiveShadows = true;
		}
		StopBlink();
	}
	
	public void RequestUpdate(CardAvatar card){
		card.RegisterEyes(this);
	}
	
	public void RequestUpdate(RandomPlayerAvatar card){
		card.RegisterEyes(this);
	}
	
	public void StopBlink(){
		blinkCounter = -1;
		SetEyes(false);
	}
	
	public void BlinkUpdate(){
		blinkCounter += Time.deltaTime;
		
		// The lids show once the counter passes blinkWait and stay shown for blinkLength (0.2 s).
		// NextBlink then hides them and resets the counter to zero.
		if(blinkCounter > blinkWait){
			SetEyes(true);
		}
		if(blinkCounter > (blinkWait+blinkLength)){
			NextBlink();
		}
		
	}
	
	void SetEyes(bool mode){
		if(leftEyeLid != null) leftEyeLid.enabled = mode;
		if(rightEyeLid != null) rightEyeLid.enabled = mode;
	}
	
	public void NextBlink(){
		blinkCounter = 0;
		SetEyes(false);
		
		// The short wait is drawn between 0.1 and 0.5 s. When GRND.Range(0,8) is above zero, a
		// long wait drawn between 1 and 8 s is added on top.
		blinkWait = GRND.Range(minWait,maxWait);
		if(GRND.Range(0,8) > 0 ){
			blinkWait += GRND.Range(longwaitMin,longwaitMax);
		}
	}
	
}
