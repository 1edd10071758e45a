/*
 * Opens the wedding scene and marks it as the current panel. On first use it creates the panel
 * from the Wedding/WeddingPanel resource under UI Root. It then shows the panel and hands over the
 * two characters.
 */
using UnityEngine;

namespace Game.Wedding
{
    public class WeddingController : Singleton<WeddingController>
    {
        public WeddingPanel mWeddingPanel;

        public void ShowPanel(GameObject girl, GameObject boy)
        {
            Singleton<GameController>.Instance.mCurrentPanelType = PanelType.Wedding;
            // The cached panel is reused until WeddingPanel clears this field during its teardown;
            // the next call then builds a fresh one.
            if (mWeddingPanel == null)
            {
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Wedding/WeddingPanel"));
                go.transform.parent = GameObject.Find("UI Root").transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                mWeddingPanel = go.GetComponent<WeddingPanel>();
            }
            mWeddingPanel.Show();
            // A null character shows the panel's "Start" placeholder.
            mWeddingPanel.Transformers_Girl(girl);
            mWeddingPanel.Transformers_Boy(boy);
        }
    }
}
