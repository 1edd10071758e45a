/*
 * Holds the player's gold in memory, plus fixed position and scale values for the character in the
 * dress-up view.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class GameMainModel : Singleton<GameMainModel>
{
    private long _PlayerGoldNum = 0;
    public long PlayerGold
    {
        get
        {
            return _PlayerGoldNum;
        }
        set
        {
            _PlayerGoldNum = value;
        }
    }

    public Vector3 CharacterInChangesClothesPos = new Vector3(17f, 227f);
    public Vector3 CharacterInChangesClothesSiz = new Vector3(0.23f, 0.23f, 1);
}
