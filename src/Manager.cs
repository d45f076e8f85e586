using UnityEngine;

/// <summary>
/// Runs the level: holds the effect prefabs and marks the level complete.
/// </summary>
public class Manager : SingletonForScripts<Manager>
{
    public Effects _Effects = new Effects();

    public void LevelComplete()
    {
        Variables.isLevelComplete = true;
    }

    [System.Serializable]
    public class Effects
    {
        public GameObject BlueEffect;
        public GameObject RedEffect;
        public GameObject Explosion;
        public GameObject BossEffects;
        public GameObject ChotaDonEffects;
    }
}
