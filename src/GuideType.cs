/// <summary>
/// Tutorial steps, kept as bits of one stored uint, so every value is a distinct bit.
/// </summary>
[System.Flags]
public enum GuideType : uint
{
    FirstPlayGame = 1,
    FirstMiss = 2,
    FirstYum = 4,
    FirstGolden = 8,
    FirstAddLife = 16,
    FirstPocket = 32,
}
