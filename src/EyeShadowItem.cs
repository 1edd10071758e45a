/*
 * Handles a click on an eye shadow item: its stored int selects an EyeShadowhMaskTexture member,
 * which replaces the previous choice in the mask controller, and the DiKuang frame highlight moves
 * from the last clicked item to this one. enumOne and oldGameObject are static, so all
 * EyeShadowItem instances share one choice.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using UnityEngine;

public class EyeShadowItem : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	public int type;

	public static MaskTextureType enumOne;

	public static GameObject oldGameObject;

	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick += OnClickItem;
		UIEventListener.Get(base.gameObject).onClick += SetFx;
	}

	public void OnClickItem(GameObject btn)
	{
		int index = (int)GameObjectData.Get(btn).Data;
		// The controller is fetched on the first click, so the panel must exist by then.
		if (!mMaskTextureController)
		{
			mMaskTextureController = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController;
		}
		MaskTextureType maskTextureType = (MaskTextureType)Enum.Parse(typeof(MaskTextureType), "EyeShadowhMaskTexture_" + index);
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
			// isOnece is a shared panel flag, so only the first click that finds it set, in this
			// class or another makeup class, sends the event.
			if (HairdressingController.Instance.mHairdressingPanel.isOnece)
			{
				HairdressingController.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meiz_5");
			}
		}
	}

	private void SetFx(GameObject btn)
	{
		HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowFx();
	}
}
