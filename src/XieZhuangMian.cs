/*
 * Drag prop whose CloseEyes collects every TypeList member in the same category as the current
 * mask type, hides each one through SetMaskTextrueHide(isTrue: true) and sets IsOperation(true).
 * OpenEyes sets IsOperation(false) on the collected members and empties the list.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using System;
using System.Collections.Generic;
using UnityEngine;

public class XieZhuangMian : GamePropsDrag
{
	private MaskTextureType Type;

	private List<MaskTextureType> list = new List<MaskTextureType>();

	protected override void CloseEyes()
	{
		Type = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.CurrentType;
		// The category is the name up to the first underscore, so BrowMaskTexture_2 gives
		// BrowMaskTexture.
		string category = Enum.GetName(typeof(MaskTextureType), Type).Split('_')[0];
		List<MaskTextureType> typeList = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.TypeList;
		for (int i = 0; i < typeList.Count; i++)
		{
			if (category == Enum.GetName(typeof(MaskTextureType), typeList[i]).Split('_')[0])
			{
				list.Add(typeList[i]);
				HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.SetMaskTextrueHide(typeList[i], isTrue: true);
				HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(typeList[i]).IsOperation(true);
			}
		}
	}

	protected override void OpenEyes()
	{
		for (int i = 0; i < list.Count; i++)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(list[i]).IsOperation(false);
		}
		list.Clear();
	}
}
