using System;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Plain stand-in for the platform bridge (channel switches, analytics, ads and billing), which is not
/// on this machine: nothing is bought, ads are never shown, and the calls are only logged. BTOffice
/// (unlock everything) stays off. The channel switches are the platform's settings: each answers off
/// unless the CHANNEL_SWITCHES setting names it ("HolidayCtl,TouShu_Ctl,OSneeds_Function=3": a name
/// alone is 1).
/// </summary>
public class SystemCaller
{
    private const int Off = 0;

    /// <summary>The channel switch of the caller's name, as the CHANNEL_SWITCHES setting gives it.</summary>
    private static int Switch([CallerMemberName] string name = null)
    {
        string setting = Environment.GetEnvironmentVariable("CHANNEL_SWITCHES") ?? string.Empty;
        foreach (string item in setting.Split(','))
        {
            string[] pair = item.Trim().Split('=');
            if (pair[0] == name)
            {
                return pair.Length > 1 ? int.Parse(pair[1]) : 1;
            }
        }
        return Off;
    }

    public int BTOffice() { return Off; }
    public int Buy_Function() { return Switch(); }
    public int DollGameCtl() { return Switch(); }
    public void DollGameAct() { Debug.Log("SystemCaller: doll game (not on this machine)"); }
    public int OSneeds_Function() { return Switch(); }
    public int EGneeds_Function() { return Switch(); }
    public int Customneeds_Function() { return Switch(); }
    public int MoreGame_Function() { return Switch(); }
    public void MoreGameStart_Function() { Debug.Log("SystemCaller: more games (not on this machine)"); }
    public int GameAct_Function() { return Switch(); }
    public void GameActStart_Function() { Debug.Log("SystemCaller: game activity (not on this machine)"); }
    public int GameInSideAct_Function() { return Switch(); }
    public int HolidayCtl() { return Switch(); }
    public int TouShu_Ctl() { return Switch(); }
    public int DropA_Function() { return Switch(); }
    public int FreeToyADCtl() { return Switch(); }
    public int EAni_Function() { return Switch(); }
    public int ShowTip_Function() { return Switch(); }
    public int ShowTipHD_Function() { return Switch(); }
    public int PublishMentGame() { return Switch(); }
    public int LanguageSwitch() { return Switch(); }
    public int OfficialAccount_Control() { return Switch(); }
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

    /// <summary>Set only by a test's own call: the platform's answer to a purchase (default unpaid).</summary>
    public static bool TestPaid;
    /// <summary>A purchase: the answer goes back as the platform's message to PaymentManager.PaySuccess.</summary>
    public void Pay_Function()
    {
        Debug.Log("SystemCaller pay: " + (TestPaid ? "paid (set by a test)" : "unpaid"));
        GameObject receiver = GameObject.Find("PaymentManager");
        if (receiver != null) receiver.SendMessage("PaySuccess", TestPaid ? "succeed" : "fail");
    }

    /// <summary>A gift pack bought: the platform's answer (unpaid unless a test set it paid).</summary>
    public bool Gift_Function(int id)
    {
        Debug.Log("SystemCaller gift " + id + ": " + (TestPaid ? "paid (set by a test)" : "unpaid"));
        return TestPaid;
    }
}
