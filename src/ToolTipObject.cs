using System;
using UnityEngine;
using Benchy;

[Serializable]
public class ToolTipObject
{

    public ToolTipHandler.TOOLTIPNAME ttName;
    public GameObject toolTipWindow;
    public GameObject toolTipWindowMobile;

    // Array to enable while tooltip is visible...
    public GameObject[] uiObjectsToEnable;

    public bool isHidden = false;

    // if this is true then it will only show up once during a round (wave)
    public bool isCompletedThisRound = false;

    /// <summary>
    /// Hidden from the inspector; it holds an alpha value kept at runtime and starts fully opaque.
    /// </summary>
    [HideInInspector]
    public float oldAlpha = 1;
}
