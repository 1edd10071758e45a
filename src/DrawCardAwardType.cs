/// <summary>
/// Prize wheel awards. The value is the award's position on the wheel; the names are PlayerPrefs
/// keys.
/// </summary>
public enum DrawCardAwardType
{
    XieXieCanYu = 0,
    ChangQun_1 = 1,
    NvZhuang_0 = 2,
    DuanQun_2 = 3,
    MeiZhuang_2 = 4,
    NvZhuang_1 = 5,
    NvZhuang_2 = 6,
    NanZhuang = 7,
    MeiZhuang_1 = 8
}
