using UnityEngine;

// Kongregate's statistics: a stat goes to the Kongregate API of the web page hosting the game.
public static class KongregateAPI {

	public enum STATISTICNAME { BESTHANGTIME, TOPSPEED, SKINNYBOBBY, BROKENBONES }

	public static string GetStatisticName(STATISTICNAME stat) {
		switch(stat) {
		case STATISTICNAME.BESTHANGTIME:
			return "BestHangTime";
		case STATISTICNAME.TOPSPEED:
			return "TopSpeed";
		case STATISTICNAME.SKINNYBOBBY:
			return "SkinnyBobby";
		default:
			return "BrokenBones";
		}
	}

	public static void SubmitStat(string statName, int value) {
		Application.ExternalCall("kongregate.stats.submit", statName, value);
	}
}
