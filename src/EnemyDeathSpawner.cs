/*
 * Given a name, finds that GameObject, caches its ActivateObjectChildren and calls TurnThemOn.
 * SetObject must run before aoc is used.
 */
using UnityEngine;

public class EnemyDeathSpawner : MonoBehaviour
{

    public string gameObjectName;
    private GameObject go;
    private ActivateObjectChildren aoc; 

	void SpawnObject (string name)
    {
       
        gameObjectName = name;
        SetObject();
        aoc.TurnThemOn(); 
  	}
   

    void SetObject()
    {
        go = GameObject.Find(gameObjectName);
        aoc =  go.GetComponent<ActivateObjectChildren>();
    }
}
