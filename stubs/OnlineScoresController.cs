// Stand-in for the online leaderboard server, which cannot be had here: it keeps and prints each
// report and sends nothing.
using System.Collections.Generic;
using UnityEngine;

public class OnlineScoresController {
	public static OnlineScoresController instance = new OnlineScoresController();
	public List<string> reports = new List<string>();
	
	public void ReportScore(int score, string mode, int level){
		string report = score + " points, mode " + mode + ", level " + level;
		reports.Add(report);
		Debug.Log("OnlineScores: reported " + report);
	}
}
