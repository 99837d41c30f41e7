/*
 * A requested scheme: a name plus a difficulty, matched against a BlockScheme either on both or on
 * difficulty alone.
 */
using UnityEngine;

[System.Serializable]
public class SchemeInfo 
{
    public string name;
    public SchemeDifficulty difficulty;

    public bool TotalMatch(BlockScheme scheme)
    {
        return scheme.name == name && scheme.difficulty == difficulty;
    }

    public bool DifficultyMatch(BlockScheme scheme)
    {
        return difficulty == scheme.difficulty;
    }
}
