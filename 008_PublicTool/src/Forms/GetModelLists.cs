using System.Collections.Generic;
using Newtonsoft.Json;

namespace PublicTool.Forms
{
    /// <summary>
    /// Request for the model list: each public field is posted as a form field of its name.
    /// </summary>
    public class GetModelLis
    {
        public string brand_name = "";
    }

    /// <summary>
    /// Property names match the reply's JSON keys, so renaming one leaves it unfilled. Keys missing
    /// from a reply stay null or zero.
    /// </summary>
    public class GetModelLisRoot
    {
        public int code { get; set; }
        public bool status { get; set; }
        public string msg { get; set; }
        public List<ModelData> data { get; set; }
    }
    public class ModelData
    {
        public int id { get; set; }//型号Id
        public string product_name { get; set; }//型号名称
        public string brand_name { get; set; }//品牌名称
    }
}
