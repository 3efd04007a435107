// Stand-in for the SimpleGC iOS plugin (Game Center): the game asks it to sign in and to mark achievements
// completed. Sign-in answers during the next frame as the GAME_SIGNIN setting says: "ok" signs in as the
// test user (Test User), anything else (or unset) is a cancelled sign-in; achievements are logged.
// Nothing reaches a network.
using System;
using UnityEngine;
using UnityEngine.Networking;

public class SimpleGC
{
    private static SimpleGC _instance;

    public static SimpleGC Instance
    {
        get { return _instance ?? (_instance = new SimpleGC()); }
    }

    public void AuthenticateUser()
    {
        MainThread.Post(() => Debug.Log(Environment.GetEnvironmentVariable("GAME_SIGNIN") == "ok"
            ? "Game Center: signed in as Test User" : "Game Center: sign-in cancelled"));
    }

    public void AchievementCompleted(string achievementId)
    {
        Debug.Log("Game Center: achievement " + achievementId + " completed");
    }
}
