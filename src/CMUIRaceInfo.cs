/*
 * On show, clones the hidden head template once per AI player. Each clone gets a CMRaceHeadItem
 * for that rival and the player, plus a picture chosen from CMRoleInfoData. On hide the clones are
 * destroyed, so each show starts with a fresh set. Every frame the rank text is refreshed from the
 * game panel's character.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Race overlay: the player's place out of the field, and one head per AI rival moving along the
/// lanes (CMRaceHeadItem).
/// </summary>
public class CMUIRaceInfo : UIElement
{
    private const string HEADPATH = "Image/CM/CMGamePanel/{0}";
    private CMGamePanel mGamePanel;
    private UIText mTxtRank;
    private GameObject mObjOriginHead;
    private List<GameObject> mListHead = new List<GameObject>();

    protected override void OnCreate()
    {
        mTxtRank = GetElement<UIText>("Rank/TxtRank");
        mObjOriginHead = transform.FindChild("Heads/1").gameObject;
        mObjOriginHead.SetActive(false);
    }

    public void SetGamePanel(CMGamePanel panel)
    {
        mGamePanel = panel;
    }

    protected override void OnShow()
    {
        base.OnShow();
        SEHPlayer player = SEHCharacterManager.Instance.pPlayer;
        List<SEHAIPlayer> listAI = SEHCharacterManager.Instance.pLstAIPlayer;
        for (int i = 0, max = listAI.Count; i < max; i++)
        {
            GameObject head = Instantiate(mObjOriginHead, mObjOriginHead.transform.parent);
            head.name = listAI[i].m_strPlayerName + "_Head";
            head.AddComponent<CMRaceHeadItem>().Create(player, listAI[i]);
            // The AI's player name is used as an integer id into CMRoleInfoData, whose pRaceImg
            // names the head picture.
            head.GetComponent<Image>().overrideSprite = ObjectLoader.GetSpriteBySpriteHolder(string.Format(HEADPATH, ConfigDataT<CMRoleInfoData>.dataMap[int.Parse(listAI[i].m_strPlayerName)].pRaceImg));
            head.SetActive(true);
            mListHead.Add(head);
        }
    }

    protected override void OnHide()
    {
        base.OnHide();
        foreach (GameObject head in mListHead)
        {
            Destroy(head);
        }
        mListHead.Clear();
    }

    private void Update()
    {
        // SetGamePanel has to be called before the first frame. Until the panel has a character,
        // the rank text is left as it is.
        if (mGamePanel.pCharacter == null)
        {
            return;
        }
        // The field is every AI plus the player, so second place with 3 AIs reads 2/4.
        mTxtRank.SetText(mGamePanel.pCharacter.pCurRanking + "/" + (SEHCharacterManager.Instance.pLstAIPlayer.Count + 1));
    }
}
