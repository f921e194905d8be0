/*
 * A transition panel that, once shown, waits about a tenth of a second, releases the scene
 * sections and loads the "Empty" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MBBlackPanel : UIBoxBase
{
    float m_fTime;

    protected override void OnCreate()
    {
        base.OnCreate();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();

        // Time is restored to normal here because the timer adds scaled deltaTime. If a pause
        // panel had left timeScale at 0, the timer would never advance.
        Time.timeScale = 1;


        m_fTime = 0;
    }

	void Update () 
    {

        m_fTime += Time.deltaTime;
        if (m_fTime >= 0.1f)
        {
            // Pushing the timer far below zero stops the threshold from being reached again, so
            // the release and load run once per Show.
            m_fTime = -1000;
            SceneSectionManager.Instance.Release();

            Application.LoadLevel("Empty");
        }
	}

    IEnumerator DD()
    {
        yield return 0;
    }

}
