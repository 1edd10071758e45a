/*
 * Handles a click on a brow item: its stored int selects a BrowMaskTexture member, which replaces
 * the previous choice in the mask controller, and the DiKuang frame highlight moves from the last
 * clicked item to this one. enumOne and oldGameObject are static, so every BrowItem shares one
 * choice.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using UnityEngine;

public class BrowItem : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	public int type;

	public static MaskTextureType enumOne;

	public static GameObject oldGameObject;

	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick += OnClickItem;
		UIEventListener.Get(base.gameObject).onClick += SetButton;
	}

	public void OnClickItem(GameObject btn)
	{
		int index = (int)GameObjectData.Get(btn).Data;
		if (!mMaskTextureController)
		{
			mMaskTextureController = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController;
		}
		MaskTextureType maskTextureType = (MaskTextureType)Enum.Parse(typeof(MaskTextureType), "BrowMaskTexture_" + index);
		// Clicking the already chosen item skips this whole block, though SetButton still runs.
		if (maskTextureType != enumOne)
		{
			// The old member goes to SetMaskTextrueHide before the new one goes to
			// SetMaskTextrueSturt; on the first click, enumOne still holds the enum's default
			// value.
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
				ADManager.Instance.TJCustomEvent("enter_meiz_3");
			}
		}
	}

	public void SetButton(GameObject btn)
	{
		HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowMeiMaoFx();
	}
}
