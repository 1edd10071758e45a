/*
 * Each click on this object deactivates the mJieMao object of the character's EyeController.
 */
using SOLMEREN.Lib;
using Game;
using Game.Hairdressing;
using UnityEngine;

public class XieZhuangShui : MonoBehaviour
{
	private void Start()
	{
		UIEventListener.Get(base.gameObject).onClick = delegate
		{
			HairdressingController.Instance.mHairdressingPanel.mCharacter.GetComponentInChildren<EyeController>().mJieMao.gameObject.SetActive(value: false);
		};
	}

	private void Update()
	{
	}
}
