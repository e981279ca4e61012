/*
 * Returns a uniformly random tip from the public array, or an empty string when it is empty.
 */
using UnityEngine;

public class GameTips : MonoBehaviour {
    public string[] tips;
    public string GetRandomGameTip() {
        if (tips.Length > 0) {
            // Integer Random.Range excludes its upper bound, so the index stays between 0 and
            // Length - 1.
            return tips[Random.Range(0, tips.Length)];
        } else {            
            return string.Empty;
        }
    }
}
