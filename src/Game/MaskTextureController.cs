/*
 * Manages the makeup mask textures that are this object's children, each driven by a
 * ChangeTexturePixel component. Awake gathers them, and a coroutine initializes one per frame and
 * then hides them all. Turning a mask on by type activates it, gives it a draw depth inside the
 * band for its kind of makeup, and records the type in TypeList until HideAll clears it. Each
 * band's depth counter rises by one per activation. Once a band passes its limit, every mask of
 * that kind is renumbered from the band start in its current depth order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    public class MaskTextureController:MonoBehaviour
    {
        /// <summary>
        /// 遮罩列表
        /// </summary>
        public List<ChangeTexturePixel> maskTextrueList = new List<ChangeTexturePixel>();
        /// <summary>
        /// 运行过的遮罩类型 用于重置清空
        /// </summary>
        public List<MaskTextureType> TypeList = new List<MaskTextureType>();

        /// <summary>
        /// Counters for the draw-depth bands. SetDepthOrResetDepth raises a counter before
        /// assigning it, so the first mask shown in a band gets the band start plus 1.
        /// </summary>
        private int depth_1 = 3;
        private int depth_2 = 101;
        private int depth_3 = 201;
        private int depth_4 = 301;
       
        /// <summary>
        /// 当前遮罩类型
        /// </summary>
        public MaskTextureType CurrentType;

        
        void Awake()
        {
            for (int iCounter = 0; iCounter < transform.childCount; iCounter++)
            {
                maskTextrueList.Add(transform.GetChild(iCounter).GetComponent<ChangeTexturePixel>());
            }

            // Init runs for one mask per frame. The masks keep their scene state until the last
            // Init has finished and HideAll runs.
            StartCoroutine(InitTextureData());
        }

        IEnumerator InitTextureData()
        {
            for (int i = 0; i < maskTextrueList.Count; i++)
            {
                maskTextrueList[i].Init();
                yield return null;
            }
            HideAll();
        }


        /// <summary>
        /// 根据类型 显示遮罩图片 并返回这个遮罩脚本
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public ChangeTexturePixel GetChangeTexturePixel(MaskTextureType type)
        {
            // Only the first mask whose Type matches is activated and returned. When none matches,
            // the method returns null and records nothing.
            for (int iCounter = 0; iCounter < maskTextrueList.Count; iCounter++)
			{
				if (maskTextrueList[iCounter].Type == type)
                {
                    maskTextrueList[iCounter].gameObject.SetActive(true);
                    SetDepth(maskTextrueList[iCounter].gameObject);

                    //记录重置所需数据
                    CurrentType = type;
                    if (TypeList.IndexOf(CurrentType) == -1)
                    {
                        TypeList.Add(CurrentType);
                    }

                    maskTextrueList[iCounter].enabled = true;
                    return maskTextrueList[iCounter];
                }
            }
            return null;
        }

        public void SetMaskTextrueSturt(MaskTextureType type)
        {
            for (int iCounter = 0; iCounter < maskTextrueList.Count; iCounter++)
            {
                // Every mask's component is disabled first, so afterwards only masks of the given
                // type are enabled. Unlike GetChangeTexturePixel, this activates all matching
                // masks, not just the first.
                maskTextrueList[iCounter].enabled = false;
                if (maskTextrueList[iCounter].Type == type)
                {
                    maskTextrueList[iCounter].gameObject.SetActive(true);
                    SetDepth(maskTextrueList[iCounter].gameObject);
                    ///记录重置所需数据
                    CurrentType = type;
                    if (TypeList.IndexOf(CurrentType) == -1)
                    {
                        TypeList.Add(CurrentType);
                    }
                    maskTextrueList[iCounter].enabled = true;
                }
            }
        }

        public void SetMaskTextrueHide(MaskTextureType type, bool isTrue = false)
        {
            for (int iCounter = 0; iCounter < maskTextrueList.Count; iCounter++)
            {
                if (maskTextrueList[iCounter].Type == type)
                {
                    // Only the component is toggled; the mask object stays active, and the default
                    // of false disables the component.
                    maskTextrueList[iCounter].enabled = isTrue;
                }
            }
        }

        
        public void HideAll()
        {
            for (int iCounter = 0; iCounter < maskTextrueList.Count; iCounter++)
            {
                if (maskTextrueList[iCounter].gameObject.activeSelf)
                {
                    // RecoverColor runs before deactivation and only on masks that were active.
                    // CurrentType is left unchanged.
                    maskTextrueList[iCounter].RecoverColor();
                    maskTextrueList[iCounter].gameObject.SetActive(false);
                }
            }
            TypeList.Clear();
        }

        /// <summary>
        /// 判断是否画有眼线
        /// </summary>
        /// <returns></returns>
        public bool GetYanXianDraw()
        {
            // Checks only the masks at indices 1 through 5, so the list needs at least six
            // children. It returns true as soon as one of them is active and reports
            // IsTextureInvalid.
            for (int iCounter = 1; iCounter < 6; iCounter++)
            {
                if (maskTextrueList[iCounter].gameObject.activeSelf && maskTextrueList[iCounter].IsTextureInvalid())
                {
                    return true;
                }
            }
            return false;
        }

        IEnumerator HideInvalidTextrue()
        {
            for (int iCounter = 0; iCounter < maskTextrueList.Count; iCounter++)
            {
                if (maskTextrueList[iCounter].gameObject.activeSelf)
                {
                    // An active mask stays active only if IsTextureInvalid returns true, and one
                    // mask is checked per frame.
                    maskTextrueList[iCounter].gameObject.SetActive(maskTextrueList[iCounter].IsTextureInvalid());
                }
                 yield return null ;
            }

        }


        //动态的设置遮罩的深度
        private void SetDepth(GameObject go)
        {
            string[] nameParts = go.name.Split('_');
            // The part of the name before the first underscore picks the band. Facial masks keep a
            // fixed depth of 3, and names that match no case keep their depth.
            switch (nameParts[0])
            {
                case "FacialMaskTexture"://脸颊 3
                    go.GetComponent<UITexture>().depth = 3;
                    break;
                case "EyeShadowhMaskTexture"://眼影
                    // isOverflow is computed from the counter before the call raises it. With
                    // depth_2 at 200, the mask first gets 201, then all eye-shadow masks are
                    // renumbered 102, 103 and so on, and depth_2 ends at 101 plus their count.
                    SetDepthOrResetDepth(ref this.depth_2, (this.depth_2 >= 200), "EyeShadowhMaskTexture", go, 101);
                    break;
                case "BrowMaskTexture"://眉毛 3
                    // Brow, lipstick and blusher masks share depth_1, so their activations
                    // interleave within one band. The prefix filter means a renumber from 3 only
                    // touches the kind being shown.
                    SetDepthOrResetDepth(ref this.depth_1, (this.depth_1 >= 100), "BrowMaskTexture", go, 3);
                    break;
                case "LipstickMaskTexture"://口红 3
                    SetDepthOrResetDepth(ref this.depth_1, (this.depth_1 >= 100), "LipstickMaskTexture", go, 3);
                    break;
                case "BlusherMaskTexture"://腮红 3
                    SetDepthOrResetDepth(ref this.depth_1, (this.depth_1 >= 100), "BlusherMaskTexture", go, 3);
                    break;
                case "YanYingMaskTexture":
                    SetDepthOrResetDepth(ref this.depth_4, (this.depth_4 >= 400), "YanYingMaskTexture", go, 301);
                    break;
                default:
                    break;
            }
        }

        private void SetDepthOrResetDepth(ref int depth, bool isOverflow, string prefix, GameObject go, int startDepth)
        {
            depth++;
            go.GetComponent<UITexture>().depth = depth;
            if (isOverflow)
            {
                // Sorting a copy by current depth keeps the relative order when the band is
                // renumbered from startDepth plus 1, and the shared list keeps its child order.
                List<ChangeTexturePixel> byDepth = new List<ChangeTexturePixel>(maskTextrueList);
                ArrayHelperUtil.OrderBy5<ChangeTexturePixel, int>(byDepth, c => c.gameObject.GetComponent<UITexture>().depth);
                depth = startDepth;
                for (int i = 0; i < byDepth.Count; i++)
                {
                    if (byDepth[i].name.Split('_')[0] == prefix)
                    {
                        depth++;
                        byDepth[i].gameObject.GetComponent<UITexture>().depth = depth;
                    }
                }
            }
        }
    }
}
