/*
 * Handles the back key and the exit actions of each screen, choosing what to do from
 * GameController's current panel type. On the start panel it uses the platform's exit dialog when
 * AndroidManager offers one; otherwise it asks for confirmation in a ToolTipBox before quitting.
 * On any game panel it shows the "game_out" ad and leaves that panel at once without asking. It
 * leaves through the panel's own Exit, or through the given callback in the overload that takes
 * one. Other panel types are ignored.
 */
using Game.Hairdressing;
using Game.ChangesClothes;
using Game.Wedding;
using UnityEngine;


public class QuitController : MonoBehaviour
{
    void Update()
    {
        // Cancel is bound to Escape in Unity's default input settings, and Escape is also what the
        // Android back key sends.
        if (Input.GetButtonDown("Cancel"))
        {
            // A call with no arguments resolves to the parameterless overload below, not to the
            // one with the optional callback.
            Eixt();
        }
    }
public static void Eixt(EventDelegate.Callback callback=null)
    {

        EventDelegate.Callback c = null;
        string title = "";
        switch (GameController.Instance.mCurrentPanelType)
        {
            case PanelType.StartPanel:
                // When the platform supplies its own exit dialog, it replaces the confirmation box
                // here.
                if (AndroidManager.IsSupportExit())
                {
                    AndroidManager.OpenExitGame();
                    return;
                }
                title = "真的要离开游戏吗？";
                c = () =>
                {
                    // Both calls run only after the player confirms in the box.
                    AndroidManager.ApplicationExit();
                    Application.Quit();
                };
                ToolTipBox.Instance.Show(title, c);
                break;
            case PanelType.MainPanel:
            case PanelType.Hairdressing:
            case PanelType.BeautyMakeup:
            case PanelType.ChangesClothes_Gril:
            case PanelType.ChangesClothes_Boy:
            case PanelType.Wedding:
            case PanelType.Pet:
                title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                 {
                     ADManager.Instance.OpenAd("game_out");
                     callback();
                 };
                // The closure is invoked straight away, so no confirmation is shown here; every
                // game panel is handed to the caller's callback.
                c();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Leaves each game panel through the Exit method of that panel's controller; Hairdressing and
    /// BeautyMakeup both close the same mHairdressingPanel.
    /// </summary>
    public static void Eixt()
    {
        EventDelegate.Callback c = null;
        string title = "";
        switch (GameController.Instance.mCurrentPanelType)
        {
            case PanelType.StartPanel:
                if (AndroidManager.IsSupportExit())
                {
                    AndroidManager.OpenExitGame();
                    return;
                }
                title = "真的要离开游戏吗？";
                c = () =>
                {
                    AndroidManager.ApplicationExit();
                    Application.Quit();
                };
                ToolTipBox.Instance.Show(title, c);
                break;
            case PanelType.MainPanel:
                 title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                {
                    ADManager.Instance.OpenAd("game_out");
                    MainPanel.Instance.Exit();
                };
                c();
                break;
            case PanelType.Hairdressing:
            case PanelType.BeautyMakeup:
                title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                {
                    ADManager.Instance.OpenAd("game_out");
                    Singleton<HairdressingController>.Instance.mHairdressingPanel.Exit();
                };
                c();
                break;
            case PanelType.ChangesClothes_Gril:
            case PanelType.ChangesClothes_Boy:
                title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                {
                    ADManager.Instance.OpenAd("game_out");
                    Singleton<ChangesClothesController>.Instance.mChangesClothesPanel.Exit();
                };
                c();
                break;
            case PanelType.Wedding:
                title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                {
                    ADManager.Instance.OpenAd("game_out");
                    Singleton<WeddingController>.Instance.mWeddingPanel.Exit();
                };
                c();
                break;
            case PanelType.Pet:
                title = "这样做的话你的游戏进程将会丢失，你确定吗？";
                c = () =>
                {
                    ADManager.Instance.OpenAd("game_out");
                    Singleton<PetController>.Instance.mPetPanel.Exit();
                };
                c();
                break;

            default:
                break;
        }
    }
}
