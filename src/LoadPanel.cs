/*
 * Builds the per-slot display data for the load list. Each call of commonDealDataInfor appends one
 * Hashtable to unit_lists_data, describing the slot at that index from
 * GlobalValues.GameValues.SaveFileJSONNodeArr and the thumbnail on disk. Slots without save data
 * are made non-interactable, so only existing saves can be picked. The list is rebuilt on enable
 * and on every page change. The current page is kept in LastTimeSavePanelPage, which the save
 * panel and slot buttons share.
 */
using System.Collections;
using UnityEngine;

public class LoadPanel : CreateListParent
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
            obj.Add("active_Image_TextBase", true);
            obj.Add("active_Image_NoData", false);
            obj.Add("Interactable", true);
            //讀取圖檔
            string saveIndex = "Save_" + (index - 1);
            // The thumbnail follows the save file naming: index 0 loads Save_auto.jpg and index 4
            // loads Save_3.jpg. When LoadPNG returns null, a transparent 1x1 sprite is used
            // instead.
            if (index == 0)
            {
                saveIndex = "Save_auto";
            }

            Texture2D texture =
                GlobalFuncs.LoadPNG(DataManager.GetFilePath("SaveFile/Images/" + saveIndex + ".jpg"));
            if (texture != null)
            {
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
                    new Vector2(.5f, .5f), 100f);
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
            obj.Add("active_Image_NoData", false);
            obj.Add("active_Image_TextBase", false);
            obj.Add("Interactable", false);
        }

        //讀取存檔編號
        string str = "";
        // The file number is zero-padded to three digits: index 1 shows 000, index 11 shows 010
        // and index 101 shows 100. Index 0 falls through to the else branch and is then replaced
        // by AUTO.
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

        unit_lists_data.Add(obj);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable obj = new Hashtable();
        // Filler entries past the real data are hidden with activeAll false. When
        // is_show_the_no_data_unit is set, an empty entry is added instead.
        if (!is_show_the_no_data_unit)
        {
            obj.Add("activeAll", false);
        }

        unit_lists_data.Add(obj);
    }

    protected override void OnEnable()
    {
        updateNewData();

        base.OnEnable();

        //當有上次紀錄的頁數時,要回到上次尚未加入的save檔案
        if (GlobalValues.GameValues.LastTimeSavePanelPage != 0)
        {
            // A stored page of 0 means no page is remembered. Otherwise the page is restored and
            // the list is rebuilt for it after the base setup.
            pageNowNumber = GlobalValues.GameValues.LastTimeSavePanelPage;
            WhenPageChangeDo();
        }
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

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
