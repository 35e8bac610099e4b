/*
 * Lets a number button place its value, IsNumber, into the grid by tap or by drag. A tap fills the
 * page node's CurrentItem and clears the selection. A drag moves a clone of the button across the
 * canvas and highlights the cell under the pointer; on release it fills that cell if it is not
 * innate. Both paths first update RightCount on a correct value, then fill through
 * InputNumWithRefresh and rerun CheckClash. The clone is created on the first drag and reused on
 * later ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

    public class ItemNode : MonoBehaviour
    {
        /// <summary>
        /// When false, drag start, drag and drag end all do nothing; taps still work.
        /// </summary>
        [HideInInspector]
        public bool IsCanMove=true;
        public Game7GamePnl page;
        public Transform Parent;
        /// <summary>
        /// The one floating copy used for drags, created once and reactivated afterwards.
        /// </summary>
        [HideInInspector]
        public ItemNode CloneObj;
        /// <summary>
        /// True only on the copy made by CreateCloneObj.
        /// </summary>
        public bool IsClone;
        /// <summary>
        /// The value this button places into a cell, used both for the fill and for the comparison
        /// with answerNum.
        /// </summary>
        public int IsNumber;
        private Vector3 m_offset;
        private RectTransform m_rt;
        /// <summary>
        /// The last grid cell found under the pointer during a drag.
        /// </summary>
        private Game7Item DownItem;
        private RectTransform CanvasRect;
        /// <summary>
        /// Cells highlighted during drags; OnDrag uses it to turn off every highlight except
        /// DownItem's.
        /// </summary>
        private List<Game7Item> DragItems;
        #region 数字的拖拽方法

        // Start is called before the first frame update
        void Start()
        {
            UGUIEventListenerContainDrag.Get(gameObject).onDragStart = OnDragStart;
            UGUIEventListenerContainDrag.Get(gameObject).onDrag = OnDrag;
            UGUIEventListenerContainDrag.Get(gameObject).onDragEnd = OnEndDrag;
            UGUIEventListenerContainDrag.Get(gameObject).onClick = ItemNumClick;
            CanvasRect = page.canvas.GetComponent<RectTransform>();
            DragItems = new List<Game7Item>();
        }

        private void ItemNumClick(GameObject go)
        {
            // Nothing happens unless a cell is selected.
            if (page.node.CurrentItem != null)
            {
                AudioManager.Instance.PlayTempSound("GameAddGrid");
                if (page.node.CurrentItem.answerNum == IsNumber)
                    page.node.CurrentItem.ChangeRightCount();
                page.node.CurrentItem.InputNumWithRefresh(IsNumber);
                page.node.CheckClash();
                page.node.CurrentItem.SetFixImg(false);
                // Both selection fields are cleared, so the next cell tap takes the
                // first-selection branch in Game7Item.
                page.node.CurrentItem = null;
                page.node.LastItem = null;
            }
        }
        private void OnDragStart(GameObject go, PointerEventData eventData)
        {
        if (!IsCanMove)
            return;
			AudioManager.Instance.PlayTempSound("GameClick");
			if (CloneObj != null)
            {
                ReuseCloneObj(eventData);
            }
            else
            {
                CreateCloneObj();
            }
        }
        /// <summary>
        /// 创建被拖动出来的克隆体
        /// </summary>
        private void CreateCloneObj()
        {
            // Instantiated under this button, then moved to Parent so that it can float over the
            // grid.
            CloneObj = Instantiate(this, transform);
            CloneObj.transform.SetParent(Parent);
            CloneObj.transform.position = Vector3.zero;
            CloneObj.transform.localScale = Vector3.one;
            // The clone's first child image stops receiving raycasts, so the pointer reaches the
            // cell's FixedImg beneath it and OnDrag can detect the hovered cell.
            CloneObj.transform.GetChild(0).GetComponent<Image>().raycastTarget = false;
            CloneObj.GetComponent<RectTransform>().sizeDelta = transform.GetComponent<RectTransform>().sizeDelta;
            m_rt = CloneObj.GetComponent<RectTransform>();
            CloneObj.IsClone = true;
        }
        /// <summary>
        /// 继续拖动克隆体
        /// </summary>
        /// <param name="eventData"></param>
        private void ReuseCloneObj(PointerEventData eventData)
        {
            CloneObj.transform.SetParent(Parent);
            CloneObj.gameObject.SetActive(true);
            m_rt = CloneObj.GetComponent<RectTransform>();
        }
        private Vector2 pos;
        private void OnDrag(GameObject go, PointerEventData eventData)
        {
        if (eventData.pointerDrag && IsCanMove)
        {
            if (IsClone)
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRect, Input.mousePosition,
                    page.canvas.worldCamera, out pos);
                CloneObj.transform.localPosition = pos;
            }
            else
            {
                RectTransformUtility.ScreenPointToLocalPointInRectangle(CanvasRect, Input.mousePosition,
                    page.canvas.worldCamera, out pos);
                CloneObj.transform.localPosition = pos;
            }
            // Cells are recognised by the hovered object's name, FixedImg, and its parent must
            // carry the Game7Item.
            if (eventData.pointerEnter != null && eventData.pointerEnter.name.Equals("FixedImg"))
            {
                DownItem = eventData.pointerEnter.transform.parent.GetComponent<Game7Item>();
                DownItem.SetFixImg();
                DragItems.Add(DownItem);
            }
            // Un-highlights every earlier hovered cell other than DownItem, so only the cell under
            // the pointer, or the one last under it, stays highlighted.
            for (int i = 0; i < DragItems.Count; i++)
            {
                if (!DragItems[i].Equals(DownItem))
                {
                    DragItems[i].SetFixImg(false);
                }
            }
        }
    }

        private void OnEndDrag(GameObject go, PointerEventData eventData)
        {
            // A drag that OnDragStart refused has no clone to hide and no cell to fill.
            if (!IsCanMove)
                return;
            ItemNode currentItem;
            if (IsClone)
            {
                currentItem = this;
            }
            else
            {
                currentItem = CloneObj;
            }
            // The drop fills only when the pointer is still over a FixedImg and the cell is not
            // innate; otherwise the value is discarded.
            if (eventData.pointerEnter != null && DownItem != null && !DownItem.isInnate && eventData.pointerEnter.name.Equals("FixedImg"))
            {
                AudioManager.Instance.PlayTempSound("GameAddGrid");
                if (DownItem.answerNum == IsNumber)
                    DownItem.ChangeRightCount();
                DownItem.InputNumWithRefresh(IsNumber);
                page.node.CheckClash();
                DownItem.SetFixImg(false);
            }
            // The clone is hidden for reuse; when this is the original button, currentItem is the
            // clone too, so the button itself stays visible.
            CloneObj.gameObject.SetActive(false);
            currentItem.gameObject.SetActive(false);
        }
        #endregion
    }
