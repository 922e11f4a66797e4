/*
 * Reads one value from a key under the current user's registry hive as a string, returning an
 * empty string when the key or value is missing and, if asked, logging which of the two was
 * missing.
 */
using Microsoft.Win32;
using GlobalFunc;

namespace GlobalFunc
{
    public class DotNet4Func
    {
        /// <summary>
        /// 取得自定義Reg檔案的Value
        /// </summary>
        /// <param name="path">自定義Reg檔案的路徑</param>
        /// <param name="valueName">Reg內部的Value Key名稱</param>
        /// <param name="isShowNotFoundLog">找不到時要不要顯示Log</param>
        /// <returns></returns>
        public static string GetRegValue(string path, string valueName, bool isShowNotFoundLog=false)
        {
            string reValue = "";
            
            // OpenSubKey yields null for a path that does not exist, which sends control to the
            // else branch.
            RegistryKey key = Registry.CurrentUser?.OpenSubKey(path);
            if(key is not null)
            {
                var getValue = key.GetValue(valueName);
                if (getValue is not null)
                {
                    // Non-string data is converted with ToString, so a stored DWORD of 5 comes
                    // back as "5".
                    reValue = getValue.ToString();
                }
                else
                {
                    if(isShowNotFoundLog) GlobalFuncs.ErrorLog("[" + path + "] not found this valueName [" + valueName + "]");
                }
            }
            else // 傳入的path不存在時
            {
                if(isShowNotFoundLog) GlobalFuncs.ErrorLog("not found this reg path [" + path + "]");
            }
            
            return reValue;
        }
    }
}
