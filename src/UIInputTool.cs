using UnityEngine;

[AddComponentMenu("NGUI/Interaction/UIInputTool")]
public class UIInputTool : MonoBehaviour
{
    /// <summary>
    /// Object that will receive the input change message.
    /// </summary>
    public GameObject eventReceiver;
    public string exceEventReceiverFun = "inputContentChanged";

    /// <summary>
    /// Forwards the changed input to the receiver by method name. If the receiver has no such
    /// method, nothing happens because the receiver is not required.
    /// </summary>
    void OnInputChanged(UIInput inputObject)
    {
        if (inputObject != null && eventReceiver != null)

            eventReceiver.SendMessage(exceEventReceiverFun, inputObject, SendMessageOptions.DontRequireReceiver);
    }
}
