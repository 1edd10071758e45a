namespace Game.Hairdressing
{
    /// <summary>
    /// Bubble and pimple states; Null is the default, untouched state.
    /// </summary>
    public enum StatusType
    {
        Null = 0,
        Hide,
        Show,
        InWork,
        ShowerHead
    }
}
