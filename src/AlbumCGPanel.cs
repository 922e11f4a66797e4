/*
 * Builds the album CG list on top of the CreateListParent list builder, making one Hashtable per
 * entry of AlbumCGList. Each unit's thumbnail is the sprite whose key is the entry's base name
 * followed by _0. On every enable and every page change, updateNewData resets the item count and
 * then pushes the rebuilt rows to the units.
 */
using System.Collections;
using UnityEngine;

public class AlbumCGPanel : CreateListParent
{
   public override void Awake()
    {
        base.Awake();
    }
    private void initData()
    {
        commonInitData(GlobalValues.GameValues.AlbumCGList.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
        Hashtable data = new Hashtable();

        for (int i = 1; i <= GlobalValues.GameValues.AlbumCGList[index].Max; i++)
        {

        }

        data.Add("interactable", true);//預設都是BTN按下去會動
        data.Add("active_image_thumbnail", true);
        try
        {
            // The thumbnail key is the base name plus _0. A missing key throws; the error is
            // logged to the system message list and the console, and the unit gets no
            // image_thumbnail entry.
            data.Add("image_thumbnail", GlobalValues.GameObjs.SprResLoadDic[GlobalValues.GameValues.AlbumCGList[index].Name + "_0"]);
        }
        catch(System.Exception e)
        {
            string msg = e.ToString() + "no this image in Dict:"+ GlobalValues.GameValues.AlbumCGList[index].Name+"_0";
            GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg);
        }

        unit_lists_data.Add(data);
    }
    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable data = new Hashtable();
        // Slots beyond the data count get a hidden unit unless is_show_the_no_data_unit is set.
        if(!is_show_the_no_data_unit)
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
