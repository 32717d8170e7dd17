/*
 * Holds one static delegate, AddCommandToHistoryEvent, that receives an action; it is null until
 * other code assigns it, and the assigning code decides what happens to each action passed in.
 */
using DrawToolLib.DrawingUtility;
using DrawToolLib.Hepler;
using System;
using System.Drawing.Drawing2D;
using ExpandMethod;

using System.Windows;
using System.Windows.Controls;
using ZXing;
using ZXing.QrCode;
using ZXing.Common;
using Tools;
using System.Drawing.Printing;

namespace DrawToolLib.DrawObjects.DrawTable
{
    public class TableSerializer
    {
        /// <summary>
        /// 添加命令到历史记录事件
        /// </summary>
        public static System.Action<System.Action> AddCommandToHistoryEvent;
    }
}
