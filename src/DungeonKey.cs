/*
 * Serializable pairing of an integer key identifier with a message, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class DungeonKey {
    public int keyID;
    public string message = string.Empty;

    public DungeonKey(int keyID, string message) {
        this.keyID = keyID;
        this.message = message;
    }
}
