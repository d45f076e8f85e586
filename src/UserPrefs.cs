/// <summary>
/// The player's settings.
/// </summary>
public static class UserPrefs
{
    public static bool isSound = true;
}
