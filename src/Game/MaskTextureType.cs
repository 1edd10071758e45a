namespace Game
{
    /// <summary>
    /// Paintable mask textures. Items build the names from a prefix and an index, and the part
    /// before the underscore is the mask's category; None is no mask.
    /// </summary>
    public enum MaskTextureType
    {
        None = 0,
        FacialMaskTexture,
        YanYingMaskTexture_0,
        YanYingMaskTexture_1,
        YanYingMaskTexture_2,
        YanYingMaskTexture_3,
        YanYingMaskTexture_4,
        YanYingMaskTexture_5,
        BrowMaskTexture_0,
        BrowMaskTexture_1,
        BrowMaskTexture_2,
        BrowMaskTexture_3,
        EyeShadowhMaskTexture_0,
        EyeShadowhMaskTexture_1,
        EyeShadowhMaskTexture_2,
        EyeShadowhMaskTexture_3,
        EyeShadowhMaskTexture_4,
        EyeShadowhMaskTexture_5,
        EyeShadowhMaskTexture_6,
        EyeShadowhMaskTexture_7,
        BlusherMaskTexture_0,
        BlusherMaskTexture_1,
        BlusherMaskTexture_2,
        BlusherMaskTexture_3,
        BlusherMaskTexture_4,
        BlusherMaskTexture_5,
        BlusherMaskTexture_6,
        LipstickMaskTexture_0,
        LipstickMaskTexture_1,
        LipstickMaskTexture_2,
        LipstickMaskTexture_3
    }
}
