/*
 * Shows the chosen clothes on two figure hierarchies, girl and body. Each figure has one child per
 * ClothesType, named by its enum name, and that child's children are named by item id; dressing
 * means activating the child whose name equals the id and hiding the rest. SetUserClothesData
 * applies one click and stores it in ChangesClothesModel. SetData, called by the panel's Show,
 * shows the right figure and rebuilds every slot and placeholder from the stored values. The
 * model's IsGirl decides which figure is searched, so it must be set before either method runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Game.Hairdressing;

namespace Game.ChangesClothes
{
    public class FigureContrller : MonoBehaviour
    {       
        public GameObject girl;
        public GameObject body;

        void Start()
        {                   
        }
        
      
        /// <summary>
        /// 换装
        /// </summary>
        public void SetUserClothesData( ClothesType type , int id )
        {
            // Looks up the slot on the active figure. When the slot is missing, the method returns
            // after the dress step below without storing anything.
            Transform tempTransform = null;
            tempTransform = Singleton<ChangesClothesModel>.Instance.IsGirl ? girl.transform.Find(Enum.GetName(typeof(ClothesType), (int)type)) : body.transform.Find(Enum.GetName(typeof(ClothesType), (int)type));

            if( type == ClothesType.ChangQun || type == ClothesType.DuanQun)
            {
                Transform clothingTransform = null;
                // The two dresses exclude each other: choosing one hides every child of the other
                // on the girl figure.
                clothingTransform = girl.transform.Find(Enum.GetName(typeof(ClothesType), (int)(type == ClothesType.ChangQun ? ClothesType.DuanQun : ClothesType.ChangQun)));

                for (int m = 0; m < clothingTransform.childCount; m++)
                {
                    Transform tranform = clothingTransform.GetChild(m);
                    tranform.gameObject.SetActive(false);
                }
            }
          
            

            if ( tempTransform == null )
            {
                return;
            }
            if (Singleton<ChangesClothesModel>.Instance.IsGirl)
            {
                // The StartClothing placeholder is hidden once a dress is chosen, and StartHair
                // once FaXingGirl is chosen.
                if (girl.transform.Find("StartClothing").gameObject.activeSelf)
                {

                    if (type == ClothesType.ChangQun || type == ClothesType.DuanQun)
                    {
                        girl.transform.Find("StartClothing").gameObject.SetActive(false);
                    }
                   
                }
                if( girl.transform.Find("StartHair").gameObject.activeSelf)
                {
                    if (  type == ClothesType.FaXingGirl)
                    {                    
                        girl.transform.Find("StartHair").gameObject.SetActive(false);
                    }
                }

              
                    // Choosing bride hair also turns off the DryController state on the
                    // "Character" placed under Panel by SetGirlCharacter, when that character is
                    // present.
                    if ( girl.transform.Find("Panel").transform.Find("Character") && type == ClothesType.FaXingGirl)
                    {
                    girl.transform.Find("Panel").transform.Find("Character").GetComponentInChildren<DryController>().SetHuanZhuanSturt(false);
                    }
            }
            else
            {
                if (body.transform.Find("StartClothing").gameObject.activeSelf)
                {

                    // On the groom, only a ChenYi choice hides StartClothing.
                    if (type == ClothesType.ChenYi )
                    {
                        body.transform.Find("StartClothing").gameObject.SetActive(false);
                    }
                   
                }
                if (body.transform.Find("StartHair") != null && body.transform.Find("StartHair").gameObject.activeSelf)
                {
                    if (type == ClothesType.FaXingBody)
                    {
                        body.transform.Find("StartHair").gameObject.SetActive(false);
                    }
                }
            }


            for (int i = 0; i < tempTransform.childCount; i++ )
            {
                Transform transform = tempTransform.GetChild(i);
                   // For example, id 2 leaves only the child named "2" active.
                   transform.gameObject.SetActive(transform.name == id.ToString() );            
            }
         

            if ( type == ClothesType.TouShi)
            {
                // TouShi ids 3, 4 and 5 draw at sorting order 10 and the others at 8;
                // SetPlayerSturt applies the same rule, so the two must match.
                tempTransform.GetComponent<UIPanel>().sortingOrder = (id == 3 || id == 4 || id == 5) ?  10 : 8;
            }
            


            // The choice is stored only after the visuals are updated.
            Singleton<ChangesClothesModel>.Instance.StoreData(type,id);
        }


        public void SetData()
        {
            // Placeholders are only ever turned off here. A placeholder that is already inactive
            // stays inactive; an active one stays shown only while the matching stored choice is
            // -1.
            girl.SetActive(Singleton<ChangesClothesModel>.Instance.IsGirl);
            body.SetActive(!Singleton<ChangesClothesModel>.Instance.IsGirl);


            if (girl.transform.Find("StartClothing").gameObject.activeSelf)
            {
                girl.transform.Find("StartClothing").gameObject.SetActive( Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.ChangQun) == -1 && Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.DuanQun) == -1);
            }
            if (girl.transform.Find("StartHair") != null &&  girl.transform.Find("StartHair").gameObject.activeSelf)
            {
                girl.transform.Find("StartHair").gameObject.SetActive( Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.FaXingGirl) == -1);
            }

            if (body.transform.Find("StartClothing").gameObject.activeSelf)
            {
                body.transform.Find("StartClothing").gameObject.SetActive(Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.ChenYi) == -1);
            }
            if (body.transform.Find("StartHair") != null && body.transform.Find("StartHair").gameObject.activeSelf)
            {
                body.transform.Find("StartHair").gameObject.SetActive(Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.FaXingBody) == -1);
            }

            if (Singleton<ChangesClothesModel>.Instance.IsGirl)
            {
                // The salon hair state is set from a coroutine, since the Character object may not
                // exist yet.
                StartCoroutine(SetSalonHairWhenReady());
            }

            // Resyncs every slot from the model. Types with no slot on the active figure are
            // skipped, because Find returns null for them.
            SetPlayerSturt(ClothesType.ChangQun);
            SetPlayerSturt(ClothesType.DuanQun);
            SetPlayerSturt(ClothesType.TouShi);
            SetPlayerSturt(ClothesType.ShouTao);
            SetPlayerSturt(ClothesType.PengHua);
            SetPlayerSturt(ClothesType.XieZiGirl);
            SetPlayerSturt(ClothesType.ErHuan);
            SetPlayerSturt(ClothesType.XiangLian);
            SetPlayerSturt(ClothesType.FaXingGirl);

            SetPlayerSturt(ClothesType.FaXingBody);
            SetPlayerSturt(ClothesType.LingDai);
            SetPlayerSturt(ClothesType.WaiYi);
            SetPlayerSturt(ClothesType.XieZiBody);
            SetPlayerSturt(ClothesType.ChenYi);
        }


        private IEnumerator SetSalonHairWhenReady()
        {
            // Waits until the girl figure has an active UIPanel among its children, and stops if
            // that panel has no "Character". The DryController state is true only while no
            // FaXingGirl choice is stored.
            yield return new WaitUntil(() => girl.GetComponentInChildren<UIPanel>() != null );

            if ( girl.GetComponentInChildren<UIPanel>().transform.Find("Character") == null )
            {
                yield break;
            }

            girl.GetComponentInChildren<UIPanel>().transform.Find("Character").GetComponentInChildren<DryController>().SetHuanZhuanSturt(Singleton<ChangesClothesModel>.Instance.GetData(ClothesType.FaXingGirl) == -1);
        }


        private void SetPlayerSturt(ClothesType type)
        {
            Transform tempTransform = null;
            tempTransform = Singleton<ChangesClothesModel>.Instance.IsGirl ? girl.transform.Find(Enum.GetName(typeof(ClothesType), (int)type)) : body.transform.Find(Enum.GetName(typeof(ClothesType), (int)type));


            if (tempTransform != null)
            {
                // When the stored value is -1, every child not named "-1" is hidden, which empties
                // the slot.
                var id = Singleton<ChangesClothesModel>.Instance.GetData(type);
                for (int i = 0; i < tempTransform.childCount; i++)
                {
                    Transform transform = tempTransform.GetChild(i);
                    transform.gameObject.SetActive(transform.name == id.ToString());              
                }

                if (type == ClothesType.TouShi)
                {
                    tempTransform.GetComponent<UIPanel>().sortingOrder = (id == 3 || id == 4 || id == 5) ? 10 : 8;
                }
            }
        }
    }
}
