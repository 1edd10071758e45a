/*
 * Drag prop that plays a timed perfume effect while dragged: FxArray[0] at once, FxArray[1] after
 * 0.2 s and FxArray[2] after 0.6 s. At 0.9 s, fx restarts and a further 1 s task calls
 * GotoMaskup(8). Ending the drag hides FxArray and removes the stored tasks.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class Perfume : GamePropsDrag
{
	public GameObject[] FxArray;

	public GameObject fx;

	private long id_1;

	private long id_2;

	private long id_3;

	private long id_4;

	protected override void OnDragStart()
	{
		base.OnDragStart();
		PlayFx();
		if (HairdressingController.Instance.mHairdressingPanel.isOnece)
		{
			HairdressingController.Instance.mHairdressingPanel.isOnece = false;
			ADManager.Instance.TJCustomEvent("enter_meir_7");
		}
	}

	protected override void OnDragEnd()
	{
		base.OnDragEnd();
		BackOff();
	}

	private void PlayFx()
	{
		// FxArray needs at least three elements.
		FxArray[0].SetActive(value: true);
		id_1 = GlobalTaskQueue.AddTask(delegate
		{
			FxArray[1].SetActive(value: true);
		}, 0.2f, "");
		id_2 = GlobalTaskQueue.AddTask(delegate
		{
			FxArray[2].SetActive(value: true);
		}, 0.6f, "");
		id_3 = GlobalTaskQueue.AddTask(delegate
		{
			fx.SetActive(value: false);
			// Turned off first, so that activating it again re-enables it even if it was still
			// active.
			fx.SetActive(value: true);
			id_4 = GlobalTaskQueue.AddTask(delegate
			{
				HairdressingController.Instance.mHairdressingPanel.GotoMaskup(8);
			}, 1f, "");
		}, 0.9f, "");
	}

	private void BackOff()
	{
		for (int i = 0; i < FxArray.Length; i++)
		{
			FxArray[i].SetActive(value: false);
		}
		GlobalTaskQueue.RemoveTask(id_1);
		GlobalTaskQueue.RemoveTask(id_2);
		GlobalTaskQueue.RemoveTask(id_3);
		GlobalTaskQueue.RemoveTask(id_4);
	}
}
