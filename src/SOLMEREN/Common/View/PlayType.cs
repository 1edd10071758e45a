namespace SOLMEREN.Common.View
{
    /// <summary>
    /// How PlaySequenceFrame plays: over and over, or once and then pause on the last frame.
    /// </summary>
    public enum PlayType
    {
        Loop,
        Once
    }
}
