/*
 * Parses Point, Rectangle and Size values from free-form text by taking runs of digits in order,
 * and extracts a single number from a string as a decimal or an int. The geometry methods report
 * parse failures to LogHelper and return fixed defaults instead of throwing.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq.Expressions;
using System.Drawing;
using System.Globalization;

public class TypeConvert
{
    /// <summary>
    /// 转为坐标
    /// </summary>
    /// <param name="strValue"></param>
    /// <returns></returns>
    public static Point ToPoint(string strValue)
    {
        Regex reg = new Regex(@"\d+");
        // Each run of digits is one value, so "{X=12,Y=34}" gives 12 and 34; a minus sign is not
        // matched, so "-5,3" gives 5 and 3.
        MatchCollection group = reg.Matches(strValue);
        try
        {
            int x = int.Parse(group[0].ToString());
            int y = int.Parse(group[1].ToString());
            return new Point(x, y);
        }
        catch (Exception ex)
        {
            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            // Fewer than two digit runs make group[1] throw and land here, returning (0,0); a run
            // too large for int fails int.Parse and ends up here the same way.
            return new Point(0, 0);
        }
    }


    public static Rectangle ToRectangle(string strValue)
    {
        Regex reg = new Regex(@"\d+");
        MatchCollection group = reg.Matches(strValue);
        try
        {
            int x = int.Parse(group[0].ToString());
            int y = int.Parse(group[1].ToString());
            int w = int.Parse(group[2].ToString());
            int h = int.Parse(group[3].ToString());
            return new Rectangle(x, y, w, h);
        }
        catch (Exception ex)
        {
            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            // The fallback is a 10 by 10 rectangle at the origin, not an empty one.
            return new Rectangle(0, 0, 10, 10);
        }
    }
    /// <summary>
    /// 转为面积 WH
    /// </summary>
    /// <param name="strValue"></param>
    /// <returns></returns>
    public static Size ToSize(string strValue)
    {
        Regex reg = new Regex(@"\d+");
        MatchCollection group = reg.Matches(strValue);
        try
        {
            int w = int.Parse(group[0].ToString());
            int h = int.Parse(group[1].ToString());
            return new Size(w, h);
        }
        catch (Exception ex)
        {
            Tools.LogHelper.eventErrorLogUpdata("异常捕获", ex.Message);
            return new Size(0, 0);
        }
    }



    /// <summary>
    /// 从字符串中提取数字
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static decimal GetNumber(string str)
    {
        decimal result = 0;
        if (str != null && str != string.Empty)
        {
            // Only digits and dots survive, so "-12.5kg" becomes "12.5"; "1.2.3" then fails the
            // pattern below, and the method returns 0.
            str = Regex.Replace(str, @"[^\d.\d]", "");
            if (Regex.IsMatch(str, @"^[+-]?\d*[.]?\d*$"))
                decimal.TryParse(str, out result);
        }
        return result;
    }

    public static int GetNumberInt(string str)
    {
        //保存结果
        int result = 0;
        if (str != null && str != string.Empty)
        {
            // Dots survive stripping, so "12.5" is parsed as a decimal and truncated.
            str = Regex.Replace(str, @"[^\d.\d]", "");

            decimal number;
            // The cast truncates toward zero, so "12.9" gives 12; a value beyond int range makes
            // the cast throw OverflowException.
            if (Regex.IsMatch(str, @"^[+-]?\d*[.]?\d*$") && decimal.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out number))

                result = (int)number;
        }

        return result;
    }



    public static string GetPropertyName<T>(Expression<Func<T, string>> expr)
    {
        // The lambda body must be a member access: x => x.Name returns "Name", and any other body
        // makes the cast throw InvalidCastException.
        string rtn = ((MemberExpression)expr.Body).Member.Name;
        return rtn;
    }
}
