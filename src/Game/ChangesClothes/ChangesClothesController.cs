/*
 * Opens the clothes-changing screen. It records the girl or boy panel type on the game controller,
 * and builds the panel from a resource prefab under "UI Root" when no panel is cached, reusing the
 * cached one otherwise. It then activates the panel, shows it for the chosen side and optionally
 * hands it a character object.
 */
using UnityEngine;
using Game.Common;

namespace Game.ChangesClothes
{
    public class ChangesClothesController : Singleton<ChangesClothesController>
    {
        public ChangesClothesPanel mChangesClothesPanel;

        public void ShowPanel(bool isGirl, GameObject girl = null)
        {
            GameController.Instance.mCurrentPanelType = isGirl ? PanelType.ChangesClothes_Gril : PanelType.ChangesClothes_Boy;
            if (mChangesClothesPanel == null)
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(Resources.Load<GameObject>("ChangesClothes/ChangesClothesPanel"));
                // After parenting, the local position, rotation and scale are reset so the prefab
                // sits at the root's origin, unrotated and at unit scale.
                go.transform.SetParent(GameObject.Find("UI Root").transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                mChangesClothesPanel = go.GetComponent<ChangesClothesPanel>();
            }
            mChangesClothesPanel.gameObject.SetActive(true);

            mChangesClothesPanel.Show(isGirl);
            ADManager.Instance.IsAdReady("dj_mfzs");
            // girl is optional, and Unity's bool conversion skips this call when it is null.
            if (girl)
            {
                mChangesClothesPanel.SetGirlCharacter(girl);
            }
        }
    }
}
