/*
 * A list entry for a shop or wardrobe item: it holds references to its selection highlight, icon,
 * price display and item data, and switches the highlight and the cost object on request.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace UI
{
   public class ClothesItem:MonoBehaviour
    {
        public GameObject   select;
        public Image        icon;
        public Text         costLabel;
        public GameObject   cost;
        public shopBean     data;
        public GameObject   dressObj;
        public int          type;

        public void Selected(bool selected)
        {
            select.SetActive(selected);   
        }

        /// <summary>
        /// Locked entries show the cost object and unlocked entries hide it.
        /// </summary>
        public void SetLock(bool locked)
        {
            if (locked)
            {
                cost.SetActive(true);
            }
            else
            {
                cost.SetActive(false);
            }
        }
    }
}
