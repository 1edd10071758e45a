/*
 * Drag prop whose CloseEyes saves the controller's current mask type, sets that type's pixel
 * target to opaque white with IsOperation(true) and hides YanYingKuang. OpenEyes sets the same
 * saved target back to transparent black with IsOperation(false). Nothing happens when the current
 * type is None.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class EyeShadow : GamePropsDrag
{
	private MaskTextureType Type;

	protected override void CloseEyes()
	{
		Type = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.CurrentType;
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(1f, 1f, 1f, 1f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(true);
			HairdressingController.Instance.mHairdressingPanel.YanYingKuang.SetActive(false);
		}
	}

	protected override void OpenEyes()
	{
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(0f, 0f, 0f, 0f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(false);
		}
	}
}
