/*
 * Declares an empty singleton class for wedding data with no members of its own.
 */
using UnityEngine;

namespace Game.Wedding
{
    public class WeddingModel : Singleton<WeddingModel>
    {
    }
}
