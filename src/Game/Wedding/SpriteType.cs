namespace Game.Wedding
{
    /// <summary>
    /// Wedding scenery parts; the name is the prefix of the part's sprite names.
    /// </summary>
    public enum SpriteType
    {
        Arch = 0,
        Column,
        Carpet
    }
}
