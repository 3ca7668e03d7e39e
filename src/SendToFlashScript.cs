/*
 * On start, renames its GameObject to SendToFlashScript so the object can be found by that fixed
 * name.
 */
using UnityEngine;

public class SendToFlashScript : MonoBehaviour
{
    public object responder;

    private void Start()
    {
        base.gameObject.name = "SendToFlashScript";
    }

    private void SetResponder(object o)
    {
    }

    public void OpenBox10()
    {
    }
}
