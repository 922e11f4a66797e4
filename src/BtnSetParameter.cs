/*
 * Writes a value typed into the UI into a named public field or property of the class matched to
 * this button's sibling position, then reports success or the caught exception in the system
 * message area. addListener must run first, because it supplies the class names that OnBtn
 * matches. setAllClassValue parses the text according to the member's type. Owned-item lists go
 * through the Update helpers' Add methods. Equipment also rebuilds HasEquipmentWithTypeList per
 * type. Explore, fight, buff and debuff lists are parsed as PlayerData JSON.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.SYSTEM_PARAMETER;

public class BtnSetParameter : BtnCtrlParent
{

    /// <summary>
    /// Object whose Text component holds the member name to set.
    /// </summary>
    public GameObject parameterNameText;
    /// <summary>
    /// Object whose InputField holds the value text.
    /// </summary>
    public GameObject parameterInputField;
    public Text BtnText;
    /// <summary>
    /// Class type names indexed by this button's sibling index; filled by addListener.
    /// </summary>
    List<string> classTypeNameList = new List<string>();
    public override void addListener(object[] ht)
    {
        base.addListener(ht);
        // ht[0] must be a List<string>, or the cast throws.
        classTypeNameList = (List<string>)ht[0];

    }

    public override void OnBtn()
    {

        string varName = parameterNameText.GetComponent<Text>().text;
        string varValue = parameterInputField.GetComponent<InputField>().text;

        try
        {
            // Only a ClassType equal to PlayerData gets the live PlayerData as its target; any
            // other type passes null, so only its static fields can be written.
            for (int i = 0, maxn = GlobalValues.VarForGodMode.ClassType.Length; i < maxn; i++)
            {
                object tempObj = null;
                if (GlobalValues.VarForGodMode.ClassType[i] == typeof(PlayerData))
                {
                    tempObj = GlobalValues.GameValues.PlayerData;
                }


                // Matches on Type.ToString(), the namespace-qualified type name, against the name
                // for this button's position; the first match wins.
                if (GlobalValues.VarForGodMode.ClassType[i].ToString() == classTypeNameList[CachedTransform().GetSiblingIndex()])
                {
                    setAllClassValue(GlobalValues.VarForGodMode.ClassType[i], tempObj, varName, varValue);
                    break;
                }
            }
            // This success message is also shown when no class matched or no member had the given
            // name, so it doesn't prove that a write happened.
            GlobalFuncs.SystemMsgAddWords("<i><color='#00ff00'>參數設定完畢</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            GlobalFuncs.ShowAllPlayerData();
        }
        catch (System.Exception e)
        {
            // Any parse, cast or reflection failure lands here; the exception text plus a hint is
            // logged and shown to the user.
            string errorMsg = e.ToString() + "\n<i><color='#ff0000'>*****Error*****\n你不能這樣設定參數\n是數字請輸數字,是字串請輸入字串\n*****Error*****</color></i>";
            Debug.LogError(errorMsg);
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }

    }


    /// <summary>
    /// Tries the name as a public field of the given type, then as a public property of
    /// PlayerData's runtime type, and converts varValue to the member's type; member types with no
    /// branch here are left unchanged.
    /// </summary>
    void setAllClassValue(System.Type type, object obj, string varName, string varValue)
    {
        string systemMsg;
        // GetField without binding flags finds only public fields, both instance and static.
        FieldInfo fi = type.GetField(varName);
        if (fi != null)
        {
            systemMsg = fi.Name;
            if (fi.FieldType == typeof(int))
            {

                // int.Parse uses the current culture and throws FormatException on non-numeric
                // text, which OnBtn catches.
                fi.SetValue(obj, int.Parse(varValue));
            }
            else if (fi.FieldType == typeof(string))
            {

                fi.SetValue(obj, varValue);
            }
            else if (fi.FieldType == typeof(bool))
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws.
                fi.SetValue(obj, System.Convert.ToBoolean(varValue));
            }
            else if (fi.FieldType == typeof(float))
            {
                // The invariant culture makes "1.5" parse with a dot, whatever the system locale
                // is.
                fi.SetValue(obj, float.Parse((string)varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (fi.FieldType == typeof(double))
            {
                fi.SetValue(obj, double.Parse((string)varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (fi.FieldType == typeof(List<int>))
            {
                // Parses comma-separated ints, so "3,5,8" becomes [3, 5, 8]; surrounding spaces
                // are accepted, but an empty entry such as "3,,8" throws.
                fi.SetValue(obj, varValue.Split(',').Select(int.Parse).ToList());
            }



        }
        // Properties are looked up on PlayerData's runtime type rather than on the type argument,
        // and they are written to obj.
        PropertyInfo pi = GlobalValues.GameValues.PlayerData.GetType().GetProperty(varName);
        if (pi != null)
        {
            // systemMsg now holds the property name, which selects the special cases below; it
            // overwrites a field name set above.
            systemMsg = pi.Name;
            if (pi.PropertyType == typeof(int))
            {
                pi.SetValue(obj, int.Parse(varValue));
            }
            else if (pi.PropertyType == typeof(string))
            {
                pi.SetValue(obj, varValue);
            }
            else if (pi.PropertyType == typeof(bool))
            {
                pi.SetValue(obj, System.Convert.ToBoolean(varValue));
            }
            else if (pi.PropertyType == typeof(float))
            {
                pi.SetValue(obj, float.Parse((string)varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (pi.PropertyType == typeof(double))
            {
                pi.SetValue(obj, double.Parse((string)varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (pi.PropertyType == typeof(List<int>))
            {
                List<int> value = varValue.Split(',').Select(int.Parse).ToList();
                // For these lists the current list is cleared and each ID is added again through
                // its Update helper's Add, not by assignment.
                if (systemMsg == "HasBackpackItemList"
                    || systemMsg == "HasConceptList"
                    || systemMsg == "HasJobList"
                    || systemMsg == "HasAdventureList"
                    || systemMsg == "HasAVGList")
                {
                    ((List<int>)pi.GetValue(GlobalValues.GameValues.PlayerData)).Clear();
                    for (int i = 0; i < value.Count; i++)
                    {
                        if (systemMsg == "HasBackpackItemList")
                        {
                            UpdatePlayerBackpackItem upBK = new UpdatePlayerBackpackItem();
                            // PlayerData is passed by ref, so the helper may replace the instance
                            // held in GameValues.
                            upBK.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                        }
                        else if (systemMsg == "HasConceptList")
                        {
                            UpdatePlayerConcept upC = new UpdatePlayerConcept();
                            upC.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                        }
                        else if (systemMsg == "HasJobList")
                        {
                            UpdatePlayerJob upJ = new UpdatePlayerJob();
                            upJ.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                        }
                        else if (systemMsg == "HasAdventureList")
                        {
                            UpdatePlayerAdventure upA = new UpdatePlayerAdventure();
                            upA.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                        }
                        else if (systemMsg == "HasAVGList")
                        {
                            UpdatePlayerAVG upAVG = new UpdatePlayerAVG();
                            upAVG.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                        }
                    }
                }
                else
                {

                    // Any other int list is replaced by the parsed list.
                    pi.SetValue(obj, value);
                }
            }
            else if (pi.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
            {
                // Rebuilds owned equipment from comma-separated IDs. IDs already owned keep their
                // LV, ModifiedTime and skill list; new IDs start at level 1, time 0 and an empty
                // skill list.
                List<PlayerHasEquipItemUnit> myList = new List<PlayerHasEquipItemUnit>();
                List<int> value = varValue.Split(',').Select(int.Parse).ToList();
                // Copy kept for rollback if an ID is unknown; ToList copies only the outer list,
                // so the inner per-type lists are shared.
                List<List<int>> backup = GlobalValues.GameValues.HasEquipmentWithTypeList.ToList<List<int>>();
                GlobalValues.GameValues.HasEquipmentWithTypeList.Clear();
                // Adds one empty list per EquipmentType_ENUM name, so the list index matches the
                // enum value that CheckEquipmentType returns below.
                int maxEquipTypeNum = System.Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
                for (int i = 0; i < maxEquipTypeNum; i++)
                {
                    GlobalValues.GameValues.HasEquipmentWithTypeList.Add(new List<int>());
                }
                for (int i = 0, maxLoopNum = value.Count; i < maxLoopNum; i++)
                {
                    int _LV = 1;
                    int _ModifiedTime = 0;
                    List<int> _CustomSkillList = new List<int>();
                    // The old owned items are still in place here, because the property is not set
                    // until the loop ends.
                    var tempEquipted = GlobalValues.GameValues.PlayerData.HasEquipmentList.ToArray();
                    var equipItem = (PlayerHasEquipItemUnit)GlobalFuncs.IDFindData(value[i], tempEquipted);
                    if (equipItem != null)
                    {
                        _LV = equipItem.LV;
                        _ModifiedTime = equipItem.ModifiedTime;
                        _CustomSkillList = equipItem.CustomSkillList;
                    }

                    UpdatePlayerEquipment updatePlayerEquipment = new UpdatePlayerEquipment();
                    var eqData = (EquipmentData)GlobalFuncs.IDFindData(value[i], GlobalValues.GameValues.EquipmentDataArr, true);
                    // An unknown ID restores the per-type lists and throws, and OnBtn reports the
                    // error; HasEquipmentList is still unchanged because SetValue has not run.
                    if (eqData == null)
                    {
                        GlobalValues.GameValues.HasEquipmentWithTypeList = backup.ToList<List<int>>();
                        throw new System.Exception();
                    }
                    PlayerHasEquipItemUnit temp = new PlayerHasEquipItemUnit();
                    temp = new PlayerHasEquipItemUnit
                    {
                        ID = eqData.ID,
                        CustomSkillList = _CustomSkillList,
                        LV = _LV,
                        ModifiedTime = _ModifiedTime,
                    };
                    // The unit returned by InitUnit, cast back, is the one that is stored.
                    temp = (PlayerHasEquipItemUnit)updatePlayerEquipment.InitUnit(temp.ID, temp);
                    myList.Add(temp);
                    // Files the ID under its equipment type so the per-type dressing lists include
                    // it.
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(temp.ID)].Add(temp.ID);
                }
                pi.SetValue(obj, myList);
            }
            else if (pi.PropertyType == typeof(List<PlayerHasJobUnit>))
            {
                // Each job ID is added through UpdatePlayerJob.Add; this branch does not clear the
                // existing list first.
                List<int> value = varValue.Split(',').Select(int.Parse).ToList();
                int maxLoopTime = value.Count;
                UpdatePlayerJob upJ = new UpdatePlayerJob();
                for (int i = 0; i < maxLoopTime; i++)
                {
                    upJ.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                }
            }
            else if (pi.PropertyType == typeof(Dictionary<int, int>))
            {

                // Parses comma-separated "key:value" pairs, so "1:10,2:20" gives {1:10, 2:20}. A
                // repeated key makes Add throw, and a pair without ':' throws
                // IndexOutOfRangeException.
                Dictionary<int, int> myDict = new Dictionary<int, int>();
                string[] variables = varValue.Split(',');
                foreach (string element in variables)
                {
                    string[] keyAndValue = element.Split(':');
                    int key = int.Parse(keyAndValue[0]);
                    int value = int.Parse(keyAndValue[1]);
                    myDict.Add(key, value);
                }


                pi.SetValue(obj, myDict);
            }
            else if (pi.PropertyType == typeof(List<PlayerHasChipUnit>))
            {
                // Each chip ID is added through UpdatePlayerChip.Add without clearing the list
                // first.
                List<int> value = varValue.Split(',').Select(int.Parse).ToList();
                int maxLoopTime = value.Count;
                UpdatePlayerChip upC = new UpdatePlayerChip();
                for (int i = 0; i < maxLoopTime; i++)
                {
                    upC.Add(ref GlobalValues.GameValues.PlayerData, value[i]);
                }
            }
            else if (pi.PropertyType == typeof(List<PlayerHasExploreUnit>))
            {
                List<PlayerHasExploreUnit> myList = new List<PlayerHasExploreUnit>();
                PlayerData[] tempArr = null;
                // Wrapping the text in brackets makes a one-element JSON array of PlayerData; the
                // list is read from element 0.
                varValue = "[" + varValue + "]";
                DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref tempArr, varValue);
                myList = tempArr[0].HasExploreIDList;

                pi.SetValue(obj, myList);
            }
            else if (pi.PropertyType == typeof(List<PlayerHasFightUnit>))
            {
                List<PlayerHasFightUnit> myList = new List<PlayerHasFightUnit>();
                PlayerData[] tempArr = null;
                // Same bracket wrapping as the explore branch, reading the fight list from element
                // 0.
                varValue = "[" + varValue + "]";
                DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref tempArr, varValue);
                myList = tempArr[0].HasFightIDList;

                pi.SetValue(obj, myList);
            }
            else if (systemMsg == "HasBuffList" || systemMsg == "HasDebuffList")
            {
                // Buff and debuff lists are picked by name. The parsed list replaces the property,
                // the matching UI group's children are destroyed, and each entry is passed to the
                // buff or debuff handle again.
                List<PlayerHasBuffAndDeBuffListUnit> myList = new List<PlayerHasBuffAndDeBuffListUnit>();
                PlayerData[] tempArr = null;
                varValue = "[" + varValue + "]"; //【{"ID":54}】
                DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref tempArr, varValue);
                Transform tr;
                BuffAndDebuffHandleParent BDHP;
                if (systemMsg == "HasDebuffList")
                {
                    BDHP = new DebuffHandle();
                    tr = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform;
                    myList = tempArr[0].HasDebuffList;
                }
                else
                {
                    myList = tempArr[0].HasBuffList;
                    BDHP = new BuffHandle();
                    tr = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Buff].transform;
                }

                pi.SetValue(obj, myList);
                GlobalFuncs.DestroyChildren(tr, true);
                for (int i = 0; i < myList.Count; i++)
                {
                    BDHP.Add(myList[i].ID, true);
                }

            }



        }
    }
}
