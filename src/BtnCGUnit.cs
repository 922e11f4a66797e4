/*
 * Button for one album CG thumbnail. Start caches the button's Button component, the CG panel and
 * the album UIView. OnBtn maps the button to an AlbumCGList index, stores that entry as
 * NowCGSliderShowData and shows the slider panel, which reads that entry. Hovering over a locked
 * (non-interactable) button shows a localized unlock-condition tip for the same entry.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

public class BtnCGUnit : MouseOverTipEvent
{
    private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    public bool isFromStartMenu = false;
    private int thisBtnIndex;
    private int onePageNumber = 1;
    private int pageBtnIndex;
    private AlbumCGPanel Panel;
    private Button thisBtn;
    private UIView panelUIView;
    private void Start()
    {
        thisBtn = this.CachedGameObject().GetComponent<Button>();

        Panel = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelCG].GetComponent<AlbumCGPanel>();
        if (Panel.is_custom && Panel.is_page)
        {
            // In paged custom mode the slot's position within custom_create_units does not change,
            // so it is found once here.
            pageBtnIndex = System.Array.IndexOf<GameObject>(Panel.custom_create_units, this.CachedGameObject());
        }
        panelUIView = GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].GetComponent<UIView>();
    }

    public void OnBtn()
    {
        if (Panel.is_custom && Panel.is_page)
        {
            // Global index = slot + slots per page × (page − 1). For example, slot 2 with 6 slots
            // on page 3 gives 2 + 6×2 = 14. In other modes the sibling index is used directly.
            thisBtnIndex = pageBtnIndex + Panel.custom_create_units.Length * (Panel.GetNowPage() - 1);
        }
        else
        {
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        }

        GlobalValues.GameValues.NowCGSliderShowData = GlobalValues.GameValues.AlbumCGList[thisBtnIndex];
        GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].SetActive(true);
        GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].GetComponent<UIView>().Show(false);
    }

    public override void OnMouseEnter()
    {
        // Shows a tip only for locked buttons, and only while the album view is neither hiding nor
        // hidden and the panel is active.
        if (!thisBtn.interactable && !panelUIView.IsHiding && !panelUIView.IsHidden && Panel.gameObject.activeInHierarchy)
        {
            if (Panel.is_custom && Panel.is_page)
            {
                thisBtnIndex = pageBtnIndex + Panel.custom_create_units.Length * (Panel.GetNowPage() - 1);
            }
            else
            {
                thisBtnIndex = this.CachedTransform().GetSiblingIndex();
            }

            // The tip key is AlbumCG_Condition_ followed by the upper-cased base name.
            content = GlobalFuncs.GetLangText("AlbumInfo", "AlbumCG_Condition_" + GlobalValues.GameValues.AlbumCGList[thisBtnIndex].Name.ToUpper());
            base.OnMouseEnter();
        }
    }
}
