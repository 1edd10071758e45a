namespace Game.ChangesClothes
{
    /// <summary>
    /// Dress-up categories: bride tabs 0 to 8, groom tabs 9 to 13 (tab index plus 9). The names are
    /// PlayerPrefs keys and node names; Null is no category.
    /// </summary>
    public enum ClothesType
    {
        FaXingGirl = 0,
        ChangQun = 1,
        DuanQun = 2,
        TouShi = 3,
        ShouTao = 4,
        XieZiGirl = 5,
        PengHua = 6,
        ErHuan = 7,
        XiangLian = 8,
        FaXingBody = 9,
        ChenYi = 10,
        WaiYi = 11,
        LingDai = 12,
        XieZiBody = 13,
        Null
    }
}
