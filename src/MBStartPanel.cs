/*
 * On the start screen, the start button swaps this panel for the in-game HUD. The back button
 * destroys several objects and removes the registered systems before loading scene "1". Show and
 * Hide pass the identifier "11" to SystemCaller.
 */
using UnityEngine;

public class MBStartPanel : UIBoxBase
{
    QQKPUIButton m_btnStart;
    QQKPUIButton m_btnBack;
    protected override void OnCreate()
    {
        base.OnCreate();
        m_btnStart = this.GetElement<QQKPUIButton>("Btn");
        m_btnStart.OnBindEventClick(Click);
        m_btnBack = this.GetElement<QQKPUIButton>("BtnBack");
        m_btnBack.OnBindEventClick(Click);
    }

    public override void Hide()
    {
        base.Hide();

        SingletonNoMono<SystemCaller>.Instance.HideADNotify("11");
    }

    public override void Show()
    {
        base.Show();

        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("11");
    }

    void Click(GameObject _obj)
    {
        if(_obj == m_btnStart.gameObject)
        {
            // This panel hides before the HUD is shown, so its own Hide call to SystemCaller runs
            // first.
            Hide();

            QQKPUIManager.Instance.CreateAndGetUIPage<MBGamePanel>().Show();
        }
        else if (_obj == m_btnBack.gameObject)
        {
            // Both objects are looked up by name and destroyed only if found. The UI camera is
            // destroyed unconditionally, and the systems are removed before the scene load.
            GameObject go = GameObject.Find("Singleton of PoolsManager");
            if (go != null)
            {
                Destroy(go);
            }

            go = GameObject.Find("SkyBoxPlane(Clone)");
            if (go != null)
            {
                Destroy(go);
            }

            Destroy(QQKPUIManager.Instance.pUICamera.gameObject);

            SingletonNoMono<SystemManager>.Instance.RemoveSystem();

            Application.LoadLevel("1");
        }
        
    }

    void Start ()
    {
	
	}

    void OnEnable()
    {
        
    }

	void Update () 
    {
	}
}
