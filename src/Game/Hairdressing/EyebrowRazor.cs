/*
 * Eyebrow razor prop: on drag start it sends enter_meir_5 if the panel's isOnece flag is still
 * set, and it advances novice guide step 28 when that step is active. Each drag move passes the
 * world position of its first child to the character's BrowController.
 */
namespace Game.Hairdressing
{
	using UnityEngine;

	public class EyebrowRazor : GamePropsDrag
	{

		protected override void OnDragStart()
		{
			base.OnDragStart();
			if (Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece)
			{
				Singleton<HairdressingController>.Instance.mHairdressingPanel.isOnece = false;
				ADManager.Instance.TJCustomEvent("enter_meir_5");
			}
			if (SingletonMonoBehaviour<NoviceGuidePanel>.Instance.GetLevelSturt(28))
			{
				SingletonMonoBehaviour<NoviceGuidePanel>.Instance.OnClickGoToNextButton(null);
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


		}

		void Drag()
		{
			Singleton<HairdressingController>.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<BrowController>().SetRedundantBrowStatus(transform.GetChild(0).position);
		}
	}

}
