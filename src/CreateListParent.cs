/*
 * Builds a UI list of cloned prefab units under list_group_obj, fills each unit from a Hashtable
 * of key/value pairs, and pages between groups of units. commonInitData resets unit_lists_data and
 * calls the overridable commonDealDataInfor once per data index. setAllData then runs
 * createUnitList on whatever that list holds: it clones missing units through createUnits, hides
 * surplus ones, writes each Hashtable into its unit with assignUnitUnitValues and sizes the
 * content for a ScrollRect. Awake must run first, because it measures the prefab and list
 * rectangles that the layout math uses. Paging state lives in pages and pageNowNumber; PageBtn
 * changes it and OnEnable redraws it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 生成長條狀清單
/// 1.透過 list_type 選擇排列方式是 Grid 還是 InLine
/// 2.透過 list_direct 決定排列到清單的方向
/// 3.透過 init_pos 決定第一個內容物的初始位置
/// 4.透過 grid_distance_x 決定 Grid 模式時,內容物在 x 方向的距離
/// 5.透過 grid_distance_y 決定 Grid 模式時,內容物在 y 方向的距離
/// 6.透過 one_row_nums 決定 Grid 模式時,一列內容物最多有多少格
/// 7.透過 one_page_rows 決定 Grid 模式時,一頁內容物最多有多少列
/// 8.透過 page_direct 決定換頁時新的一頁生成在舊的一頁的右側/下方
/// </summary>

public class CreateListParent : MyMonoBehaviour {

    #region 全域變數

    /// <summary>
    /// 是否不計較腳色的Active狀態
    /// 使用於有些物件預設狀態為 Inactive 時,但指派時仍會指派到
    /// </summary>
    public bool IsNotCareActive = false;

    /// <summary>
    /// 是否只使用此 Class 的函式功能
    /// </summary>
    public bool IsJustUseTheClassFunction = false;

    #region 使用自訂Prefab清單

    /// <summary>
    /// 是否為使用者自訂的 Prefab 清單
    /// </summary>
    public bool is_custom = false;

    /// <summary>
    /// 設定自訂的 Prefab 清單
    /// </summary>
    public GameObject[] custom_create_units;

    #region 頁碼

    /// <summary>
    /// 是否有多個頁面顯示
    /// 此狀態設為 true 時,一個頁面只能顯示 custom_create_units 長度的 Prefab
    /// </summary>
    public bool is_page = false;

    /// <summary>
    /// 整個頁碼物件
    /// </summary>
    public GameObject group_pages_obj;

    /// <summary>
    /// 「左」換頁按鈕
    /// </summary>
    public GameObject btn_left_obj;

    /// <summary>
    /// 「右」換頁按鈕
    /// </summary>
    public GameObject btn_right_obj;

    /// <summary>
    /// 目前在第幾頁的物件
    /// </summary>
    public GameObject text_pageNow_obj;

    /// <summary>
    /// 最大頁數的物件
    /// </summary>
    public GameObject text_pageMax_obj;

    /// <summary>
    /// 目前在第幾頁
    /// </summary>
    public int pageNowNumber { get
        {
            // The getter returns the stored value. Every assignment goes through the setter below,
            // which clamps the value to 1..pages and then refreshes the page buttons and the
            // current-page text, so assigning also needs btn_left_obj, btn_right_obj and
            // text_pageNow_obj to be set.
            return _pageNowNumber;
        } set
        {
            // 設置新的值
            if (value <= 0)
            {
                // First clamping pass. With pages = 3, assigning 0 stores 1, assigning 5 stores 3
                // and assigning 2 stores 2.
                _pageNowNumber = 1;
            }
            else if(value > pages)
            {
                _pageNowNumber = pages;
            }
            else
            {
                _pageNowNumber = value;
            }

            // 使用 setter 阻擋不合法的值
            if (_pageNowNumber <= 0)
            {
                // The second pass matters when pages is below 1. Assigning 1 with pages = 0 makes
                // the first pass store 0, and this check raises it back to 1, so the stored page
                // is never below 1.
                _pageNowNumber = 1;
            }
            else if (_pageNowNumber > pages)
            {
                _pageNowNumber = pages;
            }

            // Button state follows the clamped page. On page 1, left is off and right is on only
            // when there is more than one page. On the last page, right is off. Between them, both
            // are on. With pages = 1, both end up off.
            if ( pageNowNumber <= 1)
            {
                btn_left_obj.GetComponent<Button>().interactable = false;
                if (pages == 1)
                {
                    btn_right_obj.GetComponent<Button>().interactable = false;
                }
                else
                {
                    btn_right_obj.GetComponent<Button>().interactable = true;
                }
            }
            else if (pageNowNumber >= pages)
            {
                if(pages == 1)
                {
                    btn_left_obj.GetComponent<Button>().interactable = false;
                }
                else
                {
                    btn_left_obj.GetComponent<Button>().interactable = true;
                }
                btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                btn_left_obj.GetComponent<Button>().interactable = true;
                btn_right_obj.GetComponent<Button>().interactable = true;
            }
            // Only the current-page text is refreshed here; text_pageMax_obj is written in
            // OnEnable.
            text_pageNow_obj.GetComponent<TMPro.TextMeshProUGUI>().text = pageNowNumber.ToString();
        }
    }

    /// <summary>
    /// pageNowNumber 的 backing field
    /// </summary>
    private int _pageNowNumber = 1;

    /// <summary>
    /// 是否要不隱藏所有頁面
    /// 若該參數設為 true
    /// 則清單化時將不會隱藏所有頁面
    /// 若該參數設為 false
    /// 則清單化時將會隱藏所有頁面
    /// </summary>
    public bool isShowAllPage = false;

    #endregion

    #endregion

    #region 清單排列方式
    /// <summary>
    /// 「暫無資料」用的 Prefab
    /// </summary>
    public bool is_show_the_no_data_unit = false;
    /// <summary>
    /// The prefab that createUnits clones for each missing list item. Awake reads its RectTransform
    /// size into unit_width and unit_height, and addPerfabUnitScript and delPerfabUnitScript add
    /// and then remove components on it around the cloning.
    /// </summary>
    public GameObject create_unit;

    /// <summary>
    /// Grid 時,列之間的X距離
    /// </summary>
    public float grid_distance_x;

    /// <summary>
    /// 清單方向為 Grid 時,row 之間的 Y 距離
    /// </summary>
    public float grid_distance_y;

    /// <summary>
    /// Grid 模式傾斜時的額外 X 距離
    /// </summary>
    public float leaning_dis_x = 0;
    /// <summary>
    /// Grid 模式傾斜時的額外 Y 距離
    /// </summary>
    public float leaning_dis_y = 0;


    /// <summary>
    /// Grid 時,一列最多可以長多大
    /// </summary>
    public int one_row_nums = 0;

    /// <summary>
    /// Grid 時,一頁最多可以有幾排
    /// </summary>
    public int one_page_rows = 0;

    /// <summary>
    /// 存放分頁資料的 GameObject 清單
    /// </summary>
    private List<GameObject> page_obj_list;

    /// <summary>
    /// Gap between consecutive page_obj containers when pages run to the right. It is used both in
    /// the total content width and in each page's anchored x position.
    /// </summary>
    public float page_distance_x;

    public float page_distance_y;

    /// <summary>
    /// 存放目前頁面的寬
    /// </summary>
    private float one_page_width = 0;

    /// <summary>
    /// 存放目前頁面的高
    /// </summary>
    private float one_page_height = 0;

    /// <summary>
    /// 為了集中整個製造清單物件的 Component
    /// </summary>
    public GameObject list_group_obj;

    #endregion

    #region 創造物件用 Script 的資料有關
    /// <summary>
    /// Only Button units get the on_btn_script components and, when isAutoAddListener is on, the
    /// listener messages sent in createUnits.
    /// </summary>
    public UnitType unit_type = UnitType.Button;

    /// <summary>
    /// Chooses which argument array createUnits sends to each new unit's addListener method; Etc
    /// sends nothing.
    /// </summary>
    public BtnType btn_type = BtnType.ChangePanel;

    //是否自動讓新生成的物件增加 Listener
    public bool isAutoAddListener = false;

    /// <summary>
    /// Sent as the single addListener argument when btn_type is Mydata. It stays null unless a
    /// subclass assigns it.
    /// </summary>
    protected object myData = null;

    /// <summary>
    /// Each TextAsset's name is used as a component type name. That component is added to
    /// create_unit before cloning and removed again after the list is built.
    /// </summary>
    public TextAsset[] on_btn_script;

    /// <summary>
    /// Passed to each new Button unit through the setAddLongPressFunc message, before
    /// sendSetLongPress is sent.
    /// </summary>
    public bool is_add_long_press_func = false;

    public TextAsset[] msg_on_btn_script;
    #endregion

    #region 創造物件用 ScrollRect 的資料有關
    /// <summary>
    /// 生成 ScrollRect 清單
    /// </summary>
    public enum IsScrollRect { Yes, No };

    /// <summary>
    /// 已有集成好 ScrollRect，直接指派 ScrollRect 的物件的GameOject
    /// </summary>
    public GameObject scroll_rect_obj;

    /// <summary>
    /// 設定 ScrollRect 是否有 Horizontal
    /// </summary>
    public bool scroll_rect_horizontal;

    /// <summary>
    /// Copied into ScrollRect.vertical, together with scroll_rect_horizontal into horizontal, when
    /// scroll_rect_obj is set and after the content size has been computed.
    /// </summary>
    public bool scroll_rect_vertical;
    #endregion

    #region 創造物件用 threshold 的資料有關

    /// <summary>
    /// 生成單位之間間隔
    /// </summary>
    protected float unit_distance = 0f;

    /// <summary>
    /// Grid 模式下，清單用九宮格的方式，開始定位第一個生成物件的位置
    /// </summary>
    public UnityEngine.Vector2 init_pos = new UnityEngine.Vector2(0, 0);

    /// <summary>
    /// Count of Hashtables in unit_lists_data at the start of createUnitList. It decides how many
    /// units are shown, created or hidden.
    /// </summary>
    protected int list_data_count;

    /// <summary>
    /// One Hashtable per list item. commonInitData recreates it empty, and createUnitList hands
    /// entry i to unit i.
    /// </summary>
    protected List<Hashtable> unit_lists_data;

    /// <summary>
    /// 清單裡目前有幾個孩子物件
    /// </summary>
    protected int nowChildCounts = 0;

    
    /// <summary>
    /// 清單中有幾個子元素(自動計算求得)
    /// </summary>
    private int unit_list_nums = 0;
    /// <summary>
    /// 用於有滑動功能的清單
    /// 畫面中最多只會顯示多少子元素
    /// </summary>
    private int unit_list_display_nums = 0;

    /// <summary>
    /// 子元素物件寬度
    /// </summary>
    private float unit_width = 0;

    /// <summary>
    /// 子元素物件高度
    /// </summary>
    private float unit_height = 0;

    /// <summary>
    /// 目前 threshold 的最後一筆在第幾個位置
    /// </summary>
    private int display_unit_last_index = 0;

    /// <summary>
    /// 最初的 list_group 物件位置
    /// </summary>
    private Vector2 list_group_oPos;
    /// <summary>
    /// World position of list_group_obj recorded in Awake. OnEnable puts the group back here,
    /// undoing the horizontal shifts that PageBtn applies on page changes.
    /// </summary>
    private Vector3 list_group_obj_o_position;

    #endregion

    #endregion

    #region 使用者可以更改的類別
    #region VVVVVVVVVVVced類別VVVVVVVVVVVV
    /// <summary>
    /// InLine places units one after another along list_direct. Grid places them in rows and
    /// columns, optionally split into page_obj containers.
    /// </summary>
    public enum ListType
    {
        InLine,
        Grid
    }

    /// <summary>
    /// 按鈕按下後的行為類型
    /// </summary>
    public enum BtnType
    {
        /// <summary>
        /// ChangePanel and MsgBox both send want_data, panel_dis and panel_act from
        /// change_panel_values to addListener; MsgBox adds msg_values as a fourth element.
        /// </summary>
        ChangePanel,
        MsgBox,
        Mydata,
        Etc
    }

    /// <summary>
    /// 生成單位的類型
    /// </summary>
    public enum UnitType
    {
        Button,
        Image
    }

    /// <summary>
    /// 清單方向
    /// </summary>
    public ListType list_type = ListType.Grid;

    /// <summary>
    /// 遇到清單類型為 Grid 情況的換頁方向
    /// </summary>
    public GlobalValues.GeneralValues.Direct_ENUM page_direct = GlobalValues.GeneralValues.Direct_ENUM.right;

    /// <summary>
    /// Direction in which InLine units follow each other. In Awake it also decides whether
    /// unit_distance uses the unit height (up/down) or the unit width (left/right).
    /// </summary>
    public GlobalValues.GeneralValues.Direct_ENUM list_direct = GlobalValues.GeneralValues.Direct_ENUM.down;

    /// <summary>
    /// 每個生成單位之間相距多少(不包含單位本身寬/高度)
    /// </summary>
    public float delta_dis = 20f;


    /// <summary>
    /// 自訂預設顯示值
    /// </summary>
    public ChangePanelCtrlValues change_panel_values = new ChangePanelCtrlValues();

    /// <summary>
    /// 自訂錯誤訊息值
    /// </summary>
    public MsgBoxCtrlValues msg_values = new MsgBoxCtrlValues();
    #endregion
    #endregion

    #region 預設參數
    /// <summary>
    /// 是否生成 ScrollRect 清單
    /// </summary>
    public IsScrollRect is_scroll_rect = IsScrollRect.No;

    #region 有切分頁功能

    /// <summary>
    /// 清單共會被分成多少頁面
    /// </summary>
    protected int pages = 1;

    #endregion

    /// <summary>
    /// 整個 ScrollRect 的寬度
    /// </summary>
    protected float list_width = 640;

    /// <summary>
    /// 整個 ScrollRect 的高度
    /// </summary>
    protected float list_height = 880;

    /// <summary>
    /// Extra width added to the computed content size in every layout case of createUnitList;
    /// delta_scroll_rect_height does the same for the height.
    /// </summary>
    public float delta_scroll_rect_width = 0;

    public float delta_scroll_rect_height = 0;

    /// <summary>
    /// 清單裡所有的 Unit
    /// </summary>
    private List<GameObject> units = new List<GameObject>();
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public virtual void Awake()
    {
        // IsJustUseTheClassFunction skips all setup here, leaving sizes, paging and button
        // listeners untouched for callers that only use helper methods such as
        // assignUnitUnitValues.
        if (!IsJustUseTheClassFunction)
        {
            // 自訂清單則不在這邊顯示清單，僅提供換頁功能
            if (!is_custom)
            {
                // Custom lists reuse custom_create_units and never build or lay out clones, so
                // only non-custom lists need these measurements.
                list_group_obj_o_position = list_group_obj.transform.position;
                // 取得原 Prefab 物件(unit)的長寬
                RectTransform unit_rt = create_unit.GetComponent<RectTransform>();
                unit_width = unit_rt.rect.width;
                unit_height = unit_rt.rect.height;

                // 取得整個清單的長寬
                RectTransform group_list_rt = list_group_obj.GetComponent<RectTransform>();
                list_width = group_list_rt.rect.width;
                list_height = group_list_rt.rect.height;
                list_group_oPos = group_list_rt.anchoredPosition;

                // Worked example for a vertical list: list_height 880, init_pos.y -60, unit_height
                // 100 and delta_dis 20 give unit_distance 120. Then (880 - (60 - 50)) / 120 = 7.25
                // floors to 7 visible units, the last visible index is 6, and unit_list_nums is
                // 21. Horizontal lists set only unit_distance.
                if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.down || list_direct == GlobalValues.GeneralValues.Direct_ENUM.up)
                {
                    // unit 與 unit 之間相隔的距離 (垂直方向)
                    unit_distance = unit_height + delta_dis;

                    // 清單中最多能放幾個子元素物件 (垂直方向)
                    unit_list_display_nums = Mathf.FloorToInt((list_height - (Mathf.Abs(init_pos.y) - (unit_height / 2))) / unit_distance);

                    // ListCloneParent 要看的 ViewPort 是從下方元素開始看起，而非物件中心
                    display_unit_last_index = unit_list_display_nums - 1;

                    // 清單中需要幾個子元素物件 (垂直方向)
                    unit_list_nums = unit_list_display_nums * 3;
                }
                else if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.left || list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    // unit 與 unit 之間相隔的距離 (水平方向)
                    unit_distance = unit_width + delta_dis;
                }

                #region 指定是否具有 Grid 切分功能
                // page_obj_list exists only when one_row_nums and one_page_rows are both non-zero.
                // createUnits and createUnitList touch it only under that same condition.
                if (list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0)
                {
                    page_obj_list = new List<GameObject>();
                }
                #endregion
            }

            //物件含有 btn_left_obj 物件時,替他增加 listener
            if (btn_left_obj != null && btn_left_obj.GetComponent<Button>() != null)
            {
                // The left button starts non-interactable because the list opens on page 1. Both
                // lambdas route to PageBtn with a fixed direction.
                UnityAction action = () => { PageBtn(GlobalValues.GeneralValues.Direct_ENUM.left); };
                btn_left_obj.GetComponent<Button>().onClick.AddListener(action);
                btn_left_obj.GetComponent<Button>().interactable = false;
            }

            //物件含有 btn_right_obj 物件時,替他增加 listener
            if (btn_right_obj != null && btn_right_obj.GetComponent<Button>() != null)
            {
                // The right button keeps its current interactable state here; the pageNowNumber
                // setter and OnEnable set it later.
                UnityAction action = () => { PageBtn(GlobalValues.GeneralValues.Direct_ENUM.right); };
                btn_right_obj.GetComponent<Button>().onClick.AddListener(action);
            }
        }
    }

    /// <summary>
    /// Makes sure create_unit carries every component named in on_btn_script before cloning, so
    /// each Instantiate copy inherits them. Names already present on the prefab are skipped, and
    /// the type is resolved from the plain name with Type.GetType.
    /// </summary>
    private void addPerfabUnitScript()
    {
        if (unit_type == UnitType.Button)
        {
            for (int i = 0; i < on_btn_script.Length; i++)
            {
                string script_name = on_btn_script[i].name;

                if (create_unit.GetComponent(script_name) == null)
                {
                    Type t = Type.GetType(script_name);
                    create_unit.AddComponent(t);
                }
            }
        }
    }

    /// <summary>
    /// 自動創造/找尋 Unit GameObject
    /// </summary>
    public void setAllData()
    {
        // Entry point once unit_lists_data is filled. It forwards the fields measured in Awake to
        // createUnitList.
        createUnitList(list_direct, delta_dis, unit_distance, init_pos, list_width, list_height, create_unit);
    }

    /// <summary>
    /// 依次拋棄 unit_unit_datas 資料，指派給本來的創造物件(UI)
    /// </summary>
    /// <param name="unit_unit">本來的創造物件(UI)(要指派資料給他的地方)</param>
    /// <param name="unit_unit_datas">指派到 unit_unit 的資料</param>
    public void assignUnitUnitValues(GameObject unit_unit, Hashtable unit_unit_datas)
    {
        // The text before the first '_' in each key is its kind, compared case-insensitively. Most
        // kinds look up a child whose name equals the whole key, so "text_title" writes to the
        // Text on child "text_title". textColor, textMeshColor, visible, active and color instead
        // strip "kind_" and find the rest, so "textColor_title" colours child "title". A key
        // without '_' is its own kind.
        foreach (DictionaryEntry child_item in unit_unit_datas)
        {
            // 當目前 Key 為 Enum 時，必須將其轉型為字串之後，才取得 Unit 中相同名稱的子元素 GameObject
            string child_unit_key = child_item.Key.ToString();

            // 當 Unit 裡本來的 Panel 為 inactive 時
            bool active = unit_unit.activeInHierarchy;
            // With IsNotCareActive set, inactive units still receive data. Otherwise every entry
            // is skipped while the unit is inactive in the hierarchy, so data must be assigned
            // after activation.
            if (IsNotCareActive)
                active = true;

            if (active)
            {
                #region 一般取得子元素
                // 取得 Unit 中相同名稱的子元素 GameObject
                Transform child_unit = unit_unit.transform.Find(child_unit_key);
                #endregion

                string key_kind = child_unit_key.Split('_')[0];
                // Kinds are tested in order and at most one branch runs per entry.
                if (key_kind.ToLower() == "text".ToLower())
                {
                    child_unit.GetComponent<Text>().text = unit_unit_datas[child_unit_key].ToString();
                }
                else if (key_kind.ToLower() == "textColor".ToLower())
                {
                    // Strips the kind and its underscore: "textColor_name" has key_kind length 9,
                    // so the substring starts at 10 and yields "name". The value must be a boxed
                    // Color.
                    string find_key = child_unit_key.Substring((key_kind.Length + 1), child_unit_key.Length - (key_kind.Length + 1));
                    GameObject g = unit_unit.transform.Find(find_key).gameObject;
                    Color c = (Color)unit_unit_datas[child_unit_key];
                    g.GetComponent<Text>().color = c;
                }
                else if (key_kind.ToLower() == "textMesh".ToLower())
                {
                    // 備註：亦存在著 TextMeshProUGUI 中的 gameObject 也能
                    TMPro.TextMeshProUGUI child_unit_TMP = child_unit.GetComponent<TMPro.TextMeshProUGUI>();

                    // The text is set first. The font then comes from the global FontDict for the
                    // current language setting, and a CustomFont on the child or its descendants
                    // can override the font, size and spacing per language.
                    child_unit_TMP.text = unit_unit_datas[child_unit_key].ToString();
                    if (GlobalValues.GameObjs.FontDict != null && GlobalValues.GameObjs.FontDict.Count != 0)
                    {
                        child_unit_TMP.font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                    }

                    CustomFont child_unit_custom_font = child_unit.GetComponentInChildren<CustomFont>();
                    if (child_unit_custom_font != null)
                    {
                        // Uses the CustomFont font when it has a non-null entry for the current
                        // language; otherwise it uses the global FontDict entry for that language.
                        if(child_unit_custom_font.FontDict.ContainsKey(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) && child_unit_custom_font.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != null)
                        {
                            child_unit_TMP.font = child_unit_custom_font.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        }
                        else
                        {
                            child_unit_TMP.font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        }

                        // A size of -1 in FontSizeDict means no per-language size, which falls
                        // back to DefaultFontSize. Both fontSizeMax and fontSize are set, which
                        // caps TextMeshPro auto-sizing at the same value.
                        if(child_unit_custom_font.FontSizeDict.ContainsKey(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) && child_unit_custom_font.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)] != (-1) )
                        {
                            // 調整文字大小
                            child_unit_TMP.fontSizeMax = child_unit_custom_font.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                            child_unit_TMP.fontSize = child_unit_custom_font.FontSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        }
                        else
                        {
                            child_unit_TMP.fontSizeMax = child_unit_custom_font.DefaultFontSize;
                            child_unit_TMP.fontSize = child_unit_custom_font.DefaultFontSize;
                        }
                    
                        // Character spacing uses the per-language value when one exists, else
                        // DefaultFontCharSpacing.
                        if(child_unit_custom_font.FontCharSpacingDict.ContainsKey(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)))
                        {
                            child_unit_TMP.characterSpacing = child_unit_custom_font.FontCharSpacingDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                        }
                        else
                        {
                            child_unit_TMP.characterSpacing = child_unit_custom_font.DefaultFontCharSpacing;
                        }
                    }
                }
                else if (key_kind.ToLower() == "textMeshNotChangeFont".ToLower())
                {
                    // 備註：亦存在著 TextMeshProUGUI 中的 gameObject 也能
                    TMPro.TextMeshProUGUI child_unit_TMP = child_unit.GetComponent<TMPro.TextMeshProUGUI>();

                    // Same as textMesh, but the font, size and spacing stay as they are.
                    child_unit_TMP.text = unit_unit_datas[child_unit_key].ToString();
                }
                else if (key_kind.ToLower() == "textMeshColor".ToLower())
                {
                    // Like textColor, but it colours a TextMeshProUGUI on the child named by the
                    // part after "textMeshColor_".
                    string find_key = child_unit_key.Substring((key_kind.Length + 1), child_unit_key.Length - (key_kind.Length + 1));
                    GameObject g = unit_unit.transform.Find(find_key).gameObject;
                    Color c = (Color)unit_unit_datas[child_unit_key];
                    g.GetComponent<TMPro.TextMeshProUGUI>().color = c;
                }
                else if (key_kind.ToLower() == "InputField".ToLower())
                {
                    // The field is cleared first because the list branches below append with +=;
                    // without this, reassigning data would keep the old text in front.
                    child_unit.GetComponent<InputField>().text = "";

                    // A non-generic value is shown with ToString, and an empty string leaves the
                    // field blank.
                    if (!unit_unit_datas[child_unit_key].GetType().IsGenericType)
                    {
                        if (unit_unit_datas[child_unit_key].ToString() != "")
                        {
                            child_unit.GetComponent<InputField>().text = unit_unit_datas[child_unit_key].ToString();
                        }
                    }
                    else if(unit_unit_datas[child_unit_key].GetType() == typeof(List<int>))
                    {
                        // Joins the items with commas and no trailing comma, so [3, 5, 8] becomes
                        // "3,5,8". The equipment and job lists below join their ID values the same
                        // way.
                        List<int> tmp_list = (List<int>)unit_unit_datas[child_unit_key];
                        for (int i = 0; i < tmp_list.Count; i++)
                        {
                            if (i != tmp_list.Count - 1)
                            {
                                child_unit.GetComponent<InputField>().text += (tmp_list[i].ToString() + ',');
                            }
                            else
                            {
                                child_unit.GetComponent<InputField>().text += tmp_list[i].ToString();
                            }
                        }
                    }
                    else if(unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasEquipItemUnit>))
                    {
                        List<PlayerHasEquipItemUnit> tmp_list = (List<PlayerHasEquipItemUnit>)unit_unit_datas[child_unit_key];
                        for (int i = 0; i < tmp_list.Count; i++)
                        {
                            if (i != tmp_list.Count - 1)
                            {
                                child_unit.GetComponent<InputField>().text += (tmp_list[i].ID.ToString() + ',');
                            }
                            else
                            {
                                child_unit.GetComponent<InputField>().text += tmp_list[i].ID.ToString();
                            }
                        }
                    }
                    else if (unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasJobUnit>))
                    {
                        List<PlayerHasJobUnit> tmp_list = (List<PlayerHasJobUnit>)unit_unit_datas[child_unit_key];
                        for (int i = 0; i < tmp_list.Count; i++)
                        {
                            if (i != tmp_list.Count - 1)
                            {
                                child_unit.GetComponent<InputField>().text += (tmp_list[i].ID.ToString() + ',');
                            }
                            else
                            {
                                child_unit.GetComponent<InputField>().text += tmp_list[i].ID.ToString();
                            }
                        }
                    }
                    else if (unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasChipUnit>))
                    {
                        // For chip lists the field text stays empty. Instead, the BtnSetParameter
                        // found among the parents gets its BtnText set to "Add".
                        child_unit.GetComponentInParent<BtnSetParameter>().BtnText.text = "Add";
                    }
                    else if(unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasExploreUnit>))
                    {
                        // These branches do not read the Hashtable value. They serialize the
                        // matching PlayerData property into JSON through genericSaveCommonFunc and
                        // show the JSON string.
                        JSONObject save_obj = new JSONObject();
                        GlobalValues.GameValues.DataManager.genericSaveCommonFunc<List<PlayerHasExploreUnit>, int, int>(ref save_obj, typeof(PlayerData).GetProperty("HasExploreIDList"), GlobalValues.GameValues.PlayerData);
                        child_unit.GetComponent<InputField>().text = save_obj.ToString();
                    }
                    else if (unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasFightUnit>))
                    {
                        JSONObject save_obj = new JSONObject();
                        GlobalValues.GameValues.DataManager.genericSaveCommonFunc<List<PlayerHasFightUnit>, int, int>(ref save_obj, typeof(PlayerData).GetProperty("HasFightIDList"), GlobalValues.GameValues.PlayerData);
                        child_unit.GetComponent<InputField>().text = save_obj.ToString();
                    }
                    else if (unit_unit_datas[child_unit_key].GetType() == typeof(List<PlayerHasBuffAndDeBuffListUnit>))
                    {
                        // Here the PlayerData property name is read from the
                        // "text_parameterNameAndNowValue" entry of the same Hashtable, so that key
                        // must be present.
                        JSONObject save_obj = new JSONObject();
                        GlobalValues.GameValues.DataManager.genericSaveCommonFunc<List<PlayerHasBuffAndDeBuffListUnit>, int, int>(ref save_obj, typeof(PlayerData).GetProperty((string)unit_unit_datas["text_parameterNameAndNowValue"]), GlobalValues.GameValues.PlayerData);
                        child_unit.GetComponent<InputField>().text = save_obj.ToString();
                    }
                }
                else if (key_kind.ToLower() == "imageShow".ToLower())
                {
                    // The value must be a bool or the unboxing cast throws; the child is then
                    // shown or hidden to match it.
                    bool show_image = (bool)unit_unit_datas[child_unit_key];
                    if (show_image.GetType() == typeof(bool))
                    {
                        child_unit.gameObject.SetActive(show_image);
                    }
                }
                else if (key_kind.ToLower() == "unitInteractable".ToLower() || key_kind.ToLower() == "interactable".ToLower())
                {
                    // Interactable applies to the unit root, not a child. A Button takes priority,
                    // and a Toggle is used only when there is no Button.
                    Button interable_btn = unit_unit.GetComponent<Button>();
                    Toggle interable_toggle = unit_unit.GetComponent<Toggle>();

                    if(interable_btn != null)
                    {
                        interable_btn.interactable = (bool)unit_unit_datas[child_unit_key];
                    }
                    else if(interable_toggle != null)
                    {
                        interable_toggle.interactable = (bool)unit_unit_datas[child_unit_key];
                    }
                }
                else if (key_kind.ToLower() == "image".ToLower())
                {
                    // MsgBox 會指定第一個子物件為顯示圖片
                    if (unit_unit_datas[child_unit_key] != null)
                    {
                        // A null value leaves the image untouched. Otherwise any CanvasGroup on
                        // the child is made fully opaque and the sprite is assigned; the as cast
                        // gives null for values that are not Sprites.
                        if(child_unit.GetComponent<CanvasGroup>() != null)
                        {
                            child_unit.GetComponent<CanvasGroup>().alpha = 1;
                        }
                        RectTransform rt = child_unit.GetComponent<RectTransform>();
                        Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                        child_unit.GetComponent<Image>().sprite = s;
                    }
                }
                #region unit的影像
                else if (key_kind.ToLower() == "btnImageChangeNormal".ToLower())
                {
                    // The normal-state sprite lives on the Image of the button's targetGraphic,
                    // not in its SpriteState.
                    Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                    unit_unit.GetComponent<Button>().targetGraphic.gameObject.GetComponent<Image>().sprite = s;
                }
                else if (key_kind.ToLower() == "btnImageChangeHighlighted".ToLower())
                {
                    // SpriteState is a struct, so a new one is built by copying the other three
                    // states from the current spriteState and replacing only the highlighted
                    // sprite, then assigned back. Changing a field on the getter's copy would not
                    // reach the Button. The three branches below follow the same pattern for
                    // pressed, selected and disabled.
                    Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                    SpriteState si;
                    si = new SpriteState();
                    SpriteState ori_si = unit_unit.GetComponent<Button>().spriteState;
                    si.highlightedSprite = s;
                    si.pressedSprite = ori_si.pressedSprite;
                    si.selectedSprite = ori_si.selectedSprite;
                    si.disabledSprite = ori_si.disabledSprite;
                    unit_unit.GetComponent<Button>().spriteState = si;
                }
                else if (key_kind.ToLower() == "btnImageChangePressed".ToLower())
                {
                    Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                    SpriteState si;
                    si = new SpriteState();
                    SpriteState ori_si = unit_unit.GetComponent<Button>().spriteState;
                    si.highlightedSprite = ori_si.highlightedSprite;
                    si.pressedSprite = s;
                    si.selectedSprite = ori_si.selectedSprite;
                    si.disabledSprite = ori_si.disabledSprite;
                    unit_unit.GetComponent<Button>().spriteState = si;
                }
                else if (key_kind.ToLower() == "btnImageChangeSelected".ToLower())
                {
                    Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                    SpriteState si;
                    si = new SpriteState();
                    SpriteState ori_si = unit_unit.GetComponent<Button>().spriteState;
                    si.highlightedSprite = ori_si.highlightedSprite;
                    si.pressedSprite = ori_si.pressedSprite;
                    si.selectedSprite = s;
                    si.disabledSprite = ori_si.disabledSprite;
                    unit_unit.GetComponent<Button>().spriteState = si;
                }
                else if (key_kind.ToLower() == "btnImageChangeDisabled".ToLower())
                {
                    Sprite s = unit_unit_datas[child_unit_key] as Sprite;
                    SpriteState si;
                    si = new SpriteState();
                    SpriteState ori_si = unit_unit.GetComponent<Button>().spriteState;
                    si.highlightedSprite = ori_si.highlightedSprite;
                    si.pressedSprite = ori_si.pressedSprite;
                    si.selectedSprite = ori_si.selectedSprite;
                    si.disabledSprite = s;
                    unit_unit.GetComponent<Button>().spriteState = si;
                }
                #endregion
                else if (key_kind.ToLower() == "group".ToLower())
                {
                    //再加入更下一層datas到下一層孩子元素裡
                    assignUnitUnitValues(child_unit.gameObject, (Hashtable)unit_unit_datas[child_unit_key]);
                }
                else if (key_kind.ToLower() == "visible".ToLower())
                {
                    // visible and active both strip the prefix and call SetActive on the found
                    // child, so "active_icon" with false hides child "icon".
                    string find_key = child_unit_key.Substring((key_kind.Length + 1), child_unit_key.Length - (key_kind.Length + 1));
                    GameObject g = unit_unit.transform.Find(find_key).gameObject;
                    bool b = (bool)unit_unit_datas[child_unit_key];
                    g.SetActive(b);
                }
                else if (key_kind.ToLower() == "alpha".ToLower())
                {
                    // alpha needs a CanvasGroup on the unit root and a boxed float; a boxed double
                    // or int fails the unboxing cast.
                    unit_unit.GetComponent<CanvasGroup>().alpha = (float)unit_unit_datas[child_unit_key];
                }
                else if (key_kind.ToLower() == "color".ToLower())
                {
                    // color sets the Image colour on the child named after the prefix, through
                    // setUnitColor.
                    setUnitColor(child_unit_key, key_kind, unit_unit, unit_unit_datas);
                }
                else if (key_kind.ToLower() == "size".ToLower())
                {

                }
                else if (key_kind.ToLower() == "active".ToLower())
                {
                    string find_key = child_unit_key.Substring((key_kind.Length + 1), child_unit_key.Length - (key_kind.Length + 1));
                    GameObject g = unit_unit.transform.Find(find_key).gameObject;
                    bool b = (bool)unit_unit_datas[child_unit_key];
                    g.SetActive(b);
                }
                else if (key_kind.ToLower() == "activeAll".ToLower())
                {
                    // 整個 unit 是否要關閉
                    unit_unit.SetActive((bool)unit_unit_datas[child_unit_key]);
                }
                else if (key_kind.ToLower() == "toggleIsOn".ToLower())
                {
                    // toggleIsOn writes to a Toggle on the unit root, not on a child.
                    unit_unit.GetComponent<Toggle>().isOn = (bool)unit_unit_datas[child_unit_key];
                }
                else if (key_kind.ToLower() == "MyData".ToLower())
                {
                    // The target is a grandchild named like the key, found inside the child of the
                    // same name. The value is a comma list of name=value pairs:
                    // "ParentI=2,ChildI=5,tag=a" sets ParentI to 2 and ChildI to 5, and stores all
                    // three pairs as strings in DataHT, replacing existing keys. A pair without
                    // '=' is left out of DataHT, and int.Parse throws on a non-numeric ParentI or
                    // ChildI.
                    MyDataInTheScene child_myData = child_unit.transform.Find(child_unit_key).GetComponent<MyDataInTheScene>();
                    Hashtable tmpHT = child_myData.DataHT;
                    string[] all_DataValue = ((string)unit_unit_datas[child_unit_key]).Split(',');
                    for (int j = 0; j < all_DataValue.Length; j++)
                    {
                        string[] tmp_keyValue = all_DataValue[j].Split('=');
                        if (tmp_keyValue[0] == "ParentI")
                        {
                            child_myData.ParentI = int.Parse(tmp_keyValue[1]);
                        }
                        if (tmp_keyValue[0] == "ChildI")
                        {
                            child_myData.ChildI = int.Parse(tmp_keyValue[1]);
                        }
                        if (tmp_keyValue.Length >= 2)
                        {
                            if (tmpHT.ContainsKey(tmp_keyValue[0]))
                            {
                                tmpHT[tmp_keyValue[0]] = tmp_keyValue[1];
                            }
                            else
                            {
                                tmpHT.Add(tmp_keyValue[0], tmp_keyValue[1]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 在父物件中生成清單 Units
    /// </summary>
    /// <param name="list_direct">清單式呈現方向為何</param>
    /// <param name="delta_dis">unit 間距</param>
    /// <param name="unit_distance">unit 相對位置</param>
    private void createUnitList(GlobalValues.GeneralValues.Direct_ENUM list_direct, float delta_dis, float unit_distance, Vector2 init_pos, float list_width, float list_height, GameObject create_unit)
    {
        // Components are added to the prefab before any Instantiate in createUnits. For non-custom
        // lists, delPerfabUnitScript removes them from the prefab later in this method.
        addPerfabUnitScript();

        list_data_count = unit_lists_data.Count;

        // 清單中已存在的 unit 數量
        int unitCounts = 0;
        // Custom lists reuse the fixed custom_create_units and never clone. When list_data_count
        // exceeds their count, the fill loop below is skipped entirely.
        if (is_custom)
        {
            units = new List<GameObject>();
            // 用自訂 units
            for (int i = 0, len = custom_create_units.Length; i < len; i++)
            {
                units.Add(custom_create_units[i].gameObject);
            }
        }
        else
        {
            // 整個清單物件
            Transform trans = list_group_obj.transform;

            // 取得清單物件下子物件的數量
            nowChildCounts = trans.childCount;

            // Existing units are counted from the hierarchy. If the first child is named
            // "page_obj", the children of every child are summed (Grid pages); otherwise the
            // direct children are counted. Two pages of 6 and 2 units give 8.
            if (nowChildCounts > 0)
            {
                // 檢查物件結構老子/兒子模式是否與 Grid 相同
                // 兒子如果就是名為 page_obj 的物件，則為 Grid 模式
                // 兒子不叫 page_obj 物件，則為 InLine 模式
                if (trans.GetChild(0).name == "page_obj")
                {
                    for (int i = 0; i < nowChildCounts; i++)
                    {
                        unitCounts += trans.GetChild(i).childCount;
                    }
                }
                else
                {
                    unitCounts = trans.childCount;
                }
            }

            // 清單長度與場上殘留 Unit 數量比較
            // 比場上 Unit 數量還要長，表示得增加 Unit，否則應該要減少。
            int minus_nums = list_data_count - unitCounts;
            // Example: 10 data items with 8 existing units creates 2 more, starting at index 8.
            // With 5 items, units 5 to 7 are deactivated rather than destroyed, so a later call
            // can reuse them.
            int minus_index = unitCounts;

            // 要新增物件時
            if (minus_nums > 0)
            {
                createUnits(minus_index, minus_nums);
            }
            // 要刪除物件時
            // 目前消物件方式為將其呈現物件關閉
            else
            {
                for (int i = list_data_count; i < unitCounts; i++)
                {
                    units[i].SetActive(false);
                }
            }
        }

        // 先查看 units 數量多寡
        // 因同上 for 迴圈行為，若殘留物件比 list_data_count 長
        // 若此時仍實際設定子元素內容，會因物件不存在而導致發生錯誤
        if (units.Count >= list_data_count)
        {
            // 已存在於 units 的物件
            for (int i = 0; i < list_data_count; i++)
            {
                // Entries are reactivated before assignment because assignUnitUnitValues skips
                // inactive units unless IsNotCareActive is set; without this, units hidden by an
                // earlier call would stay blank.
                if (units[i] != null)
                {
                    units[i].SetActive(true);

                    // 目前 unit 的資料
                    Hashtable hTable = unit_lists_data[i];

                    // 指定資料到 UI 上
                    assignUnitUnitValues(units[i], hTable);
                }
            }
        }

        if (!is_custom)
        {
            float scorllrect_width = 0;
            float scorllrect_height = 0;
            #region 頁碼
            // pages is taken from the number of page_obj containers. All pages but the first are
            // hidden unless isShowAllPage is set, so the list opens on page 1.
            if (list_type == ListType.Grid && one_row_nums != 0 && one_page_rows != 0)
            {
                #region 當含有多個頁碼功能時
                // 取得並紀錄頁碼數量
                pages = page_obj_list.Count;
                #endregion
                // 跳到隱藏其他頁碼
                if (!isShowAllPage && pages > 1)
                {
                    for (int i = 1; i < pages; i++)
                    {
                        page_obj_list[i].SetActive(false);
                    }
                }
            }
            #endregion

            #region 反編寫一開始 delete 製作的物件
            // Removes the prefab's temporary components now that all clones exist.
            delPerfabUnitScript();
            #endregion

            #region 調整清單物件大小
            // 查看為一般清單(InLine)模式
            if (list_type == ListType.InLine)
            {
                // 橫向或直向清單
                if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.up || (list_direct == GlobalValues.GeneralValues.Direct_ENUM.down))
                {
                    // 表示直向呈現
                    scorllrect_width = unit_width + Mathf.Abs(init_pos.x) + delta_scroll_rect_width;
                    // Vertical InLine content height is |init_pos.y| plus n unit heights plus (n -
                    // 1) gaps. Example: 60 + 5 * 100 + 4 * 20 = 640, plus
                    // delta_scroll_rect_height.
                    scorllrect_height = Mathf.Abs(init_pos.y) + unit_height * list_data_count + delta_dis * (list_data_count - 1) + delta_scroll_rect_height;
                }
                else if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.left || list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    // 表示橫向呈現
                    scorllrect_height = unit_height + Mathf.Abs(init_pos.y) + delta_scroll_rect_height;
                    // Horizontal counterpart: |init_pos.x| plus n widths plus (n - 1) gaps plus
                    // delta_scroll_rect_width.
                    scorllrect_width = Mathf.Abs(init_pos.x) + unit_width * (list_data_count) + delta_dis * (list_data_count - 1) + delta_scroll_rect_width;
                }
            }
            // 查看為九宮格(Grid)模式
            else if (list_type == ListType.Grid)
            {
                // Grid with pages going down: the width spans one row of one_row_nums units, and
                // the height covers either all rows or one page of rows.
                if (page_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    // 沒有分割頁面時的 scroll rect 調整
                    scorllrect_width = Mathf.Abs(init_pos.x) + ((grid_distance_x * (one_row_nums - 1)) + (unit_width * one_row_nums)) + delta_scroll_rect_width;
                    if (one_page_rows == 0)
                    {
                        // y 為無限大
                        int rows = list_data_count / one_row_nums;
                        // When one_page_rows is 0, rows are counted by ceiling division: 7 items
                        // with 3 per row give 7 / 3 = 2, remainder 1, so 3 rows.
                        if (list_data_count % one_row_nums != 0)
                        {
                            rows += 1;
                        }

                        scorllrect_height = Mathf.Abs(init_pos.y) + ((grid_distance_y * (rows - 1)) + (unit_height * rows)) + delta_scroll_rect_height;
                    }
                    else
                    {
                        // y 有上限
                        scorllrect_height = Mathf.Abs(init_pos.y) + ((grid_distance_y * (one_page_rows - 1)) + (unit_height * one_page_rows)) + delta_scroll_rect_height;
                    }

                }
                else if (page_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    // 有切割頁面時的 scroll rect 調整
                    // 拿取清單裡所有頁面物件
                    pages = list_group_obj.transform.childCount;
                    // Pages going right. Example: unit_width 100, one_row_nums 3 and
                    // grid_distance_x 10 give one_page_width 320; 2 pages with page_distance_x 40
                    // give a width of 680, plus delta_scroll_rect_width and (one_page_rows - 1) *
                    // leaning_dis_x. one_page_width is kept for the shift in PageBtn, and pages is
                    // recounted from the children of list_group_obj.
                    one_page_width = (unit_width * one_row_nums) + ((one_row_nums - 1) * grid_distance_x);
                    one_page_height = (unit_height * one_page_rows) + ((one_page_rows - 1) * grid_distance_y);
                    scorllrect_width = one_page_width * pages + (pages - 1) * page_distance_x + delta_scroll_rect_width + ((one_page_rows - 1) * leaning_dis_x);
                    scorllrect_height = one_page_height + delta_scroll_rect_height;
                }
            }

            // The computed size is applied to list_group_obj only when a ScrollRect object is
            // assigned.
            if (scroll_rect_obj)
            {
                list_group_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(scorllrect_width, scorllrect_height);
                RectTransform scroll_rect_obj_RectTransform = scroll_rect_obj.GetComponent<RectTransform>();
                float scroll_rect_obj_width = scroll_rect_obj_RectTransform.rect.width;
                float scroll_rect_obj_height = scroll_rect_obj_RectTransform.rect.height;
                scroll_rect_obj.GetComponent<ScrollRect>().horizontal = scroll_rect_horizontal;
                scroll_rect_obj.GetComponent<ScrollRect>().vertical = scroll_rect_vertical;
            }
            #endregion
        }
    }

    /// <summary>
    /// 於清單中創造許多單位
    /// </summary>
    /// <param name="add_index">創建單位最開始是在第幾個流水號位置</param>
    /// <param name="create_unit_nums">需要創造幾個單位</param>
    private void createUnits(int add_index, int create_unit_nums)
    {
        // placeH is the number of units per grid row and defaults to one_row_nums. divide is the
        // number of units per page, or 0 when pages are not used. Whenever add_index is a multiple
        // of divide a new page_obj container is made, so with divide 6, indexes 0, 6 and 12 start
        // pages; each unit is then moved into page divide_times.
        int placeH = one_row_nums;
        int placeV;
        int placeV_modulus;
        //一頁固定有多少個物件
        int divide = (one_page_rows != 0) ? (one_row_nums * one_page_rows) : 0;

        // add_index advances with i, so each clone gets its overall position in the list,
        // continuing from the units that already exist.
        for (int i = 0; i < create_unit_nums; i++, add_index++)
        {
            // 創造一個物件
            GameObject one_unit = Instantiate(create_unit);

            // 是否自動加入 Listener
            if (unit_type == UnitType.Button && isAutoAddListener)
            {
                // 傳遞資料給 Unit
                // 是否有設定長壓功能
                one_unit.SendMessage("setAddLongPressFunc", is_add_long_press_func, SendMessageOptions.DontRequireReceiver);


                // 指定 Unit 的長壓功能
                one_unit.SendMessage("sendSetLongPress", SendMessageOptions.DontRequireReceiver);

                // 依按鈕類型指定按下後要做哪些動作
                if (btn_type == BtnType.MsgBox)
                {
                    //替 Unit 指派給 MsgBox 使用
                    one_unit.SendMessage("addListener", new object[] { change_panel_values.want_data, change_panel_values.panel_dis, change_panel_values.panel_act, msg_values }, SendMessageOptions.DontRequireReceiver);
                }
                else if (btn_type == BtnType.ChangePanel)
                {
                    //替 Unit 指派給 ChangePanel 使用
                    one_unit.SendMessage("addListener", new object[] { change_panel_values.want_data, change_panel_values.panel_dis, change_panel_values.panel_act }, SendMessageOptions.DontRequireReceiver);
                }
                else if (btn_type == BtnType.Mydata)
                {
                    // Mydata sends myData as the only element. Because of DontRequireReceiver,
                    // units without these methods ignore all of these messages.
                    one_unit.SendMessage("addListener", new object[] { myData }, SendMessageOptions.DontRequireReceiver);
                }
            }

            // 將 one_unit 設為 list_group_obj 的孩子
            // bool useWorldSpace 參數若為 false 才可正確指定座標位置(只需二維，忽略三維的的話(而 Three 的話會因為 zRot 的緣故而錯誤)
            one_unit.transform.SetParent(list_group_obj.transform, false);

            // 將一次一次創造出來的 Unit 加入 units 裡
            units.Add(one_unit);
            #region 清單模式
            //Grid 模式才要名為 page_obj 的物件
            if (list_type == ListType.Grid)
            {
                //計算出目前物件位於第幾頁(若 Grid 模式沒有啟動那些參數，則默許為 0
                int divide_times = (divide != 0) ? Mathf.FloorToInt(add_index / divide) : 0;

                #region 頁碼
                //若是有動態分頁的再來做，無則全部放在同一個 page_obj 裡
                if (one_row_nums != 0 && one_page_rows != 0)
                {
                    //每一頁需要創造一個 page_obj 來處理
                    if (add_index % divide == 0)
                    {
                        //創造清單物件
                        GameObject page_obj = new GameObject();
                        //name
                        page_obj.name = "page_obj";
                        //新增 RectTransform Component
                        page_obj.AddComponent<RectTransform>();
                        //讓頁碼的大小和整個清單相同
                        page_obj.GetComponent<RectTransform>().sizeDelta = new Vector2(getListWidth(), getListHeight());
                        //清單添加新的 page_obj 於陣列裡
                        page_obj_list.Add(page_obj);
                    }

                    //將 page_obj_list[divide_times] 物件放入 list_group_obj 裡
                    page_obj_list[divide_times].transform.SetParent(list_group_obj.transform, false);
                    //將 one_unit 物件放入 page_obj_list[divide_times] 裡
                    units[add_index].transform.SetParent(page_obj_list[divide_times].transform, false);
                }
                #endregion

                #region 未分頁
                else
                {
                    // 他為 一次生成所有清單物件(垂直捲動滑動)
                    if (one_row_nums == 0 && one_page_rows != 0)
                    {
                        // 清單 Grid 裡有幾格 Row
                        placeH = Mathf.RoundToInt(create_unit_nums / one_page_rows);

                        // Example with one_row_nums 0 and one_page_rows 3: 10 new units give 10 /
                        // 3 = 3 by integer division, plus 1 for the remainder, so 4 units per row.
                        // The count used is create_unit_nums, the number made in this call.
                        if (create_unit_nums % one_page_rows != 0)
                        {
                            placeH += 1;
                        }
                    }
                    // 他為 一次生成所有清單物件(水平捲動滑動)
                    else if (one_row_nums == 0 && one_page_rows == 0)
                    {
                        // 清單 Grid 裡有幾格 Row
                        placeH = Mathf.FloorToInt(getListWidth() / unit_width);
                    }
                }
                #endregion

                // placeV is the column and placeV_modulus is the row. With placeH 3, index 7 lands
                // in column 1, row 2. When one_row_nums and one_page_rows are both 0, placeH is
                // floor(list width / unit width), so 640 / 100 gives 6.
                placeV = add_index % placeH;
                placeV_modulus = Mathf.FloorToInt(add_index / placeH);

                //x, y 座標位置
                if (page_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    // x = init_pos.x + column * (unit_width + grid_distance_x) and y = init_pos.y
                    // - row * (unit_height + grid_distance_y). TransformPoint maps this offset
                    // from the unit's own local space to world space, relative to where SetParent
                    // placed it.
                    one_unit.transform.position = one_unit.transform.TransformPoint(init_pos.x + (grid_distance_x * placeV) + (unit_width * placeV), init_pos.y - (grid_distance_y * placeV_modulus) - (unit_height * placeV_modulus), 0);
                }
                else if (page_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    if (divide != 0)
                    {
                        // With pages, the row restarts on each page. With 3 per row and 2 rows,
                        // index 7 gives 7 % 6 = 1, which is row 0, column 1 of page 1.
                        placeV_modulus = Mathf.FloorToInt((add_index % (one_row_nums * one_page_rows)) / placeH);
                    }
                    // Leaning skews the grid: each row shifts x by leaning_dis_x and each column
                    // shifts y by leaning_dis_y.
                    one_unit.transform.position = one_unit.transform.TransformPoint((init_pos.x + (grid_distance_x * placeV) + (unit_width * placeV) + (placeV_modulus * leaning_dis_x)), (init_pos.y - (grid_distance_y * placeV_modulus) - (unit_height * placeV_modulus) + (placeV * leaning_dis_y)), 0);

                    if (divide != 0)
                    {
                        // Each page container is anchored and pivoted top-left with zero size, and
                        // placed one page width plus page_distance_x after the previous one; page
                        // 1 with page width 320 and gap 40 sits at x 360. This runs for every unit
                        // on the page and reapplies the same values.
                        RectTransform page_obj_rt = page_obj_list[divide_times].GetComponent<RectTransform>();
                        page_obj_rt.anchorMin = new Vector2(0, 1);
                        page_obj_rt.anchorMax = new Vector2(0, 1);
                        page_obj_rt.pivot = new Vector2(0, 1);
                        page_obj_rt.sizeDelta = new Vector2(0, 0);
                        page_obj_rt.anchoredPosition = new Vector2(divide_times * (unit_width * one_row_nums + grid_distance_x * (one_row_nums - 1)) + page_distance_x * divide_times, 0);
                    }
                }
            }
            else if (list_type == ListType.InLine)
            {
                //橫向或直向清單
                if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.up)
                {
                    // InLine units step unit_distance along list_direct. Going down with
                    // unit_distance 120 puts index 3 at init_pos.y - 360; the other directions
                    // mirror this.
                    one_unit.transform.position = one_unit.transform.TransformPoint(init_pos.x, init_pos.y + unit_distance * add_index, 0);
                }
                else if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.down)
                {
                    one_unit.transform.position = one_unit.transform.TransformPoint(init_pos.x, init_pos.y - unit_distance * add_index, 0);
                }
                else if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.right)
                {
                    one_unit.transform.position = one_unit.transform.TransformPoint(init_pos.x + unit_distance * add_index, init_pos.y, 0);
                }
                else if (list_direct == GlobalValues.GeneralValues.Direct_ENUM.left)
                {
                    one_unit.transform.position = one_unit.transform.TransformPoint(init_pos.x - unit_distance * add_index, init_pos.y, 0);
                }
            }
            #endregion
        }
    }

    /// <summary>
    /// Removes from the prefab every component named in on_btn_script, whether addPerfabUnitScript
    /// added it or not. Passing true to DestroyImmediate permits destroying components on an asset.
    /// </summary>
    public void delPerfabUnitScript()
    {
        if (unit_type == UnitType.Button)
        {
            for (int i = 0; i < on_btn_script.Length; i++)
            {
                string script_name = on_btn_script[i].name;

                if (create_unit.GetComponent(script_name) != null)
                {
                    DestroyImmediate(create_unit.GetComponent(script_name), true);
                }
            }
        }
    }

    /// <summary>
    /// 回傳整個清單的寬度
    /// </summary>
    /// <returns>整個清單的寬度</returns>
    public float getListWidth()
    {
        // Measured from list_group_obj in Awake, or the field defaults when Awake did not measure.
        // createUnits sizes page containers and the both-zero grid row length from these values.
        return list_width;
    }

    /// <summary>
    /// 回傳整個清單的高度
    /// </summary>
    /// <returns>整個清單的高度</returns>
    public float getListHeight()
    {
        return list_height;
    }

    /// <summary>
    /// 依之後對 Slider 的設定，提供給使用者調整成自己喜愛的顏色(RGBA)數值
    /// Panel 上 Slider 滑動改變顏色比例後，做出更動
    /// </summary>
    /// <param name="key_kind">要改變的 Slider OtherKeyWord 關鍵字</param>
    /// <param name="unit_unit">要改變顏色的 GameObject</param>
    public void setUnitColor(string key_name, string key_kind, GameObject unit_unit, Hashtable unit_unit_datas)
    {
        // The key "color_bg" finds child "bg" and sets the colour of its Image. The value must be
        // a boxed Color and the child must have an Image.
        string find_key = key_name.Substring((key_kind.Length + 1), key_name.Length - (key_kind.Length + 1));
        GameObject g = unit_unit.transform.Find(find_key).gameObject;
        Color c = (Color)unit_unit_datas[key_name];
        g.GetComponent<Image>().color = c;
    }



    /// <summary>
    /// 點擊 Left/Right button 事件時，呼叫 事件 來進入下一頁或前一頁
    /// </summary>
    /// <param name="direction">表面要做哪種事情的方向</param>
    public void PageBtn(GlobalValues.GeneralValues.Direct_ENUM direction)
    {
        // 換頁方向
        int minus_key = 1;
        // old_page is kept so the content shift can be cancelled when the setter's clamp leaves
        // the page unchanged.
        int old_page = pageNowNumber;

        // 判定該事件為 left 事件
        if (direction == GlobalValues.GeneralValues.Direct_ENUM.left)
        {
            pageNowNumber--;
            // minus_key is the direction of the content shift: going left moves the group right by
            // one page width, and going right moves it left.
            minus_key = 1;
        }
        else if (direction == GlobalValues.GeneralValues.Direct_ENUM.right)
        {
            pageNowNumber++;
            minus_key = -1;
        }

        // 當不是自訂頁面時，才執行下方換頁程式碼(因為他會自動呼叫 UI 跟換頁面
        if(!is_custom)
        {
            // 找尋目前是應該要顯示哪個頁碼物件
            for (int i = 0; i < pages; i++)
            {
                // 索引值
                if (i == (pageNowNumber - 1))
                {
                    // 呈現第 pages 頁面
                    list_group_obj.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    // 隱藏第 (pages - 1) 頁面
                    list_group_obj.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            #region 當頁碼已經移動的範圍到這一頁時
            // Before this, only child pageNowNumber - 1 of list_group_obj was left active. At the
            // first or last page the clamp keeps the number, minus_key becomes 0 and the group
            // does not move.
            if (pageNowNumber == old_page)
            {
                minus_key = 0;
            }
            // The shift is one_page_width per press. It is non-zero only after the Grid
            // pages-to-the-right layout has computed it; otherwise the group stays where it is.
            list_group_obj.transform.position = new Vector3(list_group_obj.transform.position.x + (one_page_width * minus_key), list_group_obj.transform.position.y, 0);
            #endregion
        }
        else
        {
            // Custom lists only update pageNowNumber here and leave refilling their units to
            // WhenPageChangeDo.
            WhenPageChangeDo();
        }
    }

    /// <summary>
    /// Empty hook called after a page change on custom lists; an override can refill the fixed
    /// units for the new page.
    /// </summary>
    public virtual void WhenPageChangeDo()
    {

    }

    /// <summary>
    /// 頁數數值為 UI 實際顯示，但為 1 為基底的的頁數
    /// 是為了跟人家說目前頁數是多少的一種比較常人的方式
    /// </summary>
    public int GetNowPage()
    {
        // 1-based page number, the same value as pageNowNumber and kept within 1..pages by its
        // setter.
        return pageNowNumber;
    }

    /// <summary>
    /// 取得整個 scrollRect 目前最後被定在幾頁面了
    /// 且最小值永遠為 1
    /// </summary>
    public int GetPages()
    {
        // Last value set by commonInitData for paged custom lists or by createUnitList for Grid
        // lists. It starts at 1 and can be 0 for a paged custom list with no data.
        return pages;
    }

    #region 共用初始化資料
    /// <summary>
    /// Resets unit_lists_data, then calls commonDealDataInfor with each data index to use.
    /// Non-custom lists visit 0 to allDataCount - 1. Custom lists start at (pageNowNumber - 1)
    /// times the custom unit count; without paging they visit allDataCount indexes, and with paging
    /// they visit exactly one page of slots.
    /// </summary>
    protected void commonInitData(int allDataCount)
    {
        // 紀錄所建造出來的清單的所需的小孩 unit data
        unit_lists_data = new List<Hashtable>();

        //在 Prefab 有寫入固定物件來指定使用者要有哪些固定格式的物件時
        //則用送資訊到ChildCtrl，然後來指派新的數值到 Prefab 啩
        if (is_custom)
        {
            int arrayNum = custom_create_units.Length;

            int iForCount = allDataCount;

            // 有頁面的自訂清單
            if (is_page)
            {
                // 有頁面的自訂清單，再跑一次
                iForCount = arrayNum;
            }

            // 更正目前在第幾個物件
            int modulus = (pageNowNumber - 1) * arrayNum;

            // modulus is the data index for the current slot. Page 2 with 4 custom units starts at
            // 4 and rises by one per slot.
            for (int i = 0; i < iForCount; i++)
            {
                // Example: 10 items and 4 units give pages = 10 / 4 + 1 = 3; 8 items give 3, then
                // 2 because they divide evenly; 0 items give 0, which OnEnable uses to hide the
                // page controls. On page 3 of 10 items, indexes 8 and 9 go to commonDealDataInfor
                // and the last two slots go to dealMoreThanAllDataUnit.
                if (is_page)
                {
                    //一次創造出頁面會顯示的數量，i 值初始化為 page_index
                    pages = allDataCount / arrayNum + 1;

                    if (allDataCount % arrayNum == 0)
                    {
                        pages -= 1;
                    }

                    // 新的一頁初始資料
                    if (modulus >= allDataCount)
                    {
                        // 將會超過 AllValueData 資料集合的 Unit
                        dealMoreThanAllDataUnit();
                    }
                    else
                    {
                        commonDealDataInfor(modulus);
                    }
                }
                else
                {
                    commonDealDataInfor(modulus);
                }

                modulus++;
            }
        }
        else
        {
            for (int i = 0, len = allDataCount; i < len; i++)
            {
                //進入 unit 要作的行為
                commonDealDataInfor(i);
            }
        }
    }

    /// <summary>
    /// 依照清單類型，遍寫清單狀態
    /// </summary>
    protected virtual void commonDealDataInfor(int index)
    {
    }

    /// <summary>
    /// 當生成資料的長度/陣列長度，大於使用者自定義 unit 時，將不足的 unit 陣列設為 ""
    /// </summary>
    protected virtual void dealMoreThanAllDataUnit()
    {

    }
    #endregion


    /// <summary>
    /// Redraws the page controls each time the object is enabled, but only when all five page
    /// objects are assigned and is_page is set. The whole page group is hidden when pages is 0.
    /// </summary>
    protected virtual void OnEnable()
    {
        #region 頁碼更動
        if (group_pages_obj != null && btn_left_obj != null && btn_right_obj != null && text_pageNow_obj != null && text_pageMax_obj != null && is_page)
        {
            if(pages <= 0)
            {
                group_pages_obj.SetActive(false);
            }
            else
            {
                group_pages_obj.SetActive(true);
            }

            // Same button rules as the pageNowNumber setter, evaluated directly, so the stored
            // page is not clamped again here.
            if (pages <= 1)
            {
                btn_left_obj.GetComponent<Button>().interactable = false;
                btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else if (pageNowNumber <= 1)
            {
                btn_left_obj.GetComponent<Button>().interactable = false;
                btn_right_obj.GetComponent<Button>().interactable = true;
            }
            else if (pageNowNumber >= pages)
            {
                btn_left_obj.GetComponent<Button>().interactable = true;
                btn_right_obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                btn_left_obj.GetComponent<Button>().interactable = true;
                btn_right_obj.GetComponent<Button>().interactable = true;
            }

            text_pageNow_obj.GetComponent<TMPro.TextMeshProUGUI>().text = pageNowNumber.ToString();
            // This is where the max-page text is written.
            text_pageMax_obj.GetComponent<TMPro.TextMeshProUGUI>().text = pages.ToString();
            if (!is_custom)
            {
                // Non-custom lists snap back to the position recorded in Awake and show the first
                // page container again, undoing the shifts from PageBtn.
                list_group_obj.transform.position = list_group_obj_o_position;
                list_group_obj.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        #endregion
    }
}
