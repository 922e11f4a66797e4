/*
 * Loads the game's data tables and save files into typed arrays through reflection, and writes
 * player and achievement state back out as JSON. Save and SaveAchievement walk an object's public
 * properties with recursionTheClassVarForSave, which passes collections to genericSaveCommonFunc
 * and recurses into their element types. MySave then Base64-encodes the text twice and stores it
 * with ES3 under a key equal to the file's base name. Load builds each table from
 * GlobalValues.GameObjs.DataResLoadDic with MySetValueFromSimpleJSON, reads the achievement file
 * through MyLoadFile, and ends with CheckSaveFile, which fills the save-slot array. Every written
 * document is wrapped in a one-element JSON array, and every reader takes element 0.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using GlobalValues;
using UnityEngine.UI;
using System.Globalization;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
using Spine;
using Spine.Unity;

/// <summary>
/// Holds the parsed data tables as public arrays and provides the save and load routines. Some
/// routines are static so they can be called without an instance, for example CheckSaveFile during
/// startup.
/// </summary>
public class DataManager : MyMonoBehaviour
{

    /// <summary>
    /// Receives the whole parsed player table in Load. Only element 0 is used afterwards, and it is
    /// copied into PlayerData.
    /// </summary>
    private PlayerData[] PlayerDataArr;

    /// <summary>
    /// Points to PlayerDataArr[0] after Load. Save does not read this field; it serializes
    /// GlobalValues.GameValues.PlayerData.
    /// </summary>
    public PlayerData PlayerData;
    /// <summary>
    /// This array and the other table arrays below are replaced by Load with a fresh array built
    /// from the table stored under the lowercased type name, so references taken before Load keep
    /// pointing at the old arrays.
    /// </summary>
    public JobData[] JobDataArr;
    public EquipmentData[] EquipmentDataArr;
    public BackpackItemData[] BackpackItemDataArr;
    public InventionData[] InventionDataArr;
    public ShopData[] ShopDataArr;
    public AVGData[] AVGDataArr;
    public AVGCloseData[] AVGCloseDataArr;
    public AfterFinishAVGCloseData[] AfterFinishAVGCloseDataArr;
    public AdventureData[] AdventureDataArr;
    public SkillData[] SkillDataArr;
    public QuestData[] QuestDataArr;
    public SynenixTalkData[] SynenixTalkDataArr;
    public AlbumMemoryData[] AlbumMemoryDataArr;
    public EquipBugData[] EquipBugDataArr;

    /// <summary>
    /// Starts as a new instance so the field is not null before Load runs. Load then replaces it
    /// with element 0 of AchievementDataArr.
    /// </summary>
    public AchievementData AchievementData = new AchievementData();
    /// <summary>
    /// Built from the achievement save file, or from "[{}]" when that file does not exist, so it
    /// holds at least one element whenever the file is missing.
    /// </summary>
    public AchievementData[] AchievementDataArr;
    public SteamData[] SteamDataArr;
    public ChipData[] ChipDataArr;
    public AVGRoleIDWithFileData[] AVGRoleIDWithFileDataArr;
    public EnemyData[] EnemyDataArr;
    public EnemyActionData[] EnemyActionDataArr;
    public FightData[] FightDataArr;

    public ExploreData[] ExploreDataArr;
    public BuffData[] BuffDataArr;
    public AfterFinishData[] AfterFinishDataArr;
    public AVGNotLoadInStartData[] AVGNotLoadInStartDataArr;

    /// <summary>
    /// Appends AddContent only when List.Contains reports it absent, and writes the achievement
    /// file only in that case. A duplicate add changes nothing and causes no disk write.
    /// </summary>
    public void AddAchivementDataList<T>(List<T> List, T AddContent)
    {
        if (List.Contains(AddContent) == false)
        {
            List.Add(AddContent);
            SaveAchievement();
        }
    }
    /// <summary>
    /// 成就屬性另外做存檔
    /// </summary>
    public void SaveAchievement()
    {
        // These property names are left out of the achievement file. They apply only at the top
        // level, because nested objects are serialized without an exclusion list.
        string[] exceptionStrArr = new string[] { "Lang_Name", "ID", "Lang_Description" };

        JSONObject jsonObj = new JSONObject();
        // Properties come from the AchievementData type, but the values are read from
        // GlobalValues.GameValues.AchievementData and not from this class's AchievementData field.
        PropertyInfo[] tmpProArr0 = typeof(AchievementData).GetProperties();

        recursionTheClassVarForSave(ref jsonObj, tmpProArr0, GlobalValues.GameValues.AchievementData, exceptionStrArr);

        // The brackets make the document a one-element array, matching Load, which parses it with
        // MySetValueFromSimpleJSON and takes AchievementDataArr[0].
        string content_0 = "[" + jsonObj.ToString() + "]";
        // The key "AchievementData" must equal the file's base name, because MyLoadFile rebuilds
        // the ES3 key from the file name.
        MySave("AchievementData", content_0, GetFilePath("AchievementData.file"), GlobalValues.GameValues.ESSettings);
    }

    /// <summary>
    /// 只存不讀
    /// </summary>
    /// <param name="key"></param>
    /// <param name="content"></param>
    /// <param name="path"></param>
    /// <param name="settings"></param>
    public void MySave(string key, string content, string path, ES3Settings settings)
    {
        // Deleting first makes ES3 write a new file that holds only this key, so entries from an
        // earlier write do not remain in the file.
        if (File.Exists(path) == true)
        {
            File.Delete(path);
        }
        // The text is encoded twice: UTF-8 bytes to Base64, then that Base64 string to Base64
        // again. MyLoadFile undoes both layers in reverse order after ES3.Load with the same
        // ESSettings.
        string encrypted = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(content));
        encrypted = System.Convert.ToBase64String(Encoding.UTF8.GetBytes(encrypted));
        ES3.Save(key, encrypted, path, settings);
    }

    /// <summary>
    /// 只存不讀 json加密存檔方法
    /// </summary>
    /// <param name="isAuto"></param>
    public void Save(bool isAuto = false)
    {
        // The same property names are excluded as in SaveAchievement. They are skipped only on
        // PlayerData itself and not inside its list elements.
        string[] exceptionStrArr = new string[] { "Lang_Name", "ID", "Lang_Description" };

        JSONObject jsonObj = new JSONObject();
        PropertyInfo[] tmpProArr0 = typeof(PlayerData).GetProperties();

        // Fills jsonObj with every PlayerData property that recursionTheClassVarForSave knows how
        // to write, with any Date property replaced by the current time.
        recursionTheClassVarForSave(ref jsonObj, tmpProArr0, GlobalValues.GameValues.PlayerData, exceptionStrArr);



        // An autosave always goes to slot 0, whatever slot the player last selected.
        if (isAuto == true)
        {
            GlobalValues.GameValues.BtnSaveIndex = 0;
        }

        // Updating the in-memory slot array lets the save and load screens show the new data
        // without reading the file back. The index is used as-is, so BtnSaveIndex must be within
        // the array.
        GlobalValues.GameValues.SaveFileJSONNodeArr[GlobalValues.GameValues.BtnSaveIndex] = jsonObj;
        string fileName00;
        float delayTime = 0.0f;
        if (isAuto == true)
        {
            fileName00 = "auto";
            delayTime = 1.0f;
        }
        else
        {
            // Slot n is written as file n−1 (for example, BtnSaveIndex 3 writes Save_2). This
            // matches the numbering used by CheckSaveFile, where slot 0 is "auto".
            fileName00 = (GlobalValues.GameValues.BtnSaveIndex - 1).ToString();
        }
        // Used both as the ES3 key and as the screenshot name. It equals the file's base name,
        // which is what MyLoadFile expects as the key.
        string fileName = "Save_" + (fileName00);


        string fullPath = GetFilePath("SaveFile/Save_" + fileName00 + ".file");


        MySave(fileName, "[" + jsonObj.ToString() + "]", fullPath, GlobalValues.GameValues.ESSettings);
        // The screenshot is deferred through RunMyCoroutine with delayTime: 1 second for an
        // autosave and 0 for a manual save. It uses the save's name so the image can be matched to
        // the file.
        UnityEngine.Events.UnityAction unityAction = new UnityEngine.Events.UnityAction(() =>
        {
            MyScreenShot screenShot = new MyScreenShot(GAME_PARAMETER.SAVE_IMG_WIDTH, GAME_PARAMETER.SAVE_IMG_HEIGHT, fileName);
            return;
        });

        GlobalFuncs.RunMyCoroutine(CachedGameObject(), unityAction, delayTime);
        // The confirmation appears as soon as MySave returns, even though the screenshot may not
        // have been taken yet.
        GlobalFuncs.SystemMsgAddWords("<i><color='#00ff00'>存檔完畢</color></i>", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        return;

    }

    /// <summary>
    /// Writes each property of obj into jsonObj, skipping names in dontSaveArr. Generic properties
    /// are sent to genericSaveCommonFunc, but only for the collection types listed below; any other
    /// generic type is not written at all. A property named Date is always written as the current
    /// time. All remaining properties become strings.
    /// </summary>
    public void recursionTheClassVarForSave(ref JSONObject jsonObj, PropertyInfo[] tmpProArr, object obj, string[] dontSaveArr = null)
    {
        int len = tmpProArr.Length;
        // A null exclusion list is treated as empty. This is the case for nested objects, because
        // genericSaveCommonFunc calls back without an exclusion list.
        if (dontSaveArr == null) { dontSaveArr = new string[0]; }
        for (int i = 0; i < len; i++)
        {
            PropertyInfo tmpProperty = tmpProArr[i];
            if (dontSaveArr.Contains(tmpProperty.Name) == true) { continue; }

            if (tmpProperty.PropertyType.IsGenericType == true)
            {
                if (tmpProperty.PropertyType == typeof(List<int>))
                {
                    genericSaveCommonFunc<List<int>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<string>))
                {
                    genericSaveCommonFunc<List<string>, string, string>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(Dictionary<int, int>))
                {
                    genericSaveCommonFunc<Dictionary<int, int>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(Dictionary<string, int>))
                {
                    genericSaveCommonFunc<Dictionary<string, int>, string, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(Dictionary<string, string>))
                {
                    genericSaveCommonFunc<Dictionary<string, string>, string, string>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(Dictionary<string, bool>))
                {
                    genericSaveCommonFunc<Dictionary<string, bool>, string, bool>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasJobUnit>))
                {
                    // For lists of unit objects, the T1 and T2 type arguments are never used,
                    // because genericSaveCommonFunc takes its list branch and recurses into each
                    // element's own properties.
                    genericSaveCommonFunc<List<PlayerHasJobUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasEquipItemUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasChipUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasChipUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasShopUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasShopUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasExploreUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasExploreUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasFightUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasFightUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasExploreNodesUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasExploreNodesUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasExploreNodesChosenDataUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasExploreNodesChosenDataUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
                else if (tmpProperty.PropertyType == typeof(List<PlayerHasBuffAndDeBuffListUnit>))
                {
                    genericSaveCommonFunc<List<PlayerHasBuffAndDeBuffListUnit>, int, int>(ref jsonObj, tmpProperty, obj);
                }
            }
            else if (tmpProperty.Name == "Date")
            {
                // The stored value is ignored. The current time is written using en-US formatting,
                // so the text looks the same whatever the machine's culture is.
                var tmpCul = new CultureInfo("en-US");
                jsonObj.Add("Date", System.DateTime.Now.ToString(tmpCul));
            }
            else
            {
                notGenericSaveCommonFunc(ref jsonObj, tmpProperty, obj);
            }
        }
    }

    /// <summary>
    /// Writes the property value as its ToString text. Numbers and bools therefore become JSON
    /// strings, for example true becomes "True". MySetValueFromSimpleJSON accepts this text when
    /// reading ints, floats and bools back.
    /// </summary>
    private void notGenericSaveCommonFunc(ref JSONObject jsonObj, PropertyInfo tmpProperty, object obj)
    {
        jsonObj.Add(tmpProperty.Name, tmpProperty.GetValue(obj).ToString());
        return;
    }

    /// <summary>
    /// Writes one collection property under its own name. For dictionaries, T1 and T2 must be the
    /// key and value types because the cast depends on them. Lists of primitives or strings become
    /// arrays of strings. Lists of other objects become arrays of objects, each serialized
    /// recursively.
    /// </summary>
    public void genericSaveCommonFunc<T, T1, T2>(ref JSONObject jsonObj, PropertyInfo tmpProperty, object obj)
        where T : IEnumerable
    {
        //泛用化的都是集合式，所以先開JSONArray
        JSONArray jsonArr = new JSONArray();

        // Compares the open generic definition (Dictionary<,> or List<>) to decide which branch
        // applies.
        Type genericType = tmpProperty.PropertyType.GetGenericTypeDefinition();
        if (genericType.IsAssignableFrom(typeof(Dictionary<,>)) == true)
        {
            // An empty dictionary never enters the loop, so its property name is not written at
            // all.
            foreach (KeyValuePair<T1, T2> eachKVP in (Dictionary<T1, T2>)tmpProperty.GetValue(obj))
            {
                //泛用化的都是集合式，所以先開JSONObject
                JSONObject subJsonObjSub = new JSONObject();
                // Null keys are written as the empty string. Values become their ToString text, so
                // a bool is written as "True" or "False", which is the form the Dictionary<string,
                // bool> reader checks for.
                subJsonObjSub.Add(eachKVP.Key?.ToString() ?? "", eachKVP.Value.ToString());

                //如果之前就有存這個物件，則就直接增加 Key Value ，不然就是另外增加一個 Object 。

                if (jsonObj[tmpProperty.Name] != null)
                {
                    jsonObj[tmpProperty.Name].Add(eachKVP.Key?.ToString() ?? "", eachKVP.Value.ToString());
                }
                else
                {
                    jsonObj.Add(tmpProperty.Name, subJsonObjSub);
                }
            }


        }
        else if (genericType.IsAssignableFrom(typeof(List<>)) == true)
        {
            T items = (T)tmpProperty.GetValue(obj);

            // Only the first generic argument is checked. Strings are not primitive, so
            // List<string> is matched explicitly here to be written as a flat array.
            if (tmpProperty.PropertyType.GetGenericArguments().ElementAt(0).IsPrimitive == true || tmpProperty.PropertyType == typeof(List<string>))
            {
                foreach (var item in items)
                {
                    jsonArr.Add(item.ToString());
                }

                jsonObj.Add(tmpProperty.Name, jsonArr);

            }

            else
            {
                // Each element is serialized through its own runtime type's properties, so nested
                // lists such as an explore unit's node list pass through this method again.
                foreach (var item in items)
                {
                    JSONObject jsonObjSub = new JSONObject();
                    // No exclusion list is passed, so properties such as ID are written for
                    // elements even though the top level skips them.
                    recursionTheClassVarForSave(ref jsonObjSub, item.GetType().GetProperties(), item);
                    jsonArr.Add(jsonObjSub);
                }
                jsonObj.Add(tmpProperty.Name, jsonArr);
            }
        }
    }


    /// <summary>
    /// Must run after DataResLoadDic has been filled, because each table is looked up by its
    /// lowercased type name (for example "playerdata"). A missing key throws from the dictionary
    /// indexer and stops the remaining loads.
    /// </summary>
    public void Load()
    {
        //Player 資料
        string json = GlobalValues.GameObjs.DataResLoadDic[typeof(PlayerData).Name.ToLower()].ToString();
        // PlayerDataArr must end up with at least one element, because the next line reads index
        // 0.
        MySetValueFromSimpleJSON(typeof(PlayerData), ref PlayerDataArr, json);

        //先拿到陣列第一個下下來，之後要用，如果之後大改的話可能要再改進這邊
        this.PlayerData = PlayerDataArr[0];

        //Job 職業資料
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(JobData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(JobData), ref JobDataArr, json);

        //Equipment 裝備資料
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(EquipmentData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(EquipmentData), ref EquipmentDataArr, json);

        //BackpackItem 背包物品
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(BackpackItemData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(BackpackItemData), ref BackpackItemDataArr, json);

        //Inventition 魔改菜單
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(InventionData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(InventionData), ref InventionDataArr, json);

        //Shop 商店
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(ShopData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(ShopData), ref ShopDataArr, json);


        //AVG 劇情對話
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AVGData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AVGData), ref AVGDataArr, json);

        //AVGClose 劇情收尾
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AVGCloseData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AVGCloseData), ref AVGCloseDataArr, json);

        //AfterAVGClose 劇情收尾
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AfterFinishAVGCloseData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AfterFinishAVGCloseData), ref AfterFinishAVGCloseDataArr, json);

        //Adventure
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AdventureData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AdventureData), ref AdventureDataArr, json);

        //Skill
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(SkillData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(SkillData), ref SkillDataArr, json);

        //Quest
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(QuestData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(QuestData), ref QuestDataArr, json);

        //SynenixTalk
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(SynenixTalkData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(SynenixTalkData), ref SynenixTalkDataArr, json);


        //AlbumMemory
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AlbumMemoryData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AlbumMemoryData), ref AlbumMemoryDataArr, json);

        //AVGRoleIDWithFileData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AVGRoleIDWithFileData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AVGRoleIDWithFileData), ref AVGRoleIDWithFileDataArr, json);

        //EquipBug
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(EquipBugData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(EquipBugData), ref EquipBugDataArr, json);

        //SteamData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(SteamData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(SteamData), ref SteamDataArr, json);

        //AVGNotLoadInStartData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AVGNotLoadInStartData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AVGNotLoadInStartData), ref AVGNotLoadInStartDataArr, json);


        //Chip
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(ChipData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(ChipData), ref ChipDataArr, json);



        //Enemy
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(EnemyData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(EnemyData), ref EnemyDataArr, json);
        //EnemyAction
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(EnemyActionData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(EnemyActionData), ref EnemyActionDataArr, json);
        //FightData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(FightData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(FightData), ref FightDataArr, json);
        //ExploreData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(ExploreData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(ExploreData), ref ExploreDataArr, json);
        //BuffData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(BuffData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(BuffData), ref BuffDataArr, json);
        //AfterFinishData
        json = GlobalValues.GameObjs.DataResLoadDic[typeof(AfterFinishData).Name.ToLower()].ToString();
        MySetValueFromSimpleJSON(typeof(AfterFinishData), ref AfterFinishDataArr, json);


        //Achievement
        if (File.Exists(GetFilePath("AchievementData.file")) == true)
        {
            json = MyLoadFile("AchievementData");


        }
        else
        {
            // With no achievement file, this yields one AchievementData holding default values, so
            // AchievementDataArr[0] below exists.
            json = "[{}]";
        }
        MySetValueFromSimpleJSON(typeof(AchievementData), ref AchievementDataArr, json);
        //先拿到陣列第一個下下來，之後要用，如果之後大改的話可能要再改進這邊
        this.AchievementData = AchievementDataArr[0];

        // Runs last, so the save-slot array is filled only after every table has loaded.
        CheckSaveFile();
    }

    /// <summary>
    /// 讀取已有的存檔(.file 或 .json)到 SaveFileJSONNodeArr 裡面
    /// </summary>
    public static void CheckSaveFile()
    {
        // Slot 0 is the autosave ("Save_auto"). Slot i > 0 reads file "Save_(i−1)", matching the
        // naming used in Save. Slots with no file keep their current value.
        int len = GlobalValues.GameValues.SaveFileJSONNodeArr.Length;

        for (int i = 0; i < len; i++)
        {
            string saveFileKey = "";
            if (i == 0)
            {
                saveFileKey = "auto";
            }
            else
            {
                saveFileKey = (i - 1).ToString();
            }
            string fileName = "SaveFile/Save_" + saveFileKey;
            // The file may exist in either the .file or .json form; MyLoadFile tries .file first.
            if (File.Exists(GetFilePath(fileName + ".file")) == true || File.Exists(GetFilePath(fileName + ".json")) == true)
            {
                string json = "{}";
                json = MyLoadFile("SaveFile/Save_" + saveFileKey);

                // Save files are written as one-element arrays, so element 0 is the stored player
                // object.
                GlobalValues.GameValues.SaveFileJSONNodeArr[i] = JSON.Parse(json)[0];
            }
        }
        return;
    }

    //有通用性 從SimpleJSON字串轉換成陣列 T
    public static void MySetValueFromSimpleJSON<T>(Type classType, ref T[] datasArr, string json)
        where T : DataParent
    {
        JSONArray jsonArray = null;

        // The root must be a JSON array; each element becomes one object.
        jsonArray = JSON.Parse(json).AsArray;

        //拿到這個類別底下的所有公眾屬性
        PropertyInfo[] tmpProArr = classType.GetProperties();
        int tmpProArrLen = tmpProArr.Length;
        int jsonArrLen = jsonArray.Count;
        // The array is replaced rather than extended, so the previous contents are dropped. An
        // empty JSON array produces an empty result.
        datasArr = new T[jsonArrLen];

        //枚舉每一個JSON物件
        for (int i = 0; i < jsonArrLen; i++)
        {
            datasArr[i] = (T)Activator.CreateInstance(typeof(T));
            // Collects the "List_" keys for this one object, keyed by property name, so keys with
            // the same property name add to one list.
            Dictionary<string, List<string>> priDictList = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, JSONNode> nodeKeyVal in jsonArray[i])
            {
                //對每一個JSON物件的Key-Val
                for (int j = 0; j < tmpProArrLen; j++)
                {
                    // Each key is compared against every property. A match ends the search with
                    // break, so a key sets at most one property.
                    string jsonKey = nodeKeyVal.Key.ToString();
                    //對每一個類別底下的變數
                    PropertyInfo tmpProperty = tmpProArr[j];
                    string propertyName = tmpProperty.Name;

                    string[] tmpJsonKeyArr = new string[0];
                    try
                    {

                        //剝析出來JSON物件的前綴碼
                        tmpJsonKeyArr = jsonKey.Split('_');

                        //如果長度只有1個就不是 List等集合資料型態
                        //如果長度超過1個那他到底是不是集合資料型態
                        if (tmpJsonKeyArr.Length > 1 && tmpJsonKeyArr[0] == "List" && tmpJsonKeyArr[1] == propertyName)
                        {
                            //先檢查這個資料之前有收過這個LIST類別的集合數據沒，有一開始長度為0
                            //第一次集合收集量到的東西，但是先檢查見生個集合是不是0或空

                            if (priDictList.ContainsKey(tmpJsonKeyArr[1]) == false)
                            {
                                // The first value for a list is accepted only if it is not 0, ""
                                // or "0". Otherwise break skips this key and no list is started.
                                if (nodeKeyVal.Value != 0f && nodeKeyVal.Value != "" && nodeKeyVal.Value != "0")
                                {
                                    priDictList.Add(tmpJsonKeyArr[1], new List<string>());
                                    priDictList[tmpJsonKeyArr[1]].Add((string)nodeKeyVal.Value);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            //如果之前存過這種類型的集合資料
                            else
                            {
                                //先剝析出JSON物件的集合序列編號碼
                                int listIndex = int.Parse(tmpJsonKeyArr[2]);
                                //對於相同類別的集合數據，新的那一篇如果有跨語言List，要跟前一篇的tag相加
                                if (priDictList[tmpJsonKeyArr[1]].Count == listIndex + 1)
                                {
                                    priDictList[tmpJsonKeyArr[1]][listIndex] += "^" + (string)nodeKeyVal.Value;

                                }
                                else if (nodeKeyVal.Value != 0f && nodeKeyVal.Value != "" && nodeKeyVal.Value != "0")
                                {
                                    priDictList[tmpJsonKeyArr[1]].Add((string)nodeKeyVal.Value);
                                }
                                else
                                {
                                    break;
                                }

                            }

                            // The property is set again after each key, so it always holds the
                            // list built so far.
                            tmpProperty.SetValue(datasArr[i], priDictList[tmpJsonKeyArr[1]]);
                        }


                        // Exact key matches go through the type chain below, which ends with
                        // break.
                        if (jsonKey == propertyName)
                        {
                            if (tmpProperty.PropertyType == typeof(Int32))
                            {
                                //浮點數轉整數的自動辨識強制轉換
                                if (nodeKeyVal.Value.ToString().Contains('.') == true)
                                {
                                    tmpProperty.SetValue(datasArr[i], (int)Math.Round((float)nodeKeyVal.Value));
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[i], (int)nodeKeyVal.Value);
                                }
                            }
                            else if (tmpProperty.PropertyType == typeof(string))
                            {
                                tmpProperty.SetValue(datasArr[i], (string)nodeKeyVal.Value);
                            }
                            else if (tmpProperty.PropertyType == typeof(bool))
                            {
                                // A JSON string holding true or false in any letter case, with or
                                // without surrounding quotes in its text, converts to that bool.
                                // Any other string gives false and shows an error message naming
                                // the class, ID and property.
                                if (nodeKeyVal.Value.GetType() == typeof(JSONString))
                                {
                                    bool boolTmp = false;
                                    //轉為布林
                                    //有可能會出事 SPlIT FUNC的時候
                                    if (nodeKeyVal.Value.ToString().ToLower() == "true" || nodeKeyVal.Value.ToString().ToLower() == "\"true\"")
                                    {
                                        boolTmp = true;

                                    }
                                    //檢查是否有因為加json文件打錯造成的字串錯誤(像是打錯字了)
                                    else if (nodeKeyVal.Value.ToString().ToLower() != "true" &&
                                        nodeKeyVal.Value.ToString().ToLower() != "false" &&
                                        nodeKeyVal.Value.ToString().ToLower() != "\"true\"" &&
                                        nodeKeyVal.Value.ToString().ToLower() != "\"false\"")
                                    {
                                        string errorStr = "boolean轉換出錯在資料類別為[" + classType.Name + "]的" + propertyName + "這個變數上,他若有ID則是ID為[" + datasArr[i].ID + "]的這個資料欄位可能打錯字打為:" + nodeKeyVal.Value.ToString();
                                        GlobalFuncs.SystemMsgAddWords(errorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                                        Debug.LogError(errorStr);
                                    }

                                    tmpProperty.SetValue(datasArr[i], boolTmp);
                                }
                                //用INT資料類達到布林資料類的效果
                                else
                                {
                                    // A non-string value is read as an int, so 0 gives false and
                                    // any other number gives true.
                                    tmpProperty.SetValue(datasArr[i], Convert.ToBoolean((int)nodeKeyVal.Value));
                                }

                            }
                            else if (tmpProperty.PropertyType == typeof(float))
                            {
                                tmpProperty.SetValue(datasArr[i], (float)nodeKeyVal.Value);
                            }
                            else if (tmpProperty.PropertyType == typeof(double))
                            {
                                tmpProperty.SetValue(datasArr[i], (double)nodeKeyVal.Value);
                            }
                            //幫 集合類型的資料 做插入
                            else if (tmpProperty.PropertyType == typeof(List<int>))
                            {
                                List<int> intList = new List<int>();

                                // A JSON array keeps its non-empty elements in order. Otherwise a
                                // string such as "1&2&3" becomes [1,2,3]. A value of 0 or "" gives
                                // an empty list.
                                if (nodeKeyVal.Value.IsArray == true)
                                {
                                    int intListLen = nodeKeyVal.Value.Count;
                                    for (int index = 0; index < intListLen; index++)
                                    {
                                        //如果是空白可能是打錯字元數量會不對
                                        if (nodeKeyVal.Value[index] != "")
                                        {
                                            intList.Add((int)nodeKeyVal.Value[index]);
                                        }
                                    }
                                    tmpProperty.SetValue(datasArr[i], intList);
                                }
                                else if (nodeKeyVal.Value != 0 && nodeKeyVal.Value != "")
                                {
                                    // Each part must parse as an integer. A part that does not,
                                    // such as the empty part in "1&&2", throws and is logged by
                                    // the catch.
                                    intList = ((string)nodeKeyVal.Value).Split('&').Select(int.Parse).ToList();
                                    tmpProperty.SetValue(datasArr[i], intList);
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[i], intList);
                                }

                            }
                            else if (tmpProperty.PropertyType == typeof(List<string>))
                            {
                                List<string> stringList = new List<string>();
                                // Works like List<int>: arrays keep non-empty elements, strings
                                // are split on '&', and 0 or "" gives an empty list.
                                if (nodeKeyVal.Value.IsArray == true)
                                {
                                    int stringListLen = nodeKeyVal.Value.Count;
                                    for (int index = 0; index < stringListLen; index++)
                                    {
                                        if (nodeKeyVal.Value[index].ToString() != "")
                                        {
                                            stringList.Add((string)nodeKeyVal.Value[index]);
                                        }
                                    }
                                    tmpProperty.SetValue(datasArr[i], stringList);
                                }
                                else if (nodeKeyVal.Value != 0 && nodeKeyVal.Value != "")
                                {
                                    stringList = ((string)nodeKeyVal.Value).Split('&').ToList();
                                    tmpProperty.SetValue(datasArr[i], stringList);
                                }
                                else
                                {
                                    tmpProperty.SetValue(datasArr[i], stringList);
                                }

                            }
                            //Dictionary類型做處理
                            else if (tmpProperty.PropertyType == typeof(Dictionary<int, int>))
                            {
                                Dictionary<int, int> intKeyValPair = new Dictionary<int, int>();
                                // Keys must parse as integers. A repeated key throws from
                                // Dictionary.Add and is logged by the catch.
                                foreach (KeyValuePair<string, JSONNode> subNodeKeyVal in nodeKeyVal.Value)
                                {
                                    intKeyValPair.Add(int.Parse(subNodeKeyVal.Key), (int)subNodeKeyVal.Value);
                                }
                                tmpProperty.SetValue(datasArr[i], intKeyValPair);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, int>))
                            {
                                Dictionary<string, int> intKeyValPair = new Dictionary<string, int>();
                                foreach (KeyValuePair<string, JSONNode> subNodeKeyVal in nodeKeyVal.Value)
                                {
                                    intKeyValPair.Add(subNodeKeyVal.Key, (int)subNodeKeyVal.Value);
                                }
                                tmpProperty.SetValue(datasArr[i], intKeyValPair);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, string>))
                            {
                                Dictionary<string, string> intKeyValPair = new Dictionary<string, string>();
                                foreach (KeyValuePair<string, JSONNode> subNodeKeyVal in nodeKeyVal.Value)
                                {
                                    intKeyValPair.Add(subNodeKeyVal.Key, (string)subNodeKeyVal.Value);
                                }
                                tmpProperty.SetValue(datasArr[i], intKeyValPair);
                            }
                            else if (tmpProperty.PropertyType == typeof(Dictionary<string, bool>))
                            {
                                Dictionary<string, bool> intKeyValPair = new Dictionary<string, bool>();
                                foreach (KeyValuePair<string, JSONNode> subNodeKeyVal in nodeKeyVal.Value)
                                {
                                    bool finalBoolVal0 = false;
                                    //轉為布林
                                    if (subNodeKeyVal.Value.ToString().ToLower() == "\"true\"")
                                    {
                                        finalBoolVal0 = true;

                                    }
                                    intKeyValPair.Add(subNodeKeyVal.Key, finalBoolVal0);
                                }
                                tmpProperty.SetValue(datasArr[i], intKeyValPair);
                            }

                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
                            {
                                // Reads the object shape written by recursionTheClassVarForSave
                                // for this type, one named field at a time. Properties not read
                                // here, such as ones added to the unit later, keep the values set
                                // by the unit's constructor.
                                List<PlayerHasEquipItemUnit> finalList = new List<PlayerHasEquipItemUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasEquipItemUnit playerHasEquipItemUnit = new PlayerHasEquipItemUnit();
                                    playerHasEquipItemUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasEquipItemUnit.LV = (int)nodeKeyVal.Value[index]["LV"];
                                    playerHasEquipItemUnit.Quality = (int)nodeKeyVal.Value[index]["Quality"];
                                    playerHasEquipItemUnit.Strength = (int)nodeKeyVal.Value[index]["Strength"];
                                    playerHasEquipItemUnit.Drive = (int)nodeKeyVal.Value[index]["Drive"];
                                    playerHasEquipItemUnit.Calculation = (int)nodeKeyVal.Value[index]["Calculation"];
                                    playerHasEquipItemUnit.Performance = (int)nodeKeyVal.Value[index]["Performance"];
                                    playerHasEquipItemUnit.Armor = (int)nodeKeyVal.Value[index]["Armor"];
                                    playerHasEquipItemUnit.Power = (int)nodeKeyVal.Value[index]["Power"];
                                    playerHasEquipItemUnit.Digit = (int)nodeKeyVal.Value[index]["Digit"];
                                    playerHasEquipItemUnit.Tech = (int)nodeKeyVal.Value[index]["Tech"];
                                    playerHasEquipItemUnit.ActionUnhide = (int)nodeKeyVal.Value[index]["ActionUnhide"];
                                    playerHasEquipItemUnit.CustomSkillList = new List<int>();
                                    playerHasEquipItemUnit.CustomPassiveSkillList = new List<int>();
                                    playerHasEquipItemUnit.ModifiedTime = (int)nodeKeyVal.Value[index]["ModifiedTime"];
                                    playerHasEquipItemUnit.Debuff = (int)nodeKeyVal.Value[index]["Debuff"];

                                    playerHasEquipItemUnit.Date = (string)nodeKeyVal.Value[index]["Date"];

                                    // Both skill lists were created empty just above, so each list
                                    // holds only the entries in this save and nothing more.
                                    int itemsInThisIndex = nodeKeyVal.Value[index]["CustomSkillList"].Count;
                                    for (int k = 0; k < itemsInThisIndex; k++)
                                    {
                                        int intOfCustomSkillList = (int)nodeKeyVal.Value[index]["CustomSkillList"][k];
                                        playerHasEquipItemUnit.CustomSkillList.Add(intOfCustomSkillList);
                                    }

                                    itemsInThisIndex = nodeKeyVal.Value[index]["CustomPassiveSkillList"].Count;
                                    for (int k = 0; k < itemsInThisIndex; k++)
                                    {
                                        int intOfCustomSkillList = (int)nodeKeyVal.Value[index]["CustomPassiveSkillList"][k];
                                        playerHasEquipItemUnit.CustomPassiveSkillList.Add(intOfCustomSkillList);
                                    }

                                    finalList.Add(playerHasEquipItemUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasChipUnit>))
                            {
                                List<PlayerHasChipUnit> finalList = new List<PlayerHasChipUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasChipUnit playerHasChipUnitUnit = new PlayerHasChipUnit();
                                    playerHasChipUnitUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasChipUnitUnit.InsertIndex = (int)nodeKeyVal.Value[index]["InsertIndex"];
                                    playerHasChipUnitUnit.Ammo = (int)nodeKeyVal.Value[index]["Ammo"];

                                    finalList.Add(playerHasChipUnitUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasJobUnit>))
                            {
                                List<PlayerHasJobUnit> finalList = new List<PlayerHasJobUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasJobUnit playerHasJobUnitUnit = new PlayerHasJobUnit();
                                    playerHasJobUnitUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasJobUnitUnit.GoodTime = (int)nodeKeyVal.Value[index]["GoodTime"];

                                    finalList.Add(playerHasJobUnitUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasShopUnit>))
                            {
                                List<PlayerHasShopUnit> finalList = new List<PlayerHasShopUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasShopUnit playerHasShopUnitUnit = new PlayerHasShopUnit();
                                    playerHasShopUnitUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasShopUnitUnit.Inventory = (int)nodeKeyVal.Value[index]["Inventory"];

                                    finalList.Add(playerHasShopUnitUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasExploreUnit>))
                            {
                                List<PlayerHasExploreUnit> finalList = new List<PlayerHasExploreUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasExploreUnit playerHasExploreUnitUnit = new PlayerHasExploreUnit();
                                    playerHasExploreUnitUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasExploreUnitUnit.EnterTime = (int)nodeKeyVal.Value[index]["EnterTime"];
                                    playerHasExploreUnitUnit.FinishTime = (int)nodeKeyVal.Value[index]["FinishTime"];
                                    playerHasExploreUnitUnit.NotFinishTime = (int)nodeKeyVal.Value[index]["NotFinishTime"];

                                    List<PlayerHasExploreNodesUnit> tmpList = new List<PlayerHasExploreNodesUnit>();
                                    // Explore units carry a nested node list, and each node
                                    // carries a nested list of chosen entries. All three levels
                                    // are rebuilt from the same nested JSON the saver wrote.
                                    int NodeSubJsonCount = nodeKeyVal.Value[index]["NodesList"].Count;
                                    for (int NodeSubIndex = 0; NodeSubIndex < NodeSubJsonCount; NodeSubIndex++)
                                    {
                                        PlayerHasExploreNodesUnit playerHasExploreNodesUnit = new PlayerHasExploreNodesUnit();
                                        playerHasExploreNodesUnit.NodeID = (int)nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["NodeID"];

                                        int ChosenDataJsonCount = nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["ChosenDataList"].Count;
                                        for (int ChosenDataSubIndex = 0; ChosenDataSubIndex < ChosenDataJsonCount; ChosenDataSubIndex++)
                                        {
                                            PlayerHasExploreNodesChosenDataUnit tmpChosenDataUnit0 = new PlayerHasExploreNodesChosenDataUnit();
                                            tmpChosenDataUnit0.Index = (int)nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["ChosenDataList"][ChosenDataSubIndex]["Index"];
                                            tmpChosenDataUnit0.EnterTime = (int)nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["ChosenDataList"][ChosenDataSubIndex]["EnterTime"];
                                            tmpChosenDataUnit0.PassedTime = (int)nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["ChosenDataList"][ChosenDataSubIndex]["PassedTime"];
                                            tmpChosenDataUnit0.NotPassedTime = (int)nodeKeyVal.Value[index]["NodesList"][NodeSubIndex]["ChosenDataList"][ChosenDataSubIndex]["NotPassedTime"];

                                            playerHasExploreNodesUnit.ChosenDataList.Add(tmpChosenDataUnit0);
                                        }

                                        tmpList.Add(playerHasExploreNodesUnit);
                                    }
                                    playerHasExploreUnitUnit.NodesList = tmpList;

                                    finalList.Add(playerHasExploreUnitUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasFightUnit>))
                            {
                                List<PlayerHasFightUnit> finalList = new List<PlayerHasFightUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasFightUnit playerHasFightUnitUnit = new PlayerHasFightUnit();
                                    playerHasFightUnitUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    playerHasFightUnitUnit.WinTime = (int)nodeKeyVal.Value[index]["WinTime"];
                                    playerHasFightUnitUnit.LoseTime = (int)nodeKeyVal.Value[index]["LoseTime"];
                                    playerHasFightUnitUnit.Time = (int)nodeKeyVal.Value[index]["Time"];

                                    finalList.Add(playerHasFightUnitUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            //List<PlayerHasBuffAndDeBuffListUnit>
                            else if (tmpProperty.PropertyType == typeof(List<PlayerHasBuffAndDeBuffListUnit>))
                            {
                                List<PlayerHasBuffAndDeBuffListUnit> finalList = new List<PlayerHasBuffAndDeBuffListUnit>();
                                int SubJsonCount = nodeKeyVal.Value.Count;
                                for (int index = 0; index < SubJsonCount; index++)
                                {
                                    PlayerHasBuffAndDeBuffListUnit playerHasBuffAndDeBuffListUnit = new PlayerHasBuffAndDeBuffListUnit();
                                    //有新舊判斷
                                    if (nodeKeyVal.Value[index]["ID"] != null)
                                    {
                                        playerHasBuffAndDeBuffListUnit.ID = (int)nodeKeyVal.Value[index]["ID"];
                                    }
                                    else
                                    {
                                        playerHasBuffAndDeBuffListUnit.ID = (int)nodeKeyVal.Value[index];
                                    }
                                    if (nodeKeyVal.Value[index]["LeftDay"] != null)
                                    {
                                        playerHasBuffAndDeBuffListUnit.LeftDay = (int)nodeKeyVal.Value[index]["LeftDay"];
                                    }
                                    finalList.Add(playerHasBuffAndDeBuffListUnit);
                                }

                                tmpProperty.SetValue(datasArr[i], finalList);
                            }
                            // Stops the search after the first property whose name matches the key
                            // exactly.
                            break;
                        }
                    }
                    catch (Exception e)
                    {

                        // The message includes the exception, the class name, the object's ID as
                        // read so far, and the property name. The loop then carries on with the
                        // next property.
                        string errorStr = e + "\nboolean轉換出錯在資料類別為[" + classType.Name + "],他若有ID則是ID為[" + datasArr[i].ID + "]的欄位裡的" + propertyName + "這個變數上的資料欄位可能打錯字";
                        Debug.LogError(errorStr);
                    }

                }
            }
        }
        return;
    }


    /// <summary>
    /// Writes json as plain text to the file, replacing any earlier contents because of
    /// FileMode.Create. No Base64 encoding is applied, unlike MySave.
    /// </summary>
    private void WriteToFile(string fileName, string json)
    {
        using (StreamWriter sw = new StreamWriter(new FileStream(GetFilePath(fileName), FileMode.Create)))
        {
            sw.Write(json);
        }
    }



    /// <summary>
    /// 只寫不讀 寫入自己的LOG
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="log"></param>
    public static void WriteLog(string fileName, string log)
    {
        // Logs are kept in a Logs folder directly under FILE_PATH, which is created first if it
        // does not exist.
        string tmp = SYSTEM_PARAMETER.FILE_PATH + "/Logs/" + fileName;
        DirectoryInfo directoryInfo = new DirectoryInfo(SYSTEM_PARAMETER.FILE_PATH + "/Logs/");
        directoryInfo.Create();
        FileInfo[] files = directoryInfo.GetFiles("*.file", SearchOption.TopDirectoryOnly);
        // Once there are more than 100 ".file" logs, it deletes files.Length − 99 of them, taken
        // from the start of the returned array. For example, with 105 files it deletes 6 and
        // leaves 99 before the new log is written.
        if (files.Length > 100)
        {
            for (int i = 0; i < files.Length - 100 + 1; i++)
            {
                files[i].Delete();
            }
        }
        // Uses ES3's default settings, not GlobalValues.GameValues.ESSettings, and stores the log
        // under the key fileName.
        ES3.Save(fileName, log, tmp);
    }

    /// <summary>
    /// 只讀不寫
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="isShowError"></param>
    /// <returns></returns>
    public static string ReadFromFile(string fileName, bool isShowError = true)
    {
        // Returns the file's plain text, or "" if it is missing. Passing isShowError as false
        // suppresses the warning.
        var filePath = GetFilePath(fileName);
        if (File.Exists(filePath))
        {
            using (StreamReader sr = new StreamReader(filePath))
            {
                return sr.ReadToEnd();
            }
        }
        else
        {
            if (isShowError == true)
            {
                Debug.LogWarning("file not found");
            }
            return "";
        }
    }


    /// <summary> 只讀不寫 打開加密存檔的主要函數
    /// MyLoadFile
    /// </summary>
    /// <param name="fileName"></param>
    public static string MyLoadFile(string fileName)
    {
        string readStr = "";
        // fileName is given without an extension. ".file" is tried first and ".json" second.
        string fileFullPath = GetFilePath(fileName + ".file");
        if (File.Exists(fileFullPath) == true)
        {

            string[] tmp = fileName.Split('/');

            // The key is the last path segment up to its first dot. For example,
            // "SaveFile/Save_auto" gives "Save_auto", which is the key Save used when writing that
            // file.
            string innerKey = tmp[tmp.Length - 1].Split('.')[0];
            try//加密過後的檔案讀取
            {
                // Undoes MySave: ES3 load with ESSettings, then two rounds of Base64 decoding back
                // to UTF-8 text.
                readStr = ES3.Load<string>(innerKey, fileFullPath, GlobalValues.GameValues.ESSettings);
                var data = System.Convert.FromBase64String(readStr);
                readStr = Encoding.UTF8.GetString(data);
                data = System.Convert.FromBase64String(readStr);
                readStr = Encoding.UTF8.GetString(data);
            }
            catch (Exception) //不行就有可能是原始檔案
            {
                try
                {
                    // If any step above throws, the file is read again with ESAESSettings, and the
                    // string is returned as stored with no Base64 decoding.
                    readStr = ES3.Load<string>(innerKey, fileFullPath, GlobalValues.GameValues.ESAESSettings);
                }
                catch (Exception) //出錯就印出檔名
                {
                    Debug.LogError(fileName);
                }

            }
            return readStr;
        }
        else if (File.Exists(GetFilePath(fileName + ".json")) == true)
        {
            // A .json file is read as plain text with no ES3 and no decoding.
            using (StreamReader sr = new StreamReader(GetFilePath(fileName + ".json")))
            {
                readStr = sr.ReadToEnd();
                return readStr;
            }
        }
        else
        {
            // Neither form exists, so "" is returned. Callers that parse the result receive an
            // empty string.
            Debug.LogWarning("[" + fileName + "]file not found");
            return readStr;
        }


    }

    /// <summary>
    /// 只讀不寫
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetFilePath(string fileName)
    {
        // Plain concatenation with no separator added, so any separator must already be part of
        // FILE_PATH or of fileName.
        return SYSTEM_PARAMETER.FILE_PATH + fileName;
    }


}
