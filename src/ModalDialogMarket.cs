/*
 * A dialog button holding a yes flag and a confirm reference; OnClick changes nothing.
 */
using UnityEngine;

public class ModalDialogMarket : MonoBehaviour
{
    public bool yes;
    public ConfirmDialogMarket confirm;
    public void OnClick()
    {
        if (yes)
        {
        }
    }
}
