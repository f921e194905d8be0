using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A text of the CM UI; board is the Text it writes.
/// </summary>
public class UIText : UIElement
{
    private Text mText;

    public Text board
    {
        get
        {
            if (mText == null)
            {
                mText = GetComponent<Text>();
            }
            return mText;
        }
    }

    public void SetText(string text)
    {
        board.text = text;
    }

    public void SetText(int num)
    {
        board.text = num.ToString();
    }

    public void SetColor(Color color)
    {
        board.color = color;
    }
}
