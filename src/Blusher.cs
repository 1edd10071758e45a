/*
 * CloseEyes reads the hairdressing panel's current mask texture type. Unless that type is None, it
 * paints that texture opaque white, turns its operation on and hides SaiHongKuang. OpenEyes
 * reverses this with transparent black and operation off.
 */
using UnityEngine;
using Game;
using Game.Hairdressing;

public class Blusher : GamePropsDrag {
    /// <summary>
    /// Only CloseEyes sets this, so OpenEyes acts on the type captured by the most recent
    /// CloseEyes.
    /// </summary>
    MaskTextureType Type;
    protected override void CloseEyes()
    {
        Type = Singleton<HairdressingController>.Instance.mHairdressingPanel.mMaskTextureController.CurrentType;
        if (Type == MaskTextureType.None)
        {
            return;
        }
        Singleton<HairdressingController>.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(1, 1, 1, 1));
        Singleton<HairdressingController>.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(true);
        Singleton<HairdressingController>.Instance.mHairdressingPanel.SaiHongKuang.SetActive(false);
    }
    protected override void OpenEyes()
    {
        if (Type == MaskTextureType.None)
        {
            return;
        }
        Singleton<HairdressingController>.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).SetColor(new Color(0, 0, 0, 0));
        Singleton<HairdressingController>.Instance.mHairdressingPanel.mMaskTextureController.GetChangeTexturePixel(Type).IsOperation(false);
    }
}
