/// <summary>
/// State shared during a level: the player's health, the difficulty and whether it is complete.
/// </summary>
public static class Variables
{
    public static float PlayerHealth = 100;
    public static bool isLevelComplete;
    public static LevelDifficulty current_Level_Difficulty;

    public enum LevelDifficulty
    {
        Easy, Medium, Hard
    };
}
