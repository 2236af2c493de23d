/// <summary>
/// The banners shown over the game: "Delicious" and the four blessings.
/// </summary>
public enum ESpecialFoodEffect
{
    Delicious = 0,
    Fu,
    Lu,
    Shou,
    Xi,
}
