using UnityEngine;

/// <summary>
/// Holds the item category of a pet ad button; no behaviour of its own.
/// </summary>
public class PetClickAd : MonoBehaviour
{
    public PetItemType type;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
