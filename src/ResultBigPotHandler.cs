using UnityEngine;

// Created under "SystemStuff" by GameManager.GetResultBigPotHandler.
public class ResultBigPotHandler : MonoBehaviour {
}
