/*
 * Handles a click on an eyeliner item: its stored int selects a YanYingMaskTexture member, which
 * replaces the previous choice in the mask controller. The DiKuang frame highlight moves to this
 * item, and the novice guide advances at level 10. Selection state is static and shared by all
 * EyeLinerItem instances.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using UnityEngine;

public class EyeLinerItem : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	public int type;

	public static GameObject oldGameObject;

	public static MaskTextureType enumOne;

	private void Start()
	{
		// OnClickItem is added before SetFx, so SetFx runs after it on every click, even one that
		// repeats the current choice.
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
		MaskTextureType maskTextureType = (MaskTextureType)Enum.Parse(typeof(MaskTextureType), "YanYingMaskTexture_" + index);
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
				ADManager.Instance.TJCustomEvent("enter_meiz_2");
			}
			// Sets guide Index 1 before moving on; EyeLiner.CloseEyes later sets Index 2.
			if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(10))
			{
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 1;
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
			}
		}
	}

	private void SetFx(GameObject btn)
	{
		HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowFx();
	}
}
