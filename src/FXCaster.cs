using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXCaster : MonoBehaviour {
    public List<GameObject> fxObjects = new List<GameObject>();
    public bool useOnMobile = false;

    public void SpawnFX(Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, GameObject goParent = null)
    {
        DoTheSpawn(fxName, isLocalSpace, changeSpace, scale, pos, Quaternion.identity, Vector3.zero, goParent);
    }

    public void SpawnFX(Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, Quaternion rot, GameObject goParent = null)
    {
        DoTheSpawn(fxName, isLocalSpace, changeSpace, scale, pos, rot, Vector3.zero, goParent);
    }

    public void SpawnFX(Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, Quaternion rot, Vector3 velocity, GameObject goParent = null)
    {
        DoTheSpawn(fxName, isLocalSpace, changeSpace, scale, pos, rot, velocity, goParent);
    }

    public void DoTheSpawn(Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, Quaternion rot, Vector3 velocity, GameObject goParent)
    {

        // Effects are skipped on mobile unless useOnMobile is set.
        if (!useOnMobile && Utils.GetKonPlatformBasic() == Utils.KONPlatformBasic.MOBILE)
        {
            return;
        }

        
        GameObject go = null;
        // fxName is cast to an index into fxObjects, so the list order must match the FxName enum
        // and cover it.
        go = (GameObject)Instantiate(fxObjects[(int)fxName], pos, rot);

        // this parents the game object we use, or the fxCaster itself if we don't want
        // to specify a parent
        if (goParent != null)
            go.transform.parent = goParent.transform;
        else
            go.transform.parent = transform;

        // resizes fx, and changes the local/world space
        ResizeEffects(go, scale, isLocalSpace, changeSpace);

        // this us to apply a force to an fx -- like in the case of shrapnel
        if (velocity != Vector3.zero)
        {
            // A Rigidbody is added only for a non-zero velocity, so other effects stay unaffected
            // by physics.
            Rigidbody rb = go.AddComponent<Rigidbody>();
            rb.velocity = velocity;
        }

        // The main effect is spawned first; helpers, if any, follow over time.
        DoTheSpawnHelpers(fxName, isLocalSpace, changeSpace, scale, pos, rot, velocity, goParent);
    }

    public void DoTheSpawnHelpers(Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, Quaternion rot, Vector3 velocity, GameObject goParent)
    {
        int howMany = GetHelperCount(fxName);

        if (howMany > 0)
        {
            Debug.Log("Spawn Helpers");

            // Interval between helpers is the total rate divided by the count; WhirlWindBase gives
            // 0.75 / 10 = 0.075 seconds.
            float timeToSpawn = GetHelperSpawnRateOverTime(fxName) / GetHelperCount(fxName);

            StartCoroutine(SpawnOverTime(timeToSpawn, howMany, fxName, isLocalSpace, changeSpace, scale, pos, rot, velocity, goParent));
        }
    }

    // we can use this to spawn fx in succession over time - we need this for beams
    private IEnumerator SpawnOverTime(float timeToSpawn, int numberOfSpawns, Utils.FxName fxName, bool isLocalSpace, bool changeSpace, float scale, Vector3 pos, Quaternion rot, Vector3 velocity, GameObject goParent)
    {
        yield return new WaitForSeconds(timeToSpawn);

        // Counted down before the spawn, so a count of 4 yields exactly 4 helpers.
        numberOfSpawns--;

        GameObject go = null;
        // The helper prefab is also looked up by enum index in fxObjects.
        go = (GameObject)Instantiate(fxObjects[(int)GetHelperName(fxName)], pos, rot);

        // this parents the game object we use, or the fxCaster itself if we don't want
        // to specify a parent
        if (goParent != null)
            go.transform.parent = goParent.transform;
        else
            go.transform.parent = transform;

        // resizes fx, and changes the local/world space
        ResizeEffects(go, scale, isLocalSpace, changeSpace);

        // this us to apply a force to an fx -- like in the case of shrapnel
        if (velocity != Vector3.zero)
        {
            Rigidbody rb = go.AddComponent<Rigidbody>();
            rb.velocity = velocity;
        }

        if (numberOfSpawns > 0)
            StartCoroutine(SpawnOverTime(timeToSpawn, numberOfSpawns, fxName, isLocalSpace, changeSpace, scale, pos, rot, velocity, goParent));
    }


    // so far these three are all the ones that need helpers
    private float GetHelperSpawnRateOverTime(Utils.FxName fxName)
    {
        switch(fxName)
        {
            case Utils.FxName.WhirlWindBase:
                return .75f;
            case Utils.FxName.ForceFieldBase:
                return .01f;
            case Utils.FxName.SacredGround:
                return .5f;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// A count of zero means the effect has no helpers and none are spawned.
    /// </summary>
    private int GetHelperCount(Utils.FxName fxName)
    {
        switch (fxName)
        {
            case Utils.FxName.WhirlWindBase:
                return 10;
            case Utils.FxName.ForceFieldBase:
                return 5;
            case Utils.FxName.SacredGround:
                return 4;
            default:
                return 0;
        }
    }

    
    /// <summary>
    /// The default branch is never reached by DoTheSpawnHelpers because those effects have a helper
    /// count of zero.
    /// </summary>
    private Utils.FxName GetHelperName(Utils.FxName fxName)
    {
        switch(fxName)
        {
            case Utils.FxName.WhirlWindBase:
                return Utils.FxName.HelperWindHelix;
            case Utils.FxName.ForceFieldBase:
                //orbit helper
                return Utils.FxName.HelperRotatingPointMid;
            case Utils.FxName.SacredGround:
                return Utils.FxName.HelperSingleHelixBase; 
            default:
                return Utils.FxName.HelperShield;
        }
    }



    /// <summary>
    /// Scales both particle start size and transform scale by size, so a size of 2 doubles each.
    /// </summary>
    public void ResizeEffects(GameObject go, float size, bool isLocalSpace, bool changeSpace)
    {
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();

        foreach (ParticleSystem ps in pss)
        {
            ps.startSize = ps.startSize * size;
            // reverses the space -- so we can follow the player or she can follow it
            if (changeSpace)
            {
                if (isLocalSpace)
                    ps.simulationSpace = ParticleSystemSimulationSpace.Local;
                else
                    ps.simulationSpace = ParticleSystemSimulationSpace.World;
            }

            ps.gameObject.transform.localScale = ps.gameObject.transform.localScale * size;
        }
    }
}
