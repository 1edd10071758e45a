/*
 * Handles a click on a blusher item: its stored int picks a MaskTextureType, the previous choice
 * and highlighted button are switched off and the new ones on. Static fields make all BlusherItem
 * instances share one current choice and one highlighted button.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using UnityEngine;

public class BlusherItem : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	public int type;

	public static MaskTextureType enumOne;

	public static GameObject oldGameObject;

	private void Start()
	{
		// Added with +=, so each click runs OnClickItem and then SetFx, and SetFx runs even when
		// the click repeats the current choice.
		UIEventListener.Get(base.gameObject).onClick += OnClickItem;
		UIEventListener.Get(base.gameObject).onClick += SetFx;
	}

	public void OnClickItem(GameObject btn)
	{
		int index = (int)GameObjectData.Get(btn).Data;
		if (!mMaskTextureController)
		{
			mMaskTextureController = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController;
		}
		// Data must be a boxed int; index 3 builds BlusherMaskTexture_3, and Enum.Parse throws if
		// no member has that name.
		MaskTextureType maskTextureType = (MaskTextureType)Enum.Parse(typeof(MaskTextureType), "BlusherMaskTexture_" + index);
		if (maskTextureType != enumOne)
		{
			mMaskTextureController.SetMaskTextrueHide(enumOne);
			mMaskTextureController.SetMaskTextrueSturt(maskTextureType);
			enumOne = maskTextureType;
			if (oldGameObject)
			{
				oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_0";
				oldGameObject.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
			}
			base.transform.Find("DiKuang").GetComponent<UISprite>().spriteName = "ItemDiKuang_1";
			base.transform.Find("DiKuang").GetComponent<UISprite>().MakePixelPerfect();
			oldGameObject = base.gameObject;
			if (HairdressingController.Instance.mHairdressingPanel.isOnece)
			{
				HairdressingController.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meiz_7");
			}
		}
	}

	private void SetFx(GameObject btn)
	{
		HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowBiusherFx();
	}
}
