// The plain stand-in for the game's server: each call gives another pet to visit, made up here (no network).
using System.Collections.Generic;
using UnityEngine;

public class VisitedPet
{
    public string name;
    public int language;
    public int likes;
    public int[] roomsLevels;
}

public static class PetServer
{
    static int visits;

    /// <summary>
    /// The names in turn, so the next pet has another one; a language below languages; one level
    /// below each of levelCounts (the kitchen's, bathroom's and playroom's number of levels).
    /// </summary>
    public static VisitedPet NextPet(List<string> names, int languages, int[] levelCounts)
    {
        var pet = new VisitedPet();
        pet.name = names[visits++ % names.Count];
        pet.language = Random.Range(0, languages);
        pet.likes = Random.Range(0, 100);
        pet.roomsLevels = System.Array.ConvertAll(levelCounts, count => Random.Range(0, count));
        return pet;
    }
}
