/*
 * Builds the per-slot display data for the save list in the same way as the load panel. It appends
 * one Hashtable per index to unit_lists_data from SaveFileJSONNodeArr and the slot's thumbnail.
 * Unlike the load list, empty slots show the no-data image and stay interactable so a new save can
 * be written there. The auto slot at index 0 is never interactable. The list is rebuilt on enable
 * and on page changes, and the page is shared through LastTimeSavePanelPage.
 */
using System.Collections;
using UnityEngine;

public class SavePanel : CreateListParent
{
    public override void Awake() //初始化
    {
        base.Awake();
    }

    //根據需要創建的物件數量,決定緩存區資料大小
    private void initData()
    {
        commonInitData(150);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable obj = new Hashtable();
        string date = "";
        //先讀入是否顯示有無資料
        if (GlobalValues.GameValues.SaveFileJSONNodeArr[index] != null)
        {
            //結局縮圖
            if (GlobalValues.GameValues.SaveFileJSONNodeArr[index]["IsAfterFinish"].AsBool)
            {
                obj.Add("active_image_afterfinish", true);
            }
            else
            {
                obj.Add("active_image_afterfinish", false);
            }

            //讀取日期
            date = GlobalValues.GameValues.SaveFileJSONNodeArr[index]["Date"];
            obj.Add("TextmeshNotChangeFont_name", date);
            obj.Add("active_TextmeshNotChangeFont_name", true);
            //底圖
            obj.Add("active_Image_TextBase", true);
            obj.Add("active_Image_NoData", false);
            //讀取圖檔
            string saveIndex = "Save_" + (index - 1);
            // Index 0 maps to Save_auto.jpg and index n to Save_(n-1).jpg. A null image falls back
            // to a transparent 1x1 sprite.
            if (index == 0)
            {
                saveIndex = "Save_auto";
            }

            Texture2D texture =
                GlobalFuncs.LoadPNG(DataManager.GetFilePath("SaveFile/Images/" + saveIndex + ".jpg"));
            if (texture != null)
            {
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                    new Vector2(.5f, .5f),
                    100f);
                obj.Add("image_thumbnail", sprite);
            }
            else
            {
                obj.Add("image_thumbnail", GlobalValues.GameObjs.SprResLoadDic["transparent1x1"]);
            }
        }
        else //沒資料
        {
            obj.Add("active_image_afterfinish", false);
            obj.Add("image_thumbnail", GlobalValues.GameObjs.SprResLoadDic["transparent1x1"]);
            obj.Add("active_TextmeshNotChangeFont_name", false);
            obj.Add("active_Image_TextBase", false);
            obj.Add("active_Image_NoData", true);
        }

        //讀取存檔編號
        string str = "";
        // The display number is the file number padded to three digits: index 2 shows 001 and
        // index 50 shows 049. Index 0 ends up as AUTO.
        if (index is > 0 and <= 10)
        {
            str = "00" + (index - 1);
        }
        else if (index is <= 100 and > 10)
        {
            str = "0" + (index - 1);
        }
        else
        {
            str = index - 1 + "";
        }

        string currentIndex = str;
        if (index == 0)
        {
            currentIndex = "AUTO";
        }

        obj.Add("TextmeshNotChangeFont_number", currentIndex);
        //auto不能覆蓋
        if (index == 0)
        {
            // Only the auto slot is locked. Every other slot, with or without data, accepts a
            // save.
            obj.Add("Interactable", false);
        }
        else
        {
            obj.Add("Interactable", true);
        }

        //add到後台去
        unit_lists_data.Add(obj);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable obj = new Hashtable();
        if (!is_show_the_no_data_unit)
        {
            // Entries beyond the real data are hidden unless is_show_the_no_data_unit is set.
            obj.Add("activeAll", false);
        }

        unit_lists_data.Add(obj);
    }

    protected override void OnEnable()
    {
        // Data is built before base.OnEnable runs, and built again if a remembered page is
        // restored below.
        updateNewData();

        base.OnEnable();
        
        //當有上次紀錄的頁數時,要回到上次尚未加入的save檔案
        if (GlobalValues.GameValues.LastTimeSavePanelPage != 0)
        {
            pageNowNumber = GlobalValues.GameValues.LastTimeSavePanelPage;
            WhenPageChangeDo();
        }        
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    /// <summary>
    /// Storing the page on disable lets the next enable of either panel reopen at that page.
    /// </summary>
    private void OnDisable()
    {
        //關閉時取得頁數
        GlobalValues.GameValues.LastTimeSavePanelPage = pageNowNumber;
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
