using System;
using System.Collections.Generic;
using System.Linq;

namespace DrawToolLib.Hepler
{
    /// <summary>
    /// 加载打印数据
    /// Turns the values UtilsHelper.LoadDataList put on each object into the records of a print
    /// run: record n holds, under each object's ID, the object's n-th value (a single value stands
    /// for every record).
    /// </summary>
    public static class LoadData
    {
        /// <summary>
        /// The records of the objects (of the one whose ID is objectId, when it is not empty);
        /// GraphicsMar.DataVolume becomes their number.
        /// </summary>
        public static List<Dictionary<string, string>> loadGraphicsDatas(List<GraphicsMar> list, string objectId)
        {
            List<DrawObject> objects = list.OfType<DrawObject>()
                .Where(o => string.IsNullOrEmpty(objectId) || o.ID.ToString() == objectId).ToList();
            int volume = 1;
            foreach (DrawObject o in objects)
            {
                if (o.DataSource.DataList != null)
                    volume = Math.Max(volume, o.DataSource.DataList.Count);
            }
            GraphicsMar.DataVolume = volume;
            List<Dictionary<string, string>> records = new List<Dictionary<string, string>>();
            for (int n = 0; n < volume; n++)
            {
                Dictionary<string, string> record = new Dictionary<string, string>();
                foreach (DrawObject o in objects)
                {
                    List<string> values = o.DataSource.DataList;
                    if (values == null || values.Count == 0)
                        record[o.ID.ToString()] = UtilsHelper.GetFirstValue(o.DataSourceList);
                    else
                        record[o.ID.ToString()] = values.Count == 1 ? values[0] : n < values.Count ? values[n] : "";
                }
                records.Add(record);
            }
            return records;
        }
    }
}
