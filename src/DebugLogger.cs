/*
 * Wraps messages in Unity rich-text color tags so they show green, red or blue in the console.
 */
using UnityEngine;

public static class DebugLogger
{
    public static string SuccessMessage(string message)
    {
        return "<color=green>" + message + "</color>";
    }
    public static string ErrorMessage(string message)
    {
        return "<color=red>" + message + "</color>";
    }

    public static string InfoMessage(string message)
    {
        return "<color=blue>" + message + "</color>";
    }
}
