namespace Game.Hairdressing
{
    /// <summary>
    /// Makeup tools. The value is the tool's child index under mToolParent_M and the name is its
    /// item grid's name; lipstick and FaceMask are model keys only, and Null is no tool.
    /// </summary>
    public enum ToolType_M
    {
        MeiTong = 0,
        YanYing = 1,
        brow = 2,
        eyelash = 3,
        eye_shadow = 4,
        blusher = 5,
        lipstick_1 = 6,
        lipstick_2 = 7,
        lipstick,
        FaceMask,
        Null
    }
}
