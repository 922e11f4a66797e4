/*
 * Building one sets a PlayerData attribute by reflection and shifts its base property by the same
 * difference. The base name is the enum name minus its last four characters: if AtkBase is 10 and
 * is set to 15, Atk also gains 5.
 */
using UnityEngine;
using System;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;

//設定屬性(基礎)
public class SetAttrBase
{
    public SetAttrBase(ATTR_BASE_ENUM attrBaseType, int value)
    {
        var keyStr = Enum.GetName(typeof(ATTR_BASE_ENUM), (int)attrBaseType);
        //計算差異值
        var diff = value - (int)typeof(PlayerData).GetProperty(keyStr).GetValue(GameValues.PlayerData);

        //設定附屬值
        var BaseValueStr = keyStr.Substring(0, keyStr.Length - 4);
        var BaseValue = (int)typeof(PlayerData).GetProperty(BaseValueStr).GetValue(GameValues.PlayerData);
        typeof(PlayerData).GetProperty(BaseValueStr).SetValue(GameValues.PlayerData, BaseValue + diff);

        //將數值Set回對應的GameValues.PlayerData屬性
        typeof(PlayerData).GetProperty(keyStr).SetValue(GameValues.PlayerData, value);
    }
}
