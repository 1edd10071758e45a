/*
 * An empty singleton type for the pet, with no state or methods.
 */
using UnityEngine;

public class PetModel : Singleton<PetModel>
{
}
