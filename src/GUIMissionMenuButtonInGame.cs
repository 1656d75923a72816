/*
 * Routes pointer clicks and UI submit events to DoClick, which pauses the game through
 * GUIGamePause.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIMissionMenuButtonInGame : MonoBehaviour, IPointerClickHandler, ISubmitHandler
{
    public virtual void OnSubmit(BaseEventData eventData)
    {
        DoClick();
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        DoClick();
    }

    public virtual void DoClick()
    {
        GUIGamePause.Instance.PauseGame(true);
    }
}
