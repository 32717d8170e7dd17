/*
 * Plain data classes for responses that each carry a code, a message and a payload, differing only
 * in the type of Data: nested integer lists, one AccountUseCount, or a list of GenerateLabelFileR
 * records.
 */
using System.Collections.Generic;

namespace NorviTra.Hepler
{
    public class ApiResponse
    {
        public int Code { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// No initializer is set, so Data stays null until assigned.
        /// </summary>
        public List<List<int>> Data { get; set; }
    }

    public class ApiResponseUseCount
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public AccountUseCount Data { get; set; }
    }

    public class AccountUseCount
    {
        public int not_member { get; set; }

        public int Member { get; set; }

        public int how_many { get; set; }
    }

    public class GenerateLabelFileResponse
    {
        public int Code { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Like the other Data properties, this list starts null rather than empty.
        /// </summary>
        public List<GenerateLabelFileR> Data { get; set; }
    }

    public class GenerateLabelFileR
    {
        public int Id { get; set; }

        public string File_web { get; set; }

        public string File_pc { get; set; }

        public int Image_index { get; set; }

        public int Draw_objects_count { get; set; }
    }
}
