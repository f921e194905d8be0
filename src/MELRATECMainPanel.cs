/*
 * Builds and drives a main menu panel. OnCreate looks up the buttons by element name, binds each
 * click to a handler, and calls TestInit to bind 28 numbered buttons to one shared handler. Most
 * handlers follow one pattern: ask the current game state for a UI page with CreateAndGetUIPage,
 * check it for null, then call Show on it. OnMoreGameText reads the clicked object's name to
 * choose both the package panel type and the ShopID handed to it. OnShow hides the activity button
 * and any CommonPanel, then saves the player's config data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;



/// <summary>
/// Overrides the UIBoxBase hooks OnCreate, OnShow and OnHide; when each hook runs is decided by the
/// base class, but OnShow relies on fields that OnCreate assigns.
/// </summary>
public class MELRATECMainPanel : UIBoxBase
{
    /// <summary>
    /// The four mode buttons are kept as fields, not just bound, because OnCreate also collects
    /// them into BtnList.
    /// </summary>
    private QQKPUIButton RushModeBtn;
    private QQKPUIButton EndlessModeBtn;
    private QQKPUIButton BattleModeBtn;
    private QQKPUIButton JoyModeBtn;
    private QQKPUIButton TouShuBtn;
    /// <summary>
    /// Kept as a field so OnShow can switch its GameObject's active state each time the panel is
    /// shown.
    /// </summary>
    private QQKPUIButton ActivityGameBtn;
    private QQKPUIButton MoreGameBtn;

    private UIImage IconImg;
    /// <summary>
    /// Holds the four mode buttons in the order Rush, Endless, Battle, Joy, filled once in
    /// OnCreate.
    /// </summary>
    List<QQKPUIButton> BtnList = new List<QQKPUIButton>();
    /// <summary>
    /// Used as the active state for ActivityGameBtn in OnShow; every assignment in this class sets
    /// it to false.
    /// </summary>
    bool TestShow_Flag = false;
    private float clipLength;

    /// <summary>
    /// The tens group in each name (5x, 6x, 7x, 8x, 9x, 10x) decides which package panel
    /// OnMoreGameText opens, and in most branches the full number becomes the ShopID.
    /// </summary>
    private QQKPUIButton MoreGameBtn51;
    private QQKPUIButton MoreGameBtn52;
    private QQKPUIButton MoreGameBtn53;
    private QQKPUIButton MoreGameBtn54;
    private QQKPUIButton MoreGameBtn61;
    private QQKPUIButton MoreGameBtn62;
    private QQKPUIButton MoreGameBtn63;
    private QQKPUIButton MoreGameBtn64;
    private QQKPUIButton MoreGameBtn65;
    private QQKPUIButton MoreGameBtn66;
    private QQKPUIButton MoreGameBtn67;
    private QQKPUIButton MoreGameBtn68;
    private QQKPUIButton MoreGameBtn71;
    private QQKPUIButton MoreGameBtn72;
    private QQKPUIButton MoreGameBtn73;
    private QQKPUIButton MoreGameBtn74;
    private QQKPUIButton MoreGameBtn81;
    private QQKPUIButton MoreGameBtn82;
    private QQKPUIButton MoreGameBtn83;
    private QQKPUIButton MoreGameBtn84;
    private QQKPUIButton MoreGameBtn85;
    private QQKPUIButton MoreGameBtn91;
    private QQKPUIButton MoreGameBtn92;
    private QQKPUIButton MoreGameBtn93;
    private QQKPUIButton MoreGameBtn101;
    private QQKPUIButton MoreGameBtn102;
    private QQKPUIButton MoreGameBtn103;
    private QQKPUIButton MoreGameBtn104;

    /// <summary>
    /// Binding happens once here, so handlers are not re-bound on each show. The mode buttons are
    /// bound first and then added to BtnList, and TestInit runs last so the numbered buttons exist
    /// as fields before anything toggles them.
    /// </summary>
    protected override void OnCreate()
    {
        // These three buttons are bound without being stored because nothing later needs to reach
        // them again.
        GetElement<QQKPUIButton>("ReturnBtn").OnBindEventClick(this.OnReturn);
        GetElement<QQKPUIButton>("SystemBtn").OnBindEventClick(this.OnSystem);
        GetElement<QQKPUIButton>("SignUpBtn").OnBindEventClick(this.OnSignUp);
        MoreGameBtn = GetElement<QQKPUIButton>("MoreGameBtn");
        MoreGameBtn.OnBindEventClick(this.OnMoreGame);
        TouShuBtn = GetElement<QQKPUIButton>("TouShuBtn");
        TouShuBtn.OnBindEventClick(this.OnTouShuBtn);
        ActivityGameBtn = GetElement<QQKPUIButton>("ActivityGameBtn");
        ActivityGameBtn.OnBindEventClick(this.OnActivityGameBtn);
        // Looked up by a child path ("BG/BG3") rather than a bare name, unlike the buttons above.
        IconImg = GetElement<UIImage>("BG/BG3");

        RushModeBtn = GetElement<QQKPUIButton>("RushModeBtn");
        RushModeBtn.OnBindEventClick(this.OnRushMode);
        EndlessModeBtn = GetElement<QQKPUIButton>("EndlessModeBtn");
        EndlessModeBtn.OnBindEventClick(this.OnEndlessMode);
        BattleModeBtn = GetElement<QQKPUIButton>("BattleModeBtn");
        BattleModeBtn.OnBindEventClick(this.OnBattleMode);
        JoyModeBtn = GetElement<QQKPUIButton>("JoyModeBtn");
        JoyModeBtn.OnBindEventClick(this.OnJoyMode);

        // The order of these Add calls fixes each button's index in BtnList.
        BtnList.Add(RushModeBtn);
        BtnList.Add(EndlessModeBtn);
        BtnList.Add(BattleModeBtn);
        BtnList.Add(JoyModeBtn);

        // Must run after the GetElement calls above only by convention; it does its own lookups
        // and stores the 28 numbered buttons for TextButtonShow.
        TestInit();
    }

    void OnReturn(GameObject go)
    {
    }

    void Update()
    {

    }

    void OnSystem(GameObject go)
    {
        // CreateAndGetUIPage is called on the current game state each click, so the page belongs
        // to whichever state is current at that moment.
        DLSettingPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLSettingPanel>();
        // The null check means a click that yields no page does nothing instead of throwing.
        if (null != panel)
        {
            panel.Show();
        }
    }

    void OnMoreGame(GameObject go)
    {
        
    }

    void OnTouShuBtn(GameObject go)
    {
        // Same fetch, null-check and Show pattern as OnSystem, with a different page type.
        DLTouSuPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLTouSuPanel>();
        if (null != panel)
        {
            panel.Show();
        }
    }
    void OnActivityGameBtn(GameObject go)
    {
        // Same pattern; this button can only be clicked while OnShow has left it active, and
        // OnShow hides it.
        ActivityGamePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<ActivityGamePanel>();
        if (null != panel)
        {
            panel.Show();
        }
    }
    void OnSignUp(GameObject go)
    {
        // Same pattern for DailyPanel; this handler only runs on a click of SignUpBtn.
        DailyPanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DailyPanel>();
        if (null != panel)
        {
            panel.Show();
        }
    }

    void OnRushMode(GameObject go)
    {
        // Hides this panel before opening the rush-mode page, whereas the other page-opening
        // handlers leave this panel shown.
        Hide();
        DLRushModPanel rushModPanel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<DLRushModPanel>();
        if (null != rushModPanel)
        {
            rushModPanel.Show();
        }
    }

    void OnEndlessMode(GameObject go)
    {
    }
    void OnBattleMode(GameObject go)
    {
    }
    void OnJoyMode(GameObject go)
    {
    }


    /// <summary>
    /// Resets TestShow_Flag so the next OnShow starts from false; base.OnHide is not called here,
    /// unlike OnShow, which calls base.OnShow.
    /// </summary>
    protected override void OnHide()
    {
        TestShow_Flag = false;
    }

    protected override void OnShow()
    {
        // Runs the base show logic before this panel adjusts its own buttons and the CommonPanel.
        base.OnShow();

        // Resetting the flag and then applying it hides ActivityGameBtn on every show. This line
        // needs OnCreate to have assigned ActivityGameBtn; while it is null it would throw.
        TestShow_Flag = false;
        ActivityGameBtn.gameObject.SetActive(TestShow_Flag);

        // GetUIPage is used here instead of CreateAndGetUIPage, so a CommonPanel is only hidden
        // when one is returned; a null result is skipped.
        CommonPanel comPanel = GameStateManager.Instance.pCurrentGS.GetUIPage<CommonPanel>();
        if (comPanel != null)
        {
            comPanel.Hide();
        }

        for (int i = 0; i < BtnList.Count; i++)
        {
        }

        //签到
        ShowDailyPanel(0f);
        // Saves the player's config data every time the panel is shown, after the buttons and
        // CommonPanel have been handled.
        DataCenter.Instance.PlayerData.SaveConfigData();
    } 

    void ActivityOnlineShow()
    {
    }

    void ShowDailyPanel(float s)
    {
    }

    /// <summary>
    /// Looks up and binds all 28 numbered buttons, each to OnMoreGameText, so one handler serves
    /// them all and tells them apart by name. The fields are stored so TextButtonShow can change
    /// their visibility later.
    /// </summary>
    void TestInit( )
    {
        // Each element key is the same string that OnMoreGameText compares against go.name, so the
        // lookup name and the dispatch name must stay in step.
        MoreGameBtn51 = GetElement<QQKPUIButton>("MoreGameBtn51");
        MoreGameBtn51.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn52 = GetElement<QQKPUIButton>("MoreGameBtn52");
        MoreGameBtn52.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn53 = GetElement<QQKPUIButton>("MoreGameBtn53");
        MoreGameBtn53.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn54 = GetElement<QQKPUIButton>("MoreGameBtn54");
        MoreGameBtn54.OnBindEventClick(this.OnMoreGameText);

        MoreGameBtn61 = GetElement<QQKPUIButton>("MoreGameBtn61");
        MoreGameBtn61.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn62 = GetElement<QQKPUIButton>("MoreGameBtn62");
        MoreGameBtn62.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn63 = GetElement<QQKPUIButton>("MoreGameBtn63");
        MoreGameBtn63.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn64 = GetElement<QQKPUIButton>("MoreGameBtn64");
        MoreGameBtn64.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn65 = GetElement<QQKPUIButton>("MoreGameBtn65");
        MoreGameBtn65.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn66 = GetElement<QQKPUIButton>("MoreGameBtn66");
        MoreGameBtn66.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn67 = GetElement<QQKPUIButton>("MoreGameBtn67");
        MoreGameBtn67.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn68 = GetElement<QQKPUIButton>("MoreGameBtn68");
        MoreGameBtn68.OnBindEventClick(this.OnMoreGameText);

        MoreGameBtn71 = GetElement<QQKPUIButton>("MoreGameBtn71");
        MoreGameBtn71.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn72 = GetElement<QQKPUIButton>("MoreGameBtn72");
        MoreGameBtn72.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn73 = GetElement<QQKPUIButton>("MoreGameBtn73");
        MoreGameBtn73.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn74 = GetElement<QQKPUIButton>("MoreGameBtn74");
        MoreGameBtn74.OnBindEventClick(this.OnMoreGameText);

        MoreGameBtn81 = GetElement<QQKPUIButton>("MoreGameBtn81");
        MoreGameBtn81.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn82 = GetElement<QQKPUIButton>("MoreGameBtn82");
        MoreGameBtn82.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn83 = GetElement<QQKPUIButton>("MoreGameBtn83");
        MoreGameBtn83.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn84 = GetElement<QQKPUIButton>("MoreGameBtn84");
        MoreGameBtn84.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn85 = GetElement<QQKPUIButton>("MoreGameBtn85");
        MoreGameBtn85.OnBindEventClick(this.OnMoreGameText);

        MoreGameBtn91 = GetElement<QQKPUIButton>("MoreGameBtn91");
        MoreGameBtn91.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn92 = GetElement<QQKPUIButton>("MoreGameBtn92");
        MoreGameBtn92.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn93 = GetElement<QQKPUIButton>("MoreGameBtn93");
        MoreGameBtn93.OnBindEventClick(this.OnMoreGameText);

        MoreGameBtn101 = GetElement<QQKPUIButton>("MoreGameBtn101");
        MoreGameBtn101.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn102 = GetElement<QQKPUIButton>("MoreGameBtn102");
        MoreGameBtn102.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn103 = GetElement<QQKPUIButton>("MoreGameBtn103");
        MoreGameBtn103.OnBindEventClick(this.OnMoreGameText);
        MoreGameBtn104 = GetElement<QQKPUIButton>("MoreGameBtn104");
        MoreGameBtn104.OnBindEventClick(this.OnMoreGameText);

    }
    /// <summary>
    /// Chooses a branch by the clicked GameObject's name, builds a fresh PackagePaymentInfo with
    /// only ShopID set, and opens the matching package panel with it. For example, a click on
    /// MoreGameBtn63 matches the 63 branch, sets ShopID 63 and opens a RolePackagePanel with that
    /// info. A name that matches no branch, such as MoreGameBtn51 (bound in TestInit but absent
    /// here), falls through and nothing happens.
    /// </summary>
    void OnMoreGameText(GameObject go)
    {
        // String.Equals is an exact, case-sensitive comparison, so renaming a button object in the
        // hierarchy stops its branch from matching without any error.
        if(go.name.Equals("MoreGameBtn52"))
        {
            // A new PackagePaymentInfo is made on each click, so no earlier click's values carry
            // over into this one.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 52;
            // The info object is passed into CreateAndGetUIPage, so the panel gets the ShopID at
            // creation time rather than being set afterwards.
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn53"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 53;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn54"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 54;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn61")) 
        {
            // The 6x buttons open the same RolePackagePanel type as the 5x ones; only the ShopID
            // tells them apart.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 61;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn62")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 62;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn63")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 63;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn64")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 64;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn65")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 65;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn66"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 66;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn67")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 67;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn68")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 68;
            RolePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<RolePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn71"))  
        {
            // The 7x group switches to GameFinishPackagePanel while still setting ShopID from the
            // button number, 71 here.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 71;
            GameFinishPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<GameFinishPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn72"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 72;
            GameFinishPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<GameFinishPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn73")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 73;
            GameFinishPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<GameFinishPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn74")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 74;
            GameFinishPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<GameFinishPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn81")) 
        {
            Debug.Log("86");
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 86;
            FirePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FirePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn82"))  
        {
            // The 8x group opens FirePackagePanel; for example, MoreGameBtn82 gives ShopID 82.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 82;
            FirePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FirePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn83"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 83;
            FirePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FirePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn84"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 84;
            FirePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FirePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn85")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 85;
            FirePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FirePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn91")) 
        {
            // The 9x group opens FreePackagePanel, with ShopIDs 91 to 93.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 91;
            FreePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn92")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 92;
            FreePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn93"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 93;
            FreePackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreePackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn101"))  
        {
            // The 10x group opens FreeTwoPackagePanel; here the ShopID has three digits, 101 to
            // 104.
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 101;
            FreeTwoPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreeTwoPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn102")) 
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 102;
            FreeTwoPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreeTwoPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn103"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 103;
            FreeTwoPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreeTwoPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
        else if (go.name.Equals("MoreGameBtn104"))  
        {
            PackagePaymentInfo pp = new PackagePaymentInfo();
            pp.ShopID = 104;
            FreeTwoPackagePanel panel = GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<FreeTwoPackagePanel>(pp);
            if (null != panel)
            {
                panel.Show();
            }
        }
    }
    /// <summary>
    /// An empty override without a base call means the base show animation does not run for this
    /// panel.
    /// </summary>
    public override void PlayShowAnimation()
    {
    }

    /// <summary>
    /// Sets the visibility of the numbered buttons from flag, except six that are forced hidden
    /// whatever flag is. With flag true, 22 buttons become active and MoreGameBtn51 to 54, 102 and
    /// 103 stay inactive; with flag false all 28 are inactive. It needs TestInit to have run so the
    /// fields are assigned.
    /// </summary>
    void TextButtonShow (bool flag)
    {
        // The whole 5x group ignores flag and is always switched off.
        MoreGameBtn51.gameObject.SetActive(false);
        MoreGameBtn52.gameObject.SetActive(false);
        MoreGameBtn53.gameObject.SetActive(false);
        MoreGameBtn54.gameObject.SetActive(false);

        // From here on each group follows flag, apart from the two 10x buttons below.
        MoreGameBtn61.gameObject.SetActive(flag);
        MoreGameBtn62.gameObject.SetActive(flag);
        MoreGameBtn63.gameObject.SetActive(flag);
        MoreGameBtn64.gameObject.SetActive(flag);
        MoreGameBtn65.gameObject.SetActive(flag);
        MoreGameBtn66.gameObject.SetActive(flag);
        MoreGameBtn67.gameObject.SetActive(flag);
        MoreGameBtn68.gameObject.SetActive(flag);

        MoreGameBtn71.gameObject.SetActive(flag);
        MoreGameBtn72.gameObject.SetActive(flag);
        MoreGameBtn73.gameObject.SetActive(flag);
        MoreGameBtn74.gameObject.SetActive(flag);

        MoreGameBtn81.gameObject.SetActive(flag);
        MoreGameBtn82.gameObject.SetActive(flag);
        MoreGameBtn83.gameObject.SetActive(flag);
        MoreGameBtn84.gameObject.SetActive(flag);
        MoreGameBtn85.gameObject.SetActive(flag);

        MoreGameBtn91.gameObject.SetActive(flag);
        MoreGameBtn92.gameObject.SetActive(flag);
        MoreGameBtn93.gameObject.SetActive(flag);

        MoreGameBtn101.gameObject.SetActive(flag);
        // MoreGameBtn102 and MoreGameBtn103 are switched off regardless of flag, while 101 and 104
        // in the same group follow it.
        MoreGameBtn102.gameObject.SetActive(false);
        MoreGameBtn103.gameObject.SetActive(false);
        MoreGameBtn104.gameObject.SetActive(flag);
    }

}
