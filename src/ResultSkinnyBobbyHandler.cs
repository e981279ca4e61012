using UnityEngine;

// Created under "SystemStuff" by GameManager.GetResultSkinnyBobbyHandler.
public class ResultSkinnyBobbyHandler : MonoBehaviour {
}
