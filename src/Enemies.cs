using UnityEngine;

/// <summary>
/// The prefabs a spawner picks from: regular jets, bosses and mini-bosses.
/// </summary>
[System.Serializable]
public class Enemies
{
    public GameObject[] Easy_Enemies;
    public GameObject[] Boss_List;
    public GameObject[] ChotaDon;
}
