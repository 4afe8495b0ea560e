/*
 * True whenever Unity reports any reachability; that alone does not prove a working connection.
 */
using UnityEngine;

public static class Helper
{
    public static bool IsOnline()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
