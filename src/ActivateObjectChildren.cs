/*
 * Switches a set of inspector-assigned objects on or off together. It turns them all off in Awake,
 * so they start hidden until TurnThemOn is called.
 */
using UnityEngine;

public class ActivateObjectChildren : MonoBehaviour
{

    public GameObject[] go;

    public void TurnThemOn()
    {
        for(int i = 0; i < go.Length; i++)
        {
            go[i].SetActive(true);
        }
    }

    public void TurnThemOff()
    {
        for (int i = 0; i < go.Length; i++)
        {
            go[i].SetActive(false);
        }
    }

    void Awake()
    {
        TurnThemOff();
    }
}
