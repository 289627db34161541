/*
 * Host stand-in for what a playing clip does with its animation events: Clips ties each event to
 * OnClipEvent("parameter|method|argument"), which passes it on only while the parameter that
 * started the clip is still on (a clip cut short sends nothing more). OnEnable sets the "enable"
 * trigger, which stands for a clip that plays when its object is shown.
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
        Animator animator = GetComponent<Animator>();
        if (!animator.GetBool(part[0]) && animator.GetInteger(part[0]) == 0)
            return;
        if (part.Length > 2)
            gameObject.SendMessage(part[1], part[2], SendMessageOptions.DontRequireReceiver);
        else
            gameObject.SendMessage(part[1], SendMessageOptions.DontRequireReceiver);
    }
}
