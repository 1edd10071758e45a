/*
 * Facial mask prop: SetmFacialMaskTextureColor(true) runs when a drag starts and false when it
 * ends, bracketing the drag. The first drag also sends enter_meir_4 and clears the panel's shared
 * isOnece flag.
 */
namespace Game.Hairdressing
{
	using UnityEngine;

	public class FacialMask : GamePropsDrag
	{
		protected override void OnDragStart()
		{
			base.OnDragStart();
			Singleton<HairdressingController>.Instance.mHairdressingPanel.SetmFacialMaskTextureColor(true);

			if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
			{
				Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meir_4");
			}
		}

		protected override void OnDrag(Vector2 delta)
		{
			base.OnDrag(delta);

			Drag();
		}

		protected override void OnDragEnd()
		{
			base.OnDragEnd();
			Singleton<HairdressingController>.Instance.mHairdressingPanel.SetmFacialMaskTextureColor(false);
		}

		void DragStart()
		{

		}

		void Drag()
		{
		}
	}
}
