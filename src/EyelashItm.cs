/*
 * Handles a click on an eyelash item by moving the DiKuang frame highlight to it and passing its
 * stored int to SetJieMao on the character's EyeController.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class EyelashItm : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	private EyeController dyr;

	public int type;

	public static MaskTextureType enumOne;

	public static GameObject oldGameObject;

	private void Start()
	{
		// The EyeController is looked up only once, here; if none is found, every later click
		// returns without effect.
		dyr = HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>();
		// Assigned with =, which replaces any click handler already on this listener.
		UIEventListener.Get(base.gameObject).onClick = OnClickItem;
	}

	private void OnClickItem(GameObject btn)
	{
		int index = (int)GameObjectData.Get(btn).Data;
		if (!dyr)
		{
			return;
		}
		if (oldGameObject)
		{
			oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_0";
			oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
		}
		base.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_1";
		base.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
		dyr.SetJieMao(index);
		oldGameObject = base.gameObject;
		if (HairdressingController.Instance.mHairdressingPanel.isOnece)
		{
			HairdressingController.Instance.mHairdressingPanel.isOnece = false;
			ADManager.Instance.TJCustomEvent("enter_meiz_4");
		}
	}
}
