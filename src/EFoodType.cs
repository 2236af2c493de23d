/// <summary>
/// Kinds of food; Normal is 0, so it is the default value.
/// </summary>
public enum EFoodType
{
    Normal = 0,
    GoldenDumpling,
    RedPacket,
    AddLifeFood,
}
