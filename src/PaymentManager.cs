/*
 * Handles a payment result string. Only "succeed" marks the player as paid, saves PlayerData,
 * opens the main and big-texture panels and hides the pay panel. Any other value is ignored.
 */
using UnityEngine;

public class PaymentManager : MonoBehaviour
{

    string ss = "计费测试";

    void Start()
    {

    }

    public void PaySuccess(string _s)
    {
        if (_s == "succeed")
        {
            PlayerData.Instance.pPayFinish = 1;
            PlayerData.Instance.Save();
            MainPanel panel = YZDDUIManage.Instance.GetPanel("MainPanel") as MainPanel;
            panel.Open();

            BigTexturePanel panel2 = YZDDUIManage.Instance.GetPanel("BigTexturePanel") as BigTexturePanel;
            panel2.Open();
            PayPanel panel3 = YZDDUIManage.Instance.GetPanel("PayPanel") as PayPanel;
            panel3.Hide();
        }
    }
}
