/*
 * Keeps search hits in a list ordered by descending degree with a length cap: addSearchedNode caps
 * it at maxResultsCount and addSearchedNode2 at maxResultsCount2. add and clear manage the list
 * without ordering or limits. Each SearchedItem pairs an XmlNode with its degree.
 */
using System.Collections.Generic;
using System.Xml;

namespace InterfaceClass
{
    public class SearchedItemsList
    {
        //就是用来对以搜索到的内容进行显示
        public List<SearchedItem> searchedItems;
        /// <summary>
        /// Static, so changing either cap affects every list.
        /// </summary>
        public static int maxResultsCount = 10;
        public static int maxResultsCount2 = 20;

        public SearchedItemsList()
        {
            this.searchedItems = new List<SearchedItem>();
        }
        public int count
        {
            get
            {
                return searchedItems.Count;
            }
        }
        //清除所有数据
        public void clear()
        {
            searchedItems.Clear();
        }
        //只添加数据
        public void add(SearchedItem currentItem)
        {
            searchedItems.Add(currentItem);
        }
        public void addSearchedNode(SearchedItem currentItem)
        {
            for (int i = 0; i < count; i++)
            {
                // The new item goes before the first entry with a strictly lower degree, so ties
                // keep arrival order. With degrees [5,3,3], a new 4 lands at index 1 and a new 3
                // goes after both 3s.
                if (searchedItems[i].degree < currentItem.degree)
                {
                    // After an insert the count can be one past the cap. Removing the entry at
                    // index maxResultsCount then drops the lowest-degree item.
                    searchedItems.Insert(i, currentItem);
                    //列表大小维持
                    if (count > maxResultsCount)
                        searchedItems.RemoveAt(SearchedItemsList.maxResultsCount);
                    return;
                }
            }
            // Reached only when no entry has a lower degree. The item is appended while there is
            // room and discarded once the list is full.
            if (count < maxResultsCount)
                searchedItems.Add(currentItem);

        }
        /// <summary>
        /// Same ordering, tie rule and trimming as addSearchedNode, but capped at maxResultsCount2.
        /// </summary>
        public void addSearchedNode2(SearchedItem currentItem)
        {
            for (int i = 0; i < count; i++)
            {
                if (searchedItems[i].degree < currentItem.degree)
                {
                    searchedItems.Insert(i, currentItem);
                    //列表大小维持
                    if (count > maxResultsCount2)
                        searchedItems.RemoveAt(SearchedItemsList.maxResultsCount2);
                    return;
                }
            }
            if (count < maxResultsCount2)
                searchedItems.Add(currentItem);
        }
    }

    public class SearchedItem
    {
        //搜索到的结果，XmlNode，degree（根据搜索项选择，比如关键字相等将为0等等，然后列表将按确定度排序
        public XmlNode node;
        public int degree;
        public SearchedItem(XmlNode node, int degree)
        {
            this.node = node;
            this.degree = degree;
        }

    }
}
