using UnityEngine;
using static Kit;

/// <summary>The MusicMinigame scene.</summary>
static class MusicScene
{
    public static void Build()
    {
    }
}
