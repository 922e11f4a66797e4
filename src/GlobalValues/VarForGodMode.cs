/*
 * Names the types a GodMode tool works with, plus member names it should hide from the player
 * panel or refuse to set. The entries are plain name strings, so they have to be edited by hand
 * when a member is renamed.
 */
using System;

namespace GlobalValues
{
    public class VarForGodMode
    {
        /// <summary>
        /// PlayerData plus three parameter types.
        /// </summary>
        public static Type[] ClassType = new Type[]{ typeof(PlayerData), typeof(JOB_PARAMETER), typeof(EQUIPMENT_PARAMETER), typeof(INVENTION_PARAMETER)};

        // 不要顯示在PlayerPanel的變數(PlayerData)
        public static string[] NotShowInPlayerPanel = new string[]
        {
            // 所有職業、發明
            "Note","ID", "Lang_Description", "Lang_Name", "DevelopLV", "HasIdeaList",
        };
        
        // 不可透過GodMode Tool設定的變數
        public static string[] CanNotSetVarArr = new string[]
        {
            // PlayerData
            "SetActiveDict",
            "LeftActionTime",
            "Date",
            
            // 所有職業、發明
            "ID",
            "Lang_Description",
            "Lang_Name",
            "ITEM_FIRST_ID_NUMBER_IS_EQUIPEMNT",
            "DevelopLV",
            "HasIdeaList",
            "CountdownAVGTurnDict",
            "Note"
        };
    }
}
