using UnityEngine;

/// <summary>
/// Holds the source that plays gameplay effects and the clips it plays.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioSource gamePlayEffectsSource;
    public SoundDatabase _soundDatabase = new SoundDatabase();

    [System.Serializable]
    public class SoundDatabase
    {
        public AudioClip SmallExplosion;
        public AudioClip Explosion;
        public AudioClip AttackSound;
    }
}
