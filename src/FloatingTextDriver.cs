/*
 * Holds inspector references to a target, FloatingText, font and parent; OnClick is empty.
 */
using UnityEngine;

public class FloatingTextDriver : MonoBehaviour {
    public GameObject target = null;
    public FloatingText ft = null;
    public UIFont font;
    public GameObject parent; 
    
    public void OnClick()
    {
    }
}
