/*
 * Holds text for chest and found-item messages and returns a uniformly random line from either
 * message array.
 */
using UnityEngine;

public class GameUIText : MonoBehaviour {
    public string[] emptyChestMessages;
    public string[] itemPostfixMessages;
    public string foundPrefix_Money = string.Empty;
    public string foundPostfix_Money = string.Empty;
    public string foundPrefix_Item = string.Empty;
    public string GetEmptyChestMessage() {
        // Integer Random.Range excludes its upper bound, so the index stays between 0 and Length -
        // 1.
        return emptyChestMessages[Random.Range(0, emptyChestMessages.Length)];
    }
    
    public string GetItemPostFixMessage() {
        return itemPostfixMessages[Random.Range(0, itemPostfixMessages.Length)];
    }

    
}
