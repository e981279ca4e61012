using UnityEngine;

// Kongregate statistics (web build with the Kongregate merchant only).
public static class KongregateAPI {

	public enum STATISTICNAME { BESTHANGTIME, TOPSPEED, SKINNYBOBBY, BROKENBONES }

	public static string GetStatisticName(STATISTICNAME stat) {
		return string.Empty;
	}

	public static void SubmitStat(string name, int value) {
	}
}
