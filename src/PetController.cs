/*
 * Builds the pet panel from the Pet/PetPanel resource under UI Root the first time it is needed,
 * then shows it. PetPanel sets mPetPanel back to null when it destroys itself, so the next call
 * builds a new panel.
 */
using UnityEngine;

public class PetController : Singleton<PetController>
{
    public PetPanel mPetPanel;
    public void ShowPanel()
    {
        Singleton<GameController>.Instance.mCurrentPanelType = PanelType.Pet;
        if (mPetPanel == null)
        {
            GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Pet/PetPanel"));
            go.transform.SetParent(GameObject.Find("UI Root").transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            mPetPanel = go.GetComponent<PetPanel>();
        }
        mPetPanel.Show();
    }
}
