using UnityEngine;
using static Kit;

/// <summary>The FlappyMinigame scene.</summary>
static class FlappyScene
{
    public static void Build()
    {
    }
}
