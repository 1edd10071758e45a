namespace Game.Hairdressing
{
    /// <summary>
    /// Hair salon tools. The value is the tool's child index under the panel's mToolParent.
    /// </summary>
    public enum ToolType
    {
        ShampooOrShowerHead = 0,
        TowelOrHairDryer = 1,
        FaceWashOrShowerHead = 2,
        PimplePinOrOintment = 3,
        FacialMaskOrShowerHead = 4,
        FruitEyePatch = 5,
        EyebrowRazor = 6,
        Perfume = 7
    }
}
