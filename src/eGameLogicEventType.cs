/// <summary>
/// MessageCenter event keys. The ad names are also PlayerPrefs keys, so they must not be renamed.
/// </summary>
public enum eGameLogicEventType
{
    LoadingClose,
    ClickButtonEvent,
    PlayGameAd,
    PlayGrilCostumeAd,
    PlayBoyCostumeAd,
    PlayMakeupAd,
    PlayWeddingAd,
    DrawCardPlayAd
}
