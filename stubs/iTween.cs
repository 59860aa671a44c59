// Stand-in for the tween asset (iTween): the camera fade is a renderer's overlay, so it only logs the fade.
using UnityEngine;

public static class iTween
{
    public static void CameraFadeAdd() => Debug.Log("iTween: fade overlay added");
    public static void CameraFadeTo(float amount, float time) => Debug.Log($"iTween: fade to {amount} in {time} s");
    public static void CameraFadeFrom(float amount, float time) => Debug.Log($"iTween: fade from {amount} in {time} s");
}
