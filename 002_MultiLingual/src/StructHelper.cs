/*
 * Plain data classes with settable properties and no behaviour, nested inside StructHelper. They
 * describe category, size and search-result records, together with response wrappers that carry a
 * code, a message and a count.
 */
using System.Collections.Generic;

namespace MultiLingual
{
    public class StructHelper
    {
        public class Size_listItem
        {
            public double height { get; set; }
            public double width { get; set; }
        }
        /// <summary>
        /// Has the same two members as Size_listItem in the opposite order. The two types are still
        /// distinct, and one cannot be used where the other is declared.
        /// </summary>
        public class Rec_sizeItem
        {
            public double width { get; set; }
            public double height { get; set; }
        }
        /// <summary>
        /// Leaf level of the category tree: its children are plain strings rather than further
        /// items.
        /// </summary>
        public class ChildrenItem
        {
            public int cat_id { get; set; }
            public string cat_name { get; set; }
            public int pid { get; set; }
            public List<string> children { get; set; }
        }
        /// <summary>
        /// Upper level of the category tree. It holds ChildrenItem entries, which in turn hold
        /// strings, so the nesting is exactly two typed levels deep.
        /// </summary>
        public class Label_listItem
        {
            public int cat_id { get; set; }
            public string cat_name { get; set; }
            public int pid { get; set; }
            public List<ChildrenItem> children { get; set; }
        }
        public class SearchListItem
        {
            public int series_id { get; set; }
            public string model_series { get; set; }
            public string thumbnail_one { get; set; }
            public string thumbnail_two { get; set; }
            public string model_ids_name { get; set; }
            public List<Size_listItem> size_list { get; set; }
            public List<Rec_sizeItem> rec_size { get; set; } //获取rec_size
            public List<Label_listItem> label_list { get; set; }
        }
        public class GetListItem
        {
            public int code { get; set; }
            public string message { get; set; }
            public int count { get; set; }
            public List<Label_listItem> data { get; set; }
        }
        /// <summary>
        /// Unlike GetListItem, the payload is a single MyData object whose size_list holds the
        /// entries, not a list at the top level.
        /// </summary>
        public class GetSizeList  //获取规格列表
        {
            public int code { get; set; }
            public string message { get; set; }
            public int count { get; set; }
            public MyData data { get; set; }
        }
        public class MyData
        {
            public List<Size_listItem> size_list { get; set; }
        }
    }
}
