// Stand-in for the SuperScrollView Unity package: a grid view without a viewport.
// It shows items 0..count-1 in order under its ScrollRect's content, asking the game for each and reusing recycled ones.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class GridViewLayoutParam
    {
        public float mPadding1, mPadding2, mItemWidthOrHeight;
        public int mColumnOrRowCount;
    }

    public class LoopStaggeredGridViewItem : MonoBehaviour
    {
        public RectTransform CachedRectTransform => (RectTransform)transform;
    }

    public class LoopStaggeredGridView : MonoBehaviour
    {
        // The item prefabs by name, as the inspector's prefab list holds them.
        public readonly Dictionary<string, Func<GameObject>> itemPrefabs = new Dictionary<string, Func<GameObject>>();
        public Action<LoopStaggeredGridViewItem> mOnItemIsBeingRecycled;
        readonly List<LoopStaggeredGridViewItem> shown = new List<LoopStaggeredGridViewItem>(), recycled = new List<LoopStaggeredGridViewItem>();
        Func<LoopStaggeredGridView, int, LoopStaggeredGridViewItem> onGetItemByIndex;
        GridViewLayoutParam layout;
        int count;

        public void InitListView(int itemTotalCount, GridViewLayoutParam layoutParam, Func<LoopStaggeredGridView, int, LoopStaggeredGridViewItem> onGetItemByItemIndex)
        {
            count = itemTotalCount;
            layout = layoutParam;
            onGetItemByIndex = onGetItemByItemIndex;
            RefreshAllShownItem();
        }

        public LoopStaggeredGridViewItem NewListViewItem(string itemPrefabName)
        {
            LoopStaggeredGridViewItem item = recycled.Find(i => i.gameObject.name == itemPrefabName);
            if (item != null) recycled.Remove(item);
            else
            {
                item = itemPrefabs[itemPrefabName]().GetComponent<LoopStaggeredGridViewItem>();
                item.transform.parent = GetComponent<ScrollRect>().content;
            }
            item.gameObject.SetActive(true);
            // Only the item's width is set from the layout. The padding and column count are
            // ignored and items are not placed in columns, whereas the package lays them out in a
            // staggered grid.
            item.CachedRectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, layout.mItemWidthOrHeight);
            return item;
        }

        public void RefreshAllShownItem()
        {
            foreach (LoopStaggeredGridViewItem item in shown)
            {
                mOnItemIsBeingRecycled?.Invoke(item);
                item.gameObject.SetActive(false);
                recycled.Add(item);
            }
            shown.Clear();
            for (int i = 0; i < count; i++)
            {
                LoopStaggeredGridViewItem item = onGetItemByIndex(this, i);
                item.transform.SetAsLastSibling();
                shown.Add(item);
            }
        }
    }
}
