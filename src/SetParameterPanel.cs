/*
 * Builds the rows for a panel listing settable members of the types in VarForGodMode.ClassType. On
 * each enable, and through updateNewData, initData resets the row tables and passes each type's
 * public properties, then its public fields, to runAllClassVar. runAllClassVar adds one Hashtable
 * per member not named in CanNotSetVarArr, holding the member's name and a display value, and
 * setAllData from the base class then draws the rows. myData gains each row's declaring type name
 * in the same order, so index i of myData matches row i of unit_lists_data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;
using GlobalValues;
public class SetParameterPanel : CreateListParent
{
    public override void Awake()
    {
        List<Type> typesList = new List<Type>();
        base.Awake();
        // The empty List<Type> set here is replaced by a List<string> in initData before any row
        // is added.
        myData = typesList;
    }
    protected override void OnEnable()
    {
        // Rows must be rebuilt before setAllData draws them, so the current values show each time
        // the panel opens.
        initData();
        setAllData();
    }
    private void initData()
    {
        unit_lists_data = new List<Hashtable>();
        // runAllClassVar casts myData to List<string>, so this reset has to come before it is
        // called.
        myData = new List<string>();
        int loopCount = VarForGodMode.ClassType.Length;
        for (int i = 0; i < loopCount; i++)
        {
            // Only PlayerData is read from an instance, GameValues.PlayerData; other types are
            // read with a null target, which reflection accepts only for static members.
            object datas = null;
            if (VarForGodMode.ClassType[i] == typeof(PlayerData))
            {
                datas = GameValues.PlayerData;
            }

            // Properties are handled before fields, so each type's property rows come first.
            MemberInfo[] infoArr = VarForGodMode.ClassType[i].GetProperties();
            runAllClassVar(infoArr, ref unit_lists_data, datas);

            infoArr = VarForGodMode.ClassType[i].GetFields();
            runAllClassVar(infoArr, ref unit_lists_data, datas);
        }

    }

    /// <summary>
    /// Takes the member kind from the first element and treats the whole array as that kind; the
    /// casts succeed because GetProperties and GetFields return arrays whose runtime types are
    /// PropertyInfo[] and FieldInfo[]. An empty array adds no rows.
    /// </summary>
    private void runAllClassVar(MemberInfo[] infoArr, ref List<Hashtable> unit_lists_data, object datas)
    {
        Hashtable tmp;
        int maxCount = 0;
        if (infoArr.Length != 0)
        {
            if (infoArr[0].MemberType == MemberTypes.Field)
            {
                FieldInfo[] tmpInfoArr = (FieldInfo[])infoArr;
                maxCount = tmpInfoArr.Length;
            }
            else if (infoArr[0].MemberType == MemberTypes.Property)
            {
                PropertyInfo[] tmpInfoArr = (PropertyInfo[])infoArr;
                maxCount = tmpInfoArr.Length;
            }

            for (int j = 0; j < maxCount; j++)
            {
                string name = "";
                if (infoArr[0].MemberType == MemberTypes.Field)
                {
                    FieldInfo[] tmpInfoArr = (FieldInfo[])infoArr;
                    name = tmpInfoArr[j].Name;
                }
                else if (infoArr[0].MemberType == MemberTypes.Property)
                {
                    PropertyInfo[] tmpInfoArr = (PropertyInfo[])infoArr;
                    name = tmpInfoArr[j].Name;
                }
                // The filter matches by simple name, so a name in CanNotSetVarArr hides that
                // member in every listed type.
                if (!VarForGodMode.CanNotSetVarArr.Contains(name))
                {
                    tmp = new Hashtable();

                    // Each row is a Hashtable with two keys: the member name here and its display
                    // value under InputField_value.
                    tmp.Add("text_parameterNameAndNowValue", name);
                    
                    if (infoArr[0].MemberType == MemberTypes.Field)
                    {
                        FieldInfo[] tmpInfoArr = (FieldInfo[])infoArr;

                        tmp.Add("InputField_value", tmpInfoArr[j].GetValue(datas));
                    }
                    else if (infoArr[0].MemberType == MemberTypes.Property)
                    {
                        PropertyInfo[] tmpInfoArr = (PropertyInfo[])infoArr;
                        // A List<int> becomes a comma-joined string, for example {3, 7, 9} gives
                        // "3,7,9", with no trailing comma.
                        if (tmpInfoArr[j].PropertyType == typeof(List<Int32>))
                        {
                            string vals_str = "";
                            List<Int32> vals = (List<Int32>)tmpInfoArr[j].GetValue(datas);
                            for (int i =0;i< vals.Count;i++)
                            {
                                if (i != vals.Count -1)
                                {
                                    vals_str += vals[i].ToString() + ",";
                                }
                                else
                                {
                                    vals_str += vals[i].ToString();
                                }
                            }
                            
                            tmp.Add("InputField_value", vals_str);
                        }
                        else if (tmpInfoArr[j].PropertyType == typeof(List<string>))
                        {
                            string vals_str = "";
                            List<string> vals = (List<string>)tmpInfoArr[j].GetValue(datas);
                            // A null List<string> shows as an empty string.
                            if (vals != null)
                            {
                                for (int i = 0; i < vals.Count; i++)
                                {
                                    if (i != vals.Count - 1)
                                    {
                                        vals_str += vals[i] + ",";
                                    }
                                    else
                                    {
                                        vals_str += vals[i];
                                    }
                                }
                            }
                            
                            tmp.Add("InputField_value", vals_str);
                        }
                        else if (tmpInfoArr[j].PropertyType == typeof(Dictionary<int, Int32>))
                        {
                            string vals_str = "";
                            Dictionary<int, Int32> vals = (Dictionary<int, Int32>)tmpInfoArr[j].GetValue(datas);
                            int count = 0;
                            foreach (KeyValuePair<int, Int32> item in vals)
                            {
                                if (count != vals.Count - 1)
                                {
                                    vals_str += item.Key.ToString() + ":" + item.Value.ToString() + ",";
                                }
                                else
                                {
                                    vals_str += item.Key.ToString() + ":" + item.Value.ToString();
                                }
                                count++;
                            }
                            tmp.Add("InputField_value", vals_str);
                        }
                        else if (tmpInfoArr[j].PropertyType == typeof(Dictionary<string, bool>))
                        {
                            string vals_str = "";
                            // bool.ToString gives "True" or "False", so {a:true} shows as
                            // "a:True".
                            Dictionary<string, bool> vals = (Dictionary<string, bool>)tmpInfoArr[j].GetValue(datas);
                            int count = 0;
                            foreach (KeyValuePair<string, bool> item in vals)
                            {
                                if (count != vals.Count - 1)
                                {
                                    vals_str += item.Key + ":" + item.Value.ToString() + ",";
                                }
                                else
                                {
                                    vals_str += item.Key + ":" + item.Value.ToString();
                                }
                                count++;
                            }

                            tmp.Add("InputField_value", vals_str);
                        }
                        else
                        {
                            // Any other type is stored as the raw object, not as a string.
                            tmp.Add("InputField_value", tmpInfoArr[j].GetValue(datas));
                        }
                    }
                    ((List<string>)myData).Add(infoArr[j].DeclaringType.FullName);
                    unit_lists_data.Add(tmp);
                }
            }
        }
    }

    /// <summary>
    /// 更新整個資料
    /// </summary>
    public void updateNewData()
    {
        // Same rebuild and redraw as OnEnable, followed by a refresh of the shown player data.
        initData();
        setAllData();
        GlobalFuncs.ShowAllPlayerData();
    }
}
