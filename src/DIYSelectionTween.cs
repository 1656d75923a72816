/*
 * Animates a selection avatar out of view and then hands it back to the player identifier for
 * removal. Init builds a tween sequence whose final callback runs KillOldAvatar. That method stops
 * both tweens and calls RemoveTWEENFrom on this game object. KillOtherDirections triggers the same
 * removal early when its direction differs from the stored one.
 */
using UnityEngine;
using DG.Tweening;

public class DIYSelectionTween : MonoBehaviour
{

	private Tween childTween;
	private Sequence childTweenSequence;
	private GameObject oldAvatar;

	string myDir = "";
	Ease childScale = Ease.Linear;
	PlayerIdentifier myPlayerIdentifier;
	
	public void Init(string direction, PlayerIdentifier myPID){
		myDir = direction;
		myPlayerIdentifier = myPID;
		if( GetComponents<DIYSelectionTween>().Length>1)
		{
			Debug.Log("TOO MANY DIYS HERE "+GetComponents<DIYSelectionTween>().Length);
		}
		oldAvatar = gameObject;
		
		// Every tween here shares id 666, so DOTween can address them together by that id.
		childTweenSequence = DOTween.Sequence().SetId(666);
		
		if( direction == "UP"){
			childTweenSequence.Append(  gameObject.transform.DOLocalMoveY(-30f, 1.2f).SetEase(Ease.OutQuad).SetId(666) );
			childTweenSequence.AppendCallback(KillOldAvatar);
			// Only the UP case also shrinks the avatar: the scale tween starts after a 0.3 s delay
			// and runs 0.8 s, ending at 1.1 s, just before the 1.2 s move triggers removal.
			childTween = ( gameObject.transform.DOScale(new Vector3(0.01f,0.01f,0.01f), 0.8f).SetEase(childScale).SetDelay(0.3f).SetId(666) );
		}else{
			childTweenSequence.Append( gameObject.transform.DOLocalMoveY(15f, 0.6f).SetEase(Ease.Linear).SetId(666));
			childTweenSequence.AppendCallback(KillOldAvatar);
		}
	}

	public void KillOldAvatar(){
		KillTweens();
		if(this == null){
			Debug.Log("Should I be null?");
			return;
		}
		myPlayerIdentifier.RemoveTWEENFrom(gameObject, true);
		
	}
	
	// player has used joystick to pick a different character. kill this button off
	public void KillOtherDirections(string newDir){
		if(myDir != newDir){
			KillOldAvatar();
		}
	}
	
	public void KillTweens(){
		if( childTween != null && childTween.IsActive())
		{		
			childTween.Kill(false);
		}
		
		if( childTweenSequence != null && childTweenSequence.IsActive())
		{
			childTweenSequence.Kill(false);
		}
	}
	
}
