using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

[System.Serializable]
public class ObjectsToActivate
{
    public GameObject gameObject;
    public bool activateAfterTime = false;
    public bool enableObject = false;
    public bool enableTrigger = false;
    public bool disableTrigger = false;
    public bool disableObject = false;
    public bool destroyObject = false;
    public float timeToWaitBeforeActivating = 1f;
    public bool disableTriggerAfterUse = true;
}

[AddComponentMenu("Lurk/Enable or Disable an Object")]
public class EnableDisableObject : MonoBehaviour
{

    // variables
    public ObjectsToActivate[] objectsToMod;
    bool isTriggered = false;


    void OnTriggerEnter(Collider other)
    {
        if (!isTriggered)
        {
            isTriggered = true;
            if (other.gameObject.tag == "Player")
            {
                for (int a = 0; a < objectsToMod.Length; a++)
                {
                    if (objectsToMod[a].activateAfterTime)
                    {
                        StartCoroutine(WaitForTimeBeforeActivating(a));
                    }
                    else // no need to wait, just do it
                    {
                        try
                        {
                            // enable / disable objects
                            if (objectsToMod[a].enableObject)
                            {
                                objectsToMod[a].gameObject.SetActive(true);
                            }
                            else if (objectsToMod[a].disableObject)
                            {
                                objectsToMod[a].gameObject.SetActive(false);
                            }

                            // handle disable triggers
                            if (objectsToMod[a].disableTriggerAfterUse)
                            {
                                collider.enabled = false; // simply disable this trigger
                            }
                            if (objectsToMod[a].destroyObject)
                            {
                                Destroy(objectsToMod[a].gameObject);
                            }
                        }
                        catch
                        {
                            Debug.Log("Possibly Destroyed, nothing much to worry about");
                        }
                    }
                }

            }
            isTriggered = false;
        }
    }

    IEnumerator WaitForTimeBeforeActivating(int i)
    {
        yield return new WaitForSeconds(objectsToMod[i].timeToWaitBeforeActivating);

        // enable / disable objects
        if (objectsToMod[i].enableObject)
        {
            objectsToMod[i].gameObject.SetActive(true);
        }
        else if (objectsToMod[i].disableObject)
        {
            objectsToMod[i].gameObject.SetActive(false);
        }
        // handle disable triggers
        if (objectsToMod[i].disableTriggerAfterUse)
        {
            collider.enabled = false; // simply disable this trigger
        }
        if (objectsToMod[i].destroyObject)
        {
            Destroy(objectsToMod[i].gameObject);
        }
    }
}
