/*
 * Album panel that lists either AVG memories or spine scenes, chosen by isAVG, using the
 * CreateListParent list builder. Each unit's thumbnail is looked up by a lowercased name in the
 * global sprite dictionary. A missing sprite is logged and the unit gets a null image. The list is
 * rebuilt on each enable and each page change.
 */
using System.Collections;
using UnityEngine;

public class AlbumMemoryPanel : CreateListParent
{
    /// <summary>
    /// True lists AlbumMemoryDataArr and false lists AllAlbumSpineList; the choice also sets the
    /// unit count.
    /// </summary>
    public bool isAVG = true;
    public override void Awake()
    {
        base.Awake();
    }
    private void initData()
    {
        if (isAVG)
        {
            commonInitData(GlobalValues.GameValues.AlbumMemoryDataArr.Length);
        }
        else
        {
            commonInitData(GlobalValues.GameValues.AllAlbumSpineList.Count);
            
        }
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable data = new Hashtable();

       

        data.Add("interactable", true);//預設都是BTN按下去會動
        data.Add("active_image_thumbnail", true);

        // The memory array is read only when isAVG is true; otherwise the spine list supplies
        // the name.
        string spriteName = isAVG ? GlobalValues.GameValues.AlbumMemoryDataArr[index].FileName.ToLower() : null;
        if(!isAVG)
        {
            // Spine thumbnails use the lowercased spine name plus _0, so the name Abc gives the
            // key abc_0.
            spriteName = GlobalValues.GameValues.AllAlbumSpineList[index].ToLower()+"_0";
        }
        Sprite tempSpr = null;
        // The ContainsKey check keeps a missing sprite from throwing. The unit still gets an
        // image_thumbnail entry, which is null in that case.
        if (GlobalValues.GameObjs.SprResLoadDic.ContainsKey(spriteName))
        {
            tempSpr = GlobalValues.GameObjs.SprResLoadDic[spriteName];
        }
        else
        {
            GlobalFuncs.ErrorLog("Addressable SprRes ha no this Image:[" + spriteName + "]");
        }
        data.Add("image_thumbnail", tempSpr);

        unit_lists_data.Add(data);
    }
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable data = new Hashtable();
        if (!is_show_the_no_data_unit)
        {
            data.Add("activeAll", false);
        }

        unit_lists_data.Add(data);
    }

    protected override void OnEnable()
    {
        updateNewData();

        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }
    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
