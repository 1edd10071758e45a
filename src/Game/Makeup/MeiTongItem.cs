/*
 * Handles a tap on one eye-lens item. It reads the item's id from GameObjectData, moves the
 * selected frame from the previously tapped item to this one, and passes the id to the
 * EyeController found under the hairdressing character. A static field holds the last selection
 * for every item. The tap also sends a one-time analytics event and advances step 9 of the novice
 * guide.
 */
using SOLMEREN.Lib;
using Game.Hairdressing;
using UnityEngine;

namespace Game.Makeup
{
    public class MeiTongItem : MonoBehaviour
    {
        EyeController dyr;
        int id = -1;
        public static GameObject oldGameObject;
        void Start()
        {
            dyr = Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>();
            UIEventListener.Get(gameObject).onClick = OnClickMeiTongItem;
        }
        //点击美瞳
        void OnClickMeiTongItem(GameObject btn)
        {

            // Data must hold a boxed int, otherwise the cast throws. The id is read even when no
            // EyeController was found.
            id = (int)GetComponent<GameObjectData>().Data;
            if (!dyr)
                return;

            if (oldGameObject)
            {
                oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_0";
                oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
            }
            transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_1";
            transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
            dyr.SetMeiTong(id);
            oldGameObject = gameObject;

            if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
            {
                Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
                ADManager.Instance.TJCustomEvent("enter_meiz_1");
            }

            if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(9))
            {
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
                SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
            }
        }

    }

}
