/*
 * Keeps the hop game's score, background colour, and pause and result panels, and other code
 * reaches it through the static instance set in Awake. GetScore adds to a running total and shows
 * it, and ShowResultPanel copies that total to the result text. PauseButton stops time only while
 * can_pause is true, and ContinueButton restores time scale 1.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hop game's UI: the score, the background colour, the pause and result panels and the revive.
/// </summary>
public class UIManager : MonoBehaviour {

    public static UIManager instance;

    //是否可以暂停 (失败时不可以)
    public bool can_pause;
    public Player player;
    public Camera bgCamera;
    public Text scoreText;
    public GameObject pausePanel;
    public GameObject resultPanel;
    public Text resultScoreText;

    //背景颜色 依次更换
    private Color[] m_bgColors = { new Color(0.98f, 0.87f, 0.72f), new Color(0.74f, 0.89f, 0.97f), new Color(0.86f, 0.80f, 0.97f), new Color(0.80f, 0.94f, 0.80f) };
    private int m_colorIndex = -1;
    private int m_score;

    void Awake() {
        instance = this;
    }

    public void ChangBgColor() {
        // The index starts at -1, so the first call picks colour 0; with four colours, the fifth
        // call wraps back to 0.
        m_colorIndex = (m_colorIndex + 1) % m_bgColors.Length;
        bgCamera.backgroundColor = m_bgColors[m_colorIndex];
    }

    public void GetScore(int _score) {
        m_score += _score;
        scoreText.text = m_score.ToString();
    }

    public void ShowResultPanel() {
        resultScoreText.text = m_score.ToString();
        resultPanel.SetActive(true);
    }

    public void CloseResultPanel() {
        resultPanel.SetActive(false);
    }

    //复活按钮
    public void ResurgenceButton() {
        player.Resurgence();
    }

    public void PauseButton() {
        if (!can_pause) {
            return;
        }
        // A time scale of 0 freezes everything driven by scaled time until ContinueButton sets it
        // back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
    }

    public void ContinueButton() {
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }
}
