/*
 * Converts seconds since the Unix epoch (UTC) to local time; 3600 gives one hour past the epoch.
 */
using System;
using UnityEngine;

public static class SteamHelper
{
    public static DateTime ConvertDateTime(uint time)
    {
        DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (origin + TimeSpan.FromSeconds(time)).ToLocalTime();
    }
}
