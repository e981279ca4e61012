/*
 * Declares an empty component with an empty constructor.
 */
using UnityEngine;

public class DownloadObbExample : MonoBehaviour
{
    public DownloadObbExample()
    {
    }
}
