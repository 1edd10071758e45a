/*
 * Drag prop for lipstick: CloseEyes sets the pixel target of this component's Type to opaque white
 * with IsOperation(true), calls ShowLipstickFx and may send the enter_meiz_6 event. OpenEyes sets
 * the target back to transparent black.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class Lipstick : GamePropsDrag
{
	/// <summary>
	/// Unlike the other props, Type is public and never read from CurrentType, so it keeps whatever
	/// value is assigned on the component.
	/// </summary>
	public MaskTextureType Type;

	protected override void CloseEyes()
	{
		if (Type != MaskTextureType.None)
		{
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(1f, 1f, 1f, 1f));
			HairdressingController.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(true);
			HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().ShowLipstickFx();
			if (HairdressingController.Instance.mHairdressingPanel.isOnece)
			{
				HairdressingController.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meiz_6");
			}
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
