/*
 * Drag prop whose CloseEyes saves the controller's current mask type and sets that type's pixel
 * target to opaque white with IsOperation(true); OpenEyes sets the same target to transparent
 * black with IsOperation(false).
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class Brow : GamePropsDrag
{
	private MaskTextureType Type;

	protected override void CloseEyes()
	{
		Type = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.CurrentType;
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(1f, 1f, 1f, 1f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(true);
		}
	}

	protected override void OpenEyes()
	{
		// Uses the Type saved by the last CloseEyes rather than the controller's current one, so
		// the target switched off is the one switched on.
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(0f, 0f, 0f, 0f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(false);
		}
	}
}
