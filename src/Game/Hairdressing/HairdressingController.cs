/*
 * Opens the shared hairdressing panel in one of two modes: ShowHairdressingPanel loads hair data
 * and ShowMakeup loads makeup data. Both first record the current panel type on GameController. On
 * first use they create the panel by instantiating the Hairdressing/HairdressingPanel prefab from
 * Resources under the UI Root object, and later calls reactivate that same instance. Both finish
 * by calling IsAdReady for dj_mfzs and discard its result.
 */
using UnityEngine;

namespace Game.Hairdressing
{
    public class HairdressingController : Singleton<HairdressingController>
    {

        public HairdressingPanel mHairdressingPanel;

        public void ShowHairdressingPanel()
        {
            Singleton<GameController>.Instance.mCurrentPanelType = PanelType.Hairdressing;


            if (mHairdressingPanel==null)
            {
                GameObject HairdressingPanel = Object.Instantiate(Resources.Load<GameObject>("Hairdressing/HairdressingPanel"));
                // Position, rotation and scale are reset after reparenting so the panel sits at
                // the UI Root origin at unit scale.
                HairdressingPanel.transform.SetParent(GameObject.Find("UI Root").transform);
                HairdressingPanel.transform.localPosition = Vector3.zero;
                HairdressingPanel.transform.localEulerAngles = Vector3.zero;
                HairdressingPanel.transform.localScale = Vector3.one;
                mHairdressingPanel = HairdressingPanel.GetComponent<HairdressingPanel>();
            }

            mHairdressingPanel.gameObject.SetActive(true);
            mHairdressingPanel.SetHairdressingData();
            ADManager.Instance.IsAdReady("dj_mfzs");
        }

        public void ShowMakeup(bool isTrue)
        {
            Singleton<GameController>.Instance.mCurrentPanelType = PanelType.BeautyMakeup;

            if (mHairdressingPanel == null)
            {
                GameObject HairdressingPanel = Object.Instantiate(Resources.Load<GameObject>("Hairdressing/HairdressingPanel"));
                HairdressingPanel.transform.SetParent(GameObject.Find("UI Root").transform);
                HairdressingPanel.transform.localPosition = Vector3.zero;
                HairdressingPanel.transform.localEulerAngles = Vector3.zero;
                HairdressingPanel.transform.localScale = Vector3.one;
                mHairdressingPanel = HairdressingPanel.GetComponent<HairdressingPanel>();
            }

            mHairdressingPanel.gameObject.SetActive(true);
            mHairdressingPanel.SetMakeupData(isTrue);
            ADManager.Instance.IsAdReady("dj_mfzs");
        }
    }

}
