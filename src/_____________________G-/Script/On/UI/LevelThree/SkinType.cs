public enum SkinType
{
    Heli,
}
