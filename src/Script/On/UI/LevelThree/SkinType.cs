/// <summary>
/// Enum names prefix item object names, as in HeliSkin0.
/// </summary>
public enum SkinType
{
    Heli,
}
