using UnityEngine;

/// <summary>
/// Plain stand-in for the platform bridge (channel switches, analytics, ads and billing), which is not
/// on this machine: every switch answers off, nothing is bought, and ads are never shown; the calls are
/// only logged. BTOffice (unlock everything) stays off.
/// </summary>
public class SystemCaller
{
    private const int Off = 0;

    public int BTOffice() { return Off; }
    public int Buy_Function() { return Off; }
    public int DollGameCtl() { return Off; }
    public int DollGameAct() { return Off; }
    public int OSneeds_Function() { return Off; }
    public int EGneeds_Function() { return Off; }
    public int Customneeds_Function() { return Off; }
    public int MoreGame_Function() { return Off; }
    public void MoreGameStart_Function() { Debug.Log("SystemCaller: more games (not on this machine)"); }
    public int GameAct_Function() { return Off; }
    public void GameActStart_Function() { Debug.Log("SystemCaller: game activity (not on this machine)"); }
    public int GameInSideAct_Function() { return TestInSideAct ? 1 : Off; }
    public int HolidayCtl() { return Off; }
    public int TouShu_Ctl() { return Off; }
    public int DropA_Function() { return Off; }
    public int FreeToyADCtl() { return Off; }
    public int EAni_Function() { return Off; }
    public int ShowTip_Function() { return Off; }
    public int ShowTipHD_Function() { return Off; }
    public int PublishMentGame() { return Off; }
    public int LanguageSwitch() { return Off; }
    public int OfficialAccount_Control() { return Off; }
    public string ADThirdCtl_Function() { return "0000"; }
    /// <summary>The about text the platform gives: here the program's own name and version.</summary>
    public string AboutInfo() { return Application.productName + " " + Application.version; }
    public string StateMent_Function() { return ""; }
    public void OnEvent(string type, string name, string value) { Debug.Log("SystemCaller event " + type + " " + name + " " + value); }
    public void FinishLevel(string level) { Debug.Log("SystemCaller finish level " + level); }
    public void FailLevel(string level) { Debug.Log("SystemCaller fail level " + level); }
    public void DisplayADNotify(string id) { }
    public void HideADNotify(string id) { }
    public void ADThirdShow_Function(int type, string id) { }

    /// <summary>Set only by a test's own call: the in-game online activities switched on (default off).</summary>
    public static bool TestInSideAct;
    /// <summary>Set only by a test's own call: the platform's answer to a purchase (default unpaid).</summary>
    public static bool TestPaid;
    /// <summary>A purchase: the answer goes back as the platform's message to PaymentManager.PaySuccess.</summary>
    public void Pay_Function()
    {
        Debug.Log("SystemCaller pay: " + (TestPaid ? "paid (set by a test)" : "unpaid"));
        GameObject receiver = GameObject.Find("PaymentManager");
        if (receiver != null) receiver.SendMessage("PaySuccess", TestPaid ? "succeed" : "fail");
    }
}
