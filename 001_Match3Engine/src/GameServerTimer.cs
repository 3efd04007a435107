/*
 * Estimates the current server time in seconds from the last server timestamp and how far it sat
 * from the local clock, and rates how far that estimate can be trusted.
 */
using UnityEngine;

public class GameServerTimer
{
    /// <summary>
    /// Zero means no server timestamp has been stored yet, and GetCurrentServerTS falls back to
    /// local time in that case.
    /// </summary>
    private int _serverTS;
    private int _diff;
        
    public void UpdateServerTS(long ts)
    {
        // The incoming value is divided by 1000, so it is read as milliseconds and stored in
        // seconds.
        _serverTS = (int) (ts / 1000);
        _diff = _serverTS - DateTimeUtils.GetCurrentTime();
    }

    public GameServerTimerResult GetCurrentServerTS()
    {
        GameServerTimerResult result = new GameServerTimerResult();
        if (_serverTS == 0)
        {
            result.status = GameServerTimerStatus.NotConnected;
            result.value = DateTimeUtils.GetCurrentTime();   
            return result; 
        }

        // Local time plus the stored offset equals _serverTS plus the local seconds elapsed since
        // the last update. This check therefore fails once more than 40 such seconds have passed:
        // after 50 seconds, a stored 1000000 gives 1000050, and the result is NotReliable with the
        // value clamped to 1000040.
        int serverTS = DateTimeUtils.GetCurrentTime() + _diff;
        if (Mathf.Abs(_serverTS - serverTS) > 40)
        {
            result.status = GameServerTimerStatus.NotReliable;
            result.value = Mathf.Clamp(serverTS, _serverTS - 40, _serverTS + 40);
            return result;
        }
        
        result.status = GameServerTimerStatus.Reliable;
        result.value = serverTS;
        return result;
    }
}
