/// <summary>
/// The screen the game is on, kept in GameController.mCurrentPanelType.
/// </summary>
public enum PanelType
{
    StartPanel,
    MainPanel,
    Hairdressing,
    BeautyMakeup,
    ChangesClothes_Gril,
    ChangesClothes_Boy,
    Wedding,
    Pet
}
