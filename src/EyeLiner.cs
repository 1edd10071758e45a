/*
 * Drag prop for the liner step: CloseEyes saves the controller's current mask type, sets its pixel
 * target to opaque white with IsOperation(true), advances the novice guide when level 10 is active
 * and hides YanXianKuang. OpenEyes sets the same saved target back to transparent black.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class EyeLiner : GamePropsDrag
{
	private MaskTextureType Type;

	protected override void CloseEyes()
	{
		Type = HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.CurrentType;
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(1f, 1f, 1f, 1f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(true);
			if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(10))
			{
				// Index 2 follows the Index 1 that EyeLinerItem sets when an item is chosen;
				// OnClickGoToNextButton then moves the guide on.
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.Index = 2;
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
			}
			HairdressingController.Instance.mHairdressingPanel.YanXianKuang.SetActive(false);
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
