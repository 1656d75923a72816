/*
 * Declares a Unity event-system handler, so ExecuteEvents can deliver TellClassColor and its Color
 * to implementing components.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface iGuiCardColorDispenser : IEventSystemHandler
{
    void TellClassColor(Color clr);
}
