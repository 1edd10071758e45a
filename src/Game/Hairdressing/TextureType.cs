namespace Game.Hairdressing
{
    /// <summary>
    /// Hair sprite states; the value is the number in the sprite name "Hair_" + value.
    /// </summary>
    public enum TextureType
    {
        Wet = 2
    }
}
