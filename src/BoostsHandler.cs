/*
 * Holds two label references for boost and coin counts, with an empty Update.
 */
using UnityEngine;

public class BoostsHandler : MonoBehaviour
{
    public UILabel lblBoostCount;
    public UILabel lblTotalCoinCount;

    private void Update()
    {

    }
}
