/*
 * Drag prop whose CloseEyes saves the controller's current mask type and sets its pixel target to
 * opaque white with IsOperation(true); OpenEyes sets that saved target to transparent black with
 * IsOperation(false). When the current type is None, both steps do nothing.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class Eyelash : GamePropsDrag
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
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(0f, 0f, 0f, 0f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(false);
		}
	}
}
