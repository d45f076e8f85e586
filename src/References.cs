using UnityEngine;

/// <summary>
/// Holds the prefabs that enemies spawn: bullets and boosters, and the Manager with its effects.
/// </summary>
public class References : SingletonForScripts<References>
{
    public BulletTypes _BulletTypes = new BulletTypes();
    public Boosters _Boosters = new Boosters();
    public Manager _manager;

    [System.Serializable]
    public class BulletTypes
    {
        public GameObject SimpleBullet;
    }

    [System.Serializable]
    public class Boosters
    {
        public GameObject HealthBooster;
        public GameObject CannonBooster;
    }
}
