/*
 * Handles a click on a lipstick item: its stored int selects a LipstickMaskTexture member. If that
 * member differs from the shared static choice, the panel's mLipstick sprite becomes lipstick_
 * plus the index, the old member is hidden, the new one is started and ShowLipstickFx runs.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using UnityEngine;

public class LipstickItem : MonoBehaviour
{
	private MaskTextureController mMaskTextureController;

	public int type;

	public static MaskTextureType enumOne;

	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick = OnClickItem;
	}

	private void OnClickItem(GameObject btn)
	{
		int index = (int)GameObjectData.Get(btn).Data;
		if (!mMaskTextureController)
		{
			mMaskTextureController = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController;
		}
		MaskTextureType maskTextureType = (MaskTextureType)Enum.Parse(typeof(MaskTextureType), "LipstickMaskTexture_" + index);
		if (maskTextureType != enumOne)
		{
			HairdressingController.Instance.mHairdressingPanel.mLipstick.spriteName = "lipstick_" + index;
			mMaskTextureController.SetMaskTextrueHide(enumOne);
			mMaskTextureController.SetMaskTextrueSturt(maskTextureType);
			enumOne = maskTextureType;
			HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowLipstickFx();
		}
	}
}
