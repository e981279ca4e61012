/*
 * Exposes a public close-button click handler whose body is empty.
 */
using UnityEngine;

public class ToolTipCustom : MonoBehaviour {
	
    public void OnClick_btnClose()
    {
    }

}
