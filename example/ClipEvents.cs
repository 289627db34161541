/*
 * Host stand-in for what a playing clip does with its animation events: Clips ties each event to
 * OnClipEvent("parameter|method|argument"), which passes it on to the object's scripts (the
 * Animator sends nothing of a clip cut short). OnEnable sets the "enable" trigger, which stands for
 * a clip that plays when its object is shown.
 */
using UnityEngine;

public class ClipEvents : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<Animator>().SetTrigger(Clips.Enable);
    }

    void OnClipEvent(string kEvent)
    {
        string[] part = kEvent.Split('|');
        if (part.Length > 2)
            gameObject.SendMessage(part[1], part[2], SendMessageOptions.DontRequireReceiver);
        else
            gameObject.SendMessage(part[1], SendMessageOptions.DontRequireReceiver);
    }
}
