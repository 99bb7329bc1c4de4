/*
 * Runs the pre-fight screen, which shows the player's and the enemy's name, club, rank and four
 * stats and plays in and out animations around a click to continue. Init caches the UI parts and
 * hooks animation end events. AfterShow fills both sides from the save data and subscribes Update
 * to the UI timer, and AfterHide undoes the subscription and the banner. The button is enabled
 * only after the in animation ends, and a click plays the out animation whose end event calls
 * ShowScene on the loader bound by BindLoader. BindReadyCamera points a camera at a render texture
 * that Update then copies into the raw image.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 回合战斗开始前的界面
/// </summary>
public class ReadyDialog : BaseDialog<ReadyDialog>
{
    #region Private Fields

    /// <summary>
    /// Clip names, looked up on the panel's Animation components, so they must match the clips on
    /// the prefab.
    /// </summary>
    private const string ANIM_CLICK_TO_NEXT = "ReadyClickToNext";
    private const string ANIM_NAME_IN = "UI_Ready_In";
    private const string ANIM_NAME_OUT = "UI_Ready_Out";

    private Animation _animDialog;                              //界面弹窗动画

    private Animation _animClickToNext;                         //点击继续游戏提示动画

    /// <summary>
    /// Stays null until BindReadyCamera is called; Update shows the boxer image only once this is
    /// set.
    /// </summary>
    private Camera _readyCamera;                                //玩家更衣摄像机

    private ReadyDialogBoxerInfo _blueInfo;                     //蓝色方拳手所有信息
    private ReadyDialogBoxerInfo _redInfo;                      //红色方拳手所有信息

    private RawImage _rawImage;                                 //显示用的图片

    /// <summary>
    /// Set by BindLoader; OnAnimOutEnd calls ShowScene on it with no null check.
    /// </summary>
    private SceneLoader _loader;                                //场景加载回调

    private Button _btnClickIn;                                 //点击进入

    /// <summary>
    /// Created once at screen size by BindReadyCamera and reused by later binds.
    /// </summary>
    private RenderTexture _texBoxerRender;                      //渲染波克瑟的图片

    private Text _txtBattleDes;                                 //描述

    private Text _txtClickToNext;                               //点击继续游戏文字
    private Text _txtVs;                                        //vs
    private Text _txtRound;                                     //回合

    private Text _txtPlayerRank;                                //player排名
    private Text _txtEnemyRank;                                 //enemy排名
    #endregion

    #region Public Methods
    /// <summary>
    /// 界面初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _animClickToNext = PanelTran.Find("Txt_ClickToNext").GetComponent<Animation>();
        _animDialog = PanelTran.GetComponent<Animation>();
        // Each side wraps its own subtree, and the two subtrees must have the same child layout
        // for ReadyDialogBoxerInfo.Init to find its parts.
        _blueInfo = new ReadyDialogBoxerInfo(PanelTran.Find("PlayerInfo"));
        _redInfo = new ReadyDialogBoxerInfo(PanelTran.Find("EnemyInfo"));

        _btnClickIn = PanelTran.Find("Btn_ClickIn").GetComponent<Button>();                 //点击进入

        _rawImage = PanelTran.Find("RawImgBoxer").GetComponent<RawImage>();

        _txtBattleDes = PanelTran.Find("Txt_Des").GetComponent<Text>();


        _txtClickToNext = PanelTran.Find("Txt_ClickToNext").GetComponent<Text>();
        _txtVs = PanelTran.Find("Center/Txt_VS").GetComponent<Text>();
        _txtRound = PanelTran.Find("Center/Txt_Round").GetComponent<Text>();

        _txtPlayerRank = PanelTran.Find("PlayerInfo/TxtRank").GetComponent<Text>();
        _txtEnemyRank = PanelTran.Find("EnemyInfo/TxtRank").GetComponent<Text>();

        // The lambda passes the button itself so that OnBtnClick can tell which button fired.
        _btnClickIn.onClick.AddListener(() => { OnBtnClick(_btnClickIn); });

        // Binds end callbacks to the in and out clips: the in clip unlocks the button and the out
        // clip hands over to the scene loader.
        AnimationEventLoader loader = AnimationEventLoader.BuildBind(_animDialog);
        loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_IN), 1, OnAnimInEnd);
        loader.AddAnimationEvent(_animDialog.GetClip(ANIM_NAME_OUT), 1, OnAnimOutEnd);
    }

    /// <summary>
    /// 界面显示逻辑
    /// </summary>
    public override void CanvasShowLogic()
    {
        base.CanvasShowLogic();
        // Disabled until the in animation's end event runs OnAnimInEnd, so a click can't start the
        // out animation mid-entry.
        _btnClickIn.enabled = false;
        _animDialog.Play(ANIM_NAME_IN);
    }

    /// <summary>
    /// 界面隐藏逻辑
    /// </summary>
    public override void CanvasHideLogic()
    {
        base.CanvasHideLogic();
        // Playing the out clip here also fires OnAnimOutEnd, which calls ShowScene on the bound
        // loader.
        _animDialog.Play(ANIM_NAME_OUT);
    }

    /// <summary>
    /// 界面刷新
    /// </summary>
    public override void AfterShow()
    {
        base.AfterShow();

        // Shows the banner while the screen is up; AfterHide hides it again.
        LorroFenAdManager.Instance.ShowBanner(
            48,
            "oversea"
            );

        //显示面板逻辑
        UISounds.Instance.PlaySound(UISounds.UISoundType.ReadyNarrate);
        MainMenuSounds.Instance.StopBgm();
        UISounds.Instance.PlayBgmCheer();

        // The boxer image stays hidden until Update finds a bound camera, so the screen never
        // shows an empty texture.
        _rawImage.gameObject.SetActive(false);

        _animClickToNext.Play(ANIM_CLICK_TO_NEXT);

        //玩家信息
        JsonBoxerInfo blueBoxerInfo = SaveDataManager.Instance.CurBoxerInfo;
        // Player side: the id-based ShowInfo looks up boxer, glove and short content and adds
        // their stats together.
        string blueClubName = SaveDataManager.Instance.CurClubName;
        string blueClubFlagPath = SaveDataManager.Instance.CurClubLogoIconPath;
        string blueClubColorPath = SaveDataManager.Instance.CurClubColorPath;
        int blueClubScore = SaveDataManager.Instance.CurClubScore;

        //显示玩家方信息
        _blueInfo.ShowInfo(blueBoxerInfo.CnName, blueClubName, blueClubFlagPath, blueClubColorPath, blueClubScore, blueBoxerInfo.BoxerId, blueBoxerInfo.GloveId, blueBoxerInfo.ShortId);
        //显示玩家的准备界面boxer
        BoxerMainMenuManager.Instance.ShowBlueReadyBoxer(blueBoxerInfo.BoxerId, blueBoxerInfo.GloveId, blueBoxerInfo.ShortId);

        //敌方信息
        string redName = SaveDataManager.Instance.CurEnemyName;
        // Enemy side: the stats come straight from the save data, while the club's name, logo and
        // colour come from its ClubContent.
        int redBoxerId = SaveDataManager.Instance.CurEnemyBoxerId;
        int redClubId = SaveDataManager.Instance.CurEnemyGloveId;
        int redShortId = SaveDataManager.Instance.CurEnemyShortId;
        int redScore = SaveDataManager.Instance.CurEnemyClubInfo.Score;
        int redVit = SaveDataManager.Instance.EnemyVit;
        int redStr = SaveDataManager.Instance.EnemyStr;
        int redSta = SaveDataManager.Instance.EnemySta;
        int redSpe = SaveDataManager.Instance.EnemySpe;
        // The club content is found by the enemy club id held in the save data.
        ClubContent redClubContent = ContentManager.Instance.FindContent<ClubContent>(SaveDataManager.Instance.CurEnemyClubInfo.ClubId, ContentManager.Instance.DicClubContents);

        //显示敌方信息
        _redInfo.ShowInfo(redName, redClubContent, redScore, redBoxerId, redVit, redStr, redSta, redSpe);
        //显示敌方的准备界面boxer
        BoxerMainMenuManager.Instance.ShowRedReadyBoxer(redBoxerId, redClubId, redShortId);

        // Update is driven by the UI timer's delegate rather than by Unity, and only while shown;
        // AfterHide removes it, so each show adds exactly one handler.
        UITimerManager.Instance.UpdateDelegateEvent += Update;

        //设置描述
        _txtBattleDes.text = LanguageManager.Instance.GetValueToFormat(1007002, new string[] { blueBoxerInfo.CnName, redName });

        // The texts are set again on every show from the language table.
        _txtClickToNext.text = LanguageManager.Instance.GetValue(1007001);
        _txtVs.text = LanguageManager.Instance.GetValue(1007003);
        _txtRound.text = LanguageManager.Instance.GetValue(1007004);

        // Both rank labels use the same localized text.
        _txtPlayerRank.text = LanguageManager.Instance.GetValue(1009014);
        _txtEnemyRank.text = LanguageManager.Instance.GetValue(1009014);
    }

    /// <summary>
    /// 隐藏值后执行
    /// </summary>
    public override void AfterHide()
    {
        base.AfterHide();
        // Stops the looping hint and unhooks Update, the reverse of what AfterShow set up.
        _animClickToNext.Stop();
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        LorroFenAdManager.Instance.HideBanner();
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    public override void Update()
    {
        base.Update();

        //加载玩家的准备界面Raw
        if (_readyCamera != null)
        {
            // Copies the camera's target texture each frame, so a camera bound after the screen
            // was shown still shows up.
            _rawImage.texture = _readyCamera.targetTexture;
            if (!_rawImage.gameObject.activeSelf)
            {
                _rawImage.gameObject.SetActive(true);
            }
        }

    }

    #endregion

    #region Private Methods

    /// <summary>
    /// anim in动画的结束事件
    /// </summary>
    private void OnAnimInEnd()
    {
        // Runs when the in clip ends, and re-enables the button that CanvasShowLogic turned off.
        _btnClickIn.enabled = true;
    }

    /// <summary>
    /// anim out动画的结束事件
    /// </summary>
    private void OnAnimOutEnd()
    {
        // Runs when the out clip ends, whether a click or CanvasHideLogic played it.
        _loader.ShowScene();
    }

    #endregion

    #region Public Methods

    public void BindSkinAndCamera(BoxerSkin blueSkin, BoxerSkin redSkin, Camera readyCamera)
    {
    }

    public void BindReadyCamera(Camera readyCamera)
    {
        // Keeps the camera so that Update can read its target texture.
        _readyCamera = readyCamera;
        if (_texBoxerRender == null)
        {
            // Screen-sized with a 32-bit depth buffer and made only once; later cameras render
            // into the same texture.
            _texBoxerRender = new RenderTexture(Screen.width,Screen.height,32,RenderTextureFormat.Default,RenderTextureReadWrite.Default);
        }
        readyCamera.targetTexture = _texBoxerRender;
    }

    /// <summary>
    /// 绑定加载script
    /// </summary>
    /// <param name="loader"></param>
    public void BindLoader(SceneLoader loader)
    {
        _loader = loader;
    }

    /// <summary>
    /// 按键点击事件
    /// </summary>
    /// <param name="btn"></param>
    private void OnBtnClick(Button btn)
    {
        // Only one button is wired, but the check keeps the handler safe for more.
        if (btn == _btnClickIn)
        {
            // With no loader bound the click does nothing, because the out clip's end event would
            // call ShowScene on it.
            if (_loader != null)
            {
                // Disabled at once so that repeated clicks can't restart the out animation.
                _btnClickIn.enabled = false;
                _animDialog.Play(ANIM_NAME_OUT);
            }
        }
    }

    #endregion

    #region 内部类
    /// <summary>
    /// 玩家基础信息
    /// </summary>
    private class ReadyDialogBoxerInfo
    {
        /// <summary>
        /// The root for one side's subtree; every Find in Init is relative to it.
        /// </summary>
        private Transform _root;

        //名字，国籍
        private Text _txtName;
        private Image _imgFlag;
        private Text _txtRankScore;

        //俱乐部名字，logo。颜色
        private Text _txtClubName;
        private Image _imgClubFlag;
        private Image _imgClubColor;


        //四种初始属性
        private ReadyDialogBoxerProperty _vitPropertyInfo;
        private ReadyDialogBoxerProperty _strPropertyInfo;
        private ReadyDialogBoxerProperty _staPropertyInfo;
        private ReadyDialogBoxerProperty _spePropertyInfo;

        /// <summary>
        /// Looks up all child parts at once, so the subtree must already exist when this is built.
        /// </summary>
        public ReadyDialogBoxerInfo(Transform root)
        {
            _root = root;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            _txtName = _root.Find("Txt_Name").GetComponent<Text>();
            _imgFlag = _root.Find("ImgFlag").GetComponent<Image>();
            _txtClubName = _root.Find("TxtClubName").GetComponent<Text>();
            _txtRankScore = _root.Find("TxtRank/Rank").GetComponent<Text>();
            _imgClubFlag = _root.Find("IconClubFlag/ClubLogo").GetComponent<Image>();
            _imgClubColor = _root.Find("IconClubFlag").GetComponent<Image>();

            // Each stat row has a fixed child name and carries its type, which chooses its
            // localized title.
            _vitPropertyInfo = new ReadyDialogBoxerProperty(PropertyType.Vitality, _root.Find("VitalityInfo"));
            _strPropertyInfo = new ReadyDialogBoxerProperty(PropertyType.Strength, _root.Find("StrengthInfo"));
            _staPropertyInfo = new ReadyDialogBoxerProperty(PropertyType.Stamina, _root.Find("StaminaInfo"));
            _spePropertyInfo = new ReadyDialogBoxerProperty(PropertyType.Speed, _root.Find("SpeedInfo"));

        }

        /// <summary>
        /// 展示玩家基础属性信息
        /// </summary>
        /// <param name="name"></param>
        private void ShowInfo(string name, string clubName, string pathClubFlag, string pathClubColor, int clubScore, BoxerContent boxerContent, GloveContent gloveContent, ShortContent shortContent)
        {
            //显示名字、地区和排名
            SetNameAndClubInfo(name, clubName, pathClubFlag, pathClubColor, clubScore, boxerContent);

            //显示属性
            int vitValue = boxerContent.Vitality + gloveContent.Vitality + shortContent.Vitality;
            // Each stat is boxer plus glove plus short, for example a strength of 120 + 30 + 20 =
            // 170, which fills the bar to 170/500 = 0.34.
            int strValue = boxerContent.Strength + gloveContent.Strength + shortContent.Strength;
            int staValue = boxerContent.Stamina + gloveContent.Stamina + shortContent.Stamina;
            int speValue = boxerContent.Speed + gloveContent.Speed + shortContent.Speed;
            // Both private overloads end here, so the player and the enemy rows are drawn the same
            // way.
            SerBoxerPropertyInfo(vitValue, strValue, staValue, speValue);
        }

        /// <summary>
        /// 展示玩家基础属性信息
        /// </summary>
        /// <param name="name"></param>
        private void ShowInfo(string name, string clubName, string pathClubFlag, string pathClubColor, int clubScore, BoxerContent boxerContent, int vit, int str, int sta, int spe)
        {
            //显示名字、地区和排名
            SetNameAndClubInfo(name, clubName, pathClubFlag, pathClubColor, clubScore, boxerContent);

            //显示属性
            SerBoxerPropertyInfo(vit, str, sta, spe);
        }

        /// <summary>
        /// 设置名字和俱乐部信息
        /// </summary>
        /// <param name="name"></param>
        private void SetNameAndClubInfo(string name, string clubName, string pathClubFlag, string pathClubColor, int clubScore, BoxerContent boxerContent)
        {
            // Rank shows the club score as plain text, and the boxer's flag comes from its
            // BoxerContent, not from the club.
            _txtName.text = name;
            _txtClubName.text = clubName;
            _txtRankScore.text = clubScore.ToString();
            // Sprites are loaded from the given paths on every call.
            _imgFlag.sprite = UITools.LoadSprite(boxerContent.FlagIconPath);
            _imgClubFlag.sprite = UITools.LoadSprite(pathClubFlag);
            _imgClubColor.sprite = UITools.LoadSprite(pathClubColor);
        }

        /// <summary>
        /// 设置玩家初始属性信息
        /// </summary>
        /// <param name="vit"></param>
        /// <param name="str"></param>
        /// <param name="sta"></param>
        /// <param name="spe"></param>
        private void SerBoxerPropertyInfo(int vit, int str, int sta, int spe)
        {
            // Each row formats and fills itself against the same 500 maximum.
            _vitPropertyInfo.ShowProperty(vit);
            _strPropertyInfo.ShowProperty(str);
            _staPropertyInfo.ShowProperty(sta);
            _spePropertyInfo.ShowProperty(spe);
        }

        /// <summary>
        /// 显示基础信息，通过Id
        /// </summary>
        /// <param name="name"></param>
        /// <param name="boxerId"></param>
        /// <param name="gloveId"></param>
        /// <param name="shortId"></param>
        public void ShowInfo(string name, string clubName, string pathClubFlag, string pathClubColor, int clubScore, int boxerId, int gloveId, int shortId)
        {
            // Resolves the ids into content records and passes them to the overload that sums
            // equipment stats.
            ContentManager mgr = ContentManager.Instance;

            BoxerContent boxerContent = mgr.FindContent<BoxerContent>(boxerId, mgr.DicBoxerContents);
            GloveContent gloveContent = mgr.FindContent<GloveContent>(gloveId, mgr.DicGlovesContents);
            ShortContent shortContent = mgr.FindContent<ShortContent>(shortId, mgr.DicShortsContents);

            ShowInfo(name, clubName, pathClubFlag, pathClubColor, clubScore, boxerContent, gloveContent, shortContent);
        }

        /// <summary>
        /// 显示基础信息，通过Content
        /// </summary>
        /// <param name="name"></param>
        /// <param name="boxerId"></param>
        /// <param name="vit"></param>
        /// <param name="str"></param>
        /// <param name="sta"></param>
        /// <param name="spe"></param>
        public void ShowInfo(string name, ClubContent clubContent, int clubScore, int boxerId, int vit, int str, int sta, int spe)
        {
            // The boxer content is needed only for the flag icon; the stats are the values passed
            // in.
            ContentManager mgr = ContentManager.Instance;

            BoxerContent boxerContent = mgr.FindContent<BoxerContent>(boxerId, mgr.DicBoxerContents);
            // The club name is localized through the club's name id.
            string clubName = LanguageManager.Instance.GetValue(clubContent.NameId);

            // The club's logo and bottom colour paths stand in for the flag and colour paths that
            // the player side reads from save data.
            ShowInfo(name, clubName, clubContent.LogoIconPath, clubContent.BottomColorPath, clubScore, boxerContent, vit, str, sta, spe);
        }
    }

    /// <summary>
    /// 一个属性值
    /// </summary>
    private class ReadyDialogBoxerProperty
    {
        #region Private Fields
        /// <summary>
        /// Colour given to the numeric part of the value text.
        /// </summary>
        private const string COLOR_PROPERTY = "#DE542AFF";

        private Transform _root;

        private Text _txtTitle;
        private Image _imgProcBottom;
        private Image _imgProc;
        private Text _txtValue;

        private FilledHorizontalImgBar _filledHorizontalImgBar;
        private PropertyType _propertyType;
        #endregion

        #region Interface Methods
        public ReadyDialogBoxerProperty(PropertyType propertyType, Transform root)
        {
            _propertyType = propertyType;
            _root = root;
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            _txtTitle = _root.Find("Txt_Title").GetComponent<Text>();
            _imgProcBottom = _root.Find("Img_BottomBar").GetComponent<Image>();
            _imgProc = _root.Find("Img_ValueBar").GetComponent<Image>();
            _txtValue = _root.Find("Txt_Value").GetComponent<Text>();

            // The bar's full width is taken from the bottom bar's width, so the fill lines up with
            // the background.
            _filledHorizontalImgBar = new FilledHorizontalImgBar(_imgProc, _imgProcBottom.rectTransform.sizeDelta.x);
        }

        /// <summary>
        /// 刷新属性
        /// </summary>
        /// <param name="property"></param>
        public void ShowProperty(int property)
        {
            // Text shows the value over 500, for example "170/500".
            _txtValue.text = FormatProperty(property);
            // Normalizes against 500: a value of 250 gives a fill of 0.5.
            _filledHorizontalImgBar.SetFillAmount(property / 500f);

            // The title is set again on every refresh from the row's property type.
            switch (_propertyType)
            {
                case PropertyType.Vitality:
                    _txtTitle.text = LanguageManager.Instance.GetValue(3001001);
                    break;
                case PropertyType.Strength:
                    _txtTitle.text = LanguageManager.Instance.GetValue(3001002);
                    break;
                case PropertyType.Stamina:
                    _txtTitle.text = LanguageManager.Instance.GetValue(3001003);
                    break;
                case PropertyType.Speed:
                    _txtTitle.text = LanguageManager.Instance.GetValue(3001004);
                    break;
                // Any other type leaves the title text unchanged.
                default:
                    break;
            }
        }

        private string FormatProperty(int propertyValue)
        {
            string colorStr = propertyValue.ToString();

            // Only the number is wrapped in colour; the "/500" appended next keeps the default
            // text colour.
            colorStr = UITools.SetTxtContentColor(COLOR_PROPERTY, colorStr);

            colorStr = colorStr +
                "/" + 500;

            return colorStr;
        }

        #endregion
    }
    #endregion
}
