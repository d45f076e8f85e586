/// <summary>
/// The level being played and the play area's borders.
/// </summary>
public static class Constants
{
    public static int selectedLevel;
    // [0] the left border's x, [1] the play height y, [2] the right border's x.
    public static float[] BorderDim = { -100, 80, 100 };
}
