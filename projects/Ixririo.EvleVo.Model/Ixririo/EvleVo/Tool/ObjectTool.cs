/*
 * Treats a value as empty when it is null, a zero-length array, a null or empty string, a DateTime
 * with zero ticks, or the int 0; any other value, including zeros of other numeric types, counts
 * as non-empty.
 */
using System;

namespace Ixririo.EvleVo.Tool
{
    
    
    /// <summary>
    /// 类名：ObjectTool
    /// 功能：
    ///      1、对象的操作类
    /// </summary>
    public class ObjectTool
    {
        #region 对象状态判断
        /// <summary>
        /// 是否为空(NULL)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool IsNull(object obj)
        {
            if (obj == null)
                return true;
            else if (obj is Array)
            {
                var temp = obj as Array;
                if (temp == null || temp.Length <= 0)
                    return true;
            }
            else if (obj is string)
            {
                if (String.IsNullOrEmpty(obj.ToString()))
                    return true;
            }
            else if (obj is DateTime)
            {
                // Zero ticks is the value of default(DateTime) and DateTime.MinValue, so an unset
                // DateTime counts as empty.
                if (((DateTime)obj).Ticks == 0)
                    return true;
            }
            else if (obj is string[])
            {
                var tempArray = obj as string[];
                if (tempArray == null || tempArray.Length <= 0)
                    return true;
            }
            else if (obj is Int32)
            {
                // Only a boxed Int32 is checked for zero; a zero long, short or double falls
                // through and returns false.
                int temp = (int)obj;
                if (temp == 0)
                    return true;
            }
            
            return false;
        }
        #endregion
    }
}
