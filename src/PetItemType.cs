/// <summary>
/// Pet room tabs. The value is the tab's child index and the name is its item grid's name.
/// </summary>
public enum PetItemType
{
    Feed = 0,
    Clean = 1,
    DressUp = 2,
    Play = 3
}
