/*
 * Clicking this sprite dresses the pet in it: the sprite name goes to MaoController.DressUp, which
 * replays the current animation with that name as a suffix. The click then advances the novice
 * guide if guide 19 is running, and shows guide 20 when the click ad is ready.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class DressUpItem : MonoBehaviour
{
    private void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickGameObject;
    }

    private void OnClickGameObject(GameObject btn)
    {
       string _name= GetComponent<UISprite>().spriteName;

        Singleton<PetController>.Instance.mPetPanel.mMaoController.DressUp(_name);        
        
        if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(19))
        {     
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
        }
        SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 0; 
        if (ADManager.Instance.isDjAdReady)
            SingletonMonoBehaviour<NoviceGuidePanel>.Instance.ShowNoviceGuide(20);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
