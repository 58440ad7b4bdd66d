/*
 * The confirm button runs clickGun on the dialog's pending gun once and then clears it, so later
 * clicks do nothing.
 */
using UnityEngine;

public class ModalDialogShop : MonoBehaviour
{
    public bool yes;
    public ConfirmDialogShop confirm;
    public void OnClick()
    {
        if (yes)
        {

            if (confirm.Gun != null)
            {
                confirm.Gun.clickGun();
                confirm.Gun = null;
            }
        }
    }
}
