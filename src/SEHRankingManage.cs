/*
 * Keeps pCurRanking current for the player and each AI while AIs exist. Init wraps each in a
 * SEHCharacterRankingDis2, player first. Update calls CheckRanking2 every frame, which updates
 * each entry, drops characters that have passed the game, sorts the rest by the entries' own
 * ordering and numbers them after the finished ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHRankingManage : MonoBehaviour
{
	List<SEHCharacterRankingID> m_lstRankingID = new List<SEHCharacterRankingID>();
	List<SEHCharacterRankingDis> m_lstRankingDis = new List<SEHCharacterRankingDis>(); //老方法 备用
	List<SEHCharacterRankingDis2> m_lstRankingDis2 = new List<SEHCharacterRankingDis2>(); // 新方法

	private float m_fTime;
	private int m_iAICount;
	private int m_iRanking = 1;

	void Start ()
	{
	}

	public void Init()
	{
		m_lstRankingDis2.Clear();
		// With no AIs the list stays empty and Update does nothing.
		m_iAICount = SEHCharacterManager.Instance.pLstAIPlayer.Count;
		if (m_iAICount > 0)
		{
			SetLstRankingDis2(SEHCharacterManager.Instance.pPlayer);
			for (int i = 0; i < SEHCharacterManager.Instance.pLstAIPlayer.Count; i++)
			{
				SetLstRankingDis2(SEHCharacterManager.Instance.pLstAIPlayer[i]);
			}
		}
		m_fTime = 10f;
		m_iRanking = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_iAICount > 0)
		{
		CheckRanking2();
		}
	}

	private void CheckRanking2()
	{
		foreach (SEHCharacterRankingDis2 _rd2 in m_lstRankingDis2)
		{
			_rd2.Logic();
		}

		List<SEHCharacterRankingDis2> finishedList = new List<SEHCharacterRankingDis2>();
		foreach (SEHCharacterRankingDis2 _rd2 in m_lstRankingDis2)
		{
			if (_rd2.m_character.pIsPassGame)
			{
				finishedList.Add(_rd2);
			}
		}
		for (int i = 0; i < finishedList.Count; i++)
		{
			m_lstRankingDis2.Remove(finishedList[i]);
			// Each finished character raises the first rank left for the others; finished
			// characters keep the rank they were last given.
			m_iRanking++;
		}


		List<SEHCharacterRankingDis2> unsortedCopy = new List<SEHCharacterRankingDis2>();
		foreach (SEHCharacterRankingDis2 _rd2 in m_lstRankingDis2)
		{
			unsortedCopy.Add(_rd2);
		}
		m_lstRankingDis2.Sort();

		// With one player and three AIs and one finished, m_iRanking is 2, and the three remaining
		// sorted entries get ranks 2, 3 and 4.
		int _rank = m_iRanking;
		foreach (SEHCharacterRankingDis2 _rd2 in m_lstRankingDis2)
		{
			_rd2.m_character.pCurRanking = _rank;
			_rank++;
		}
		m_lstRankingDis2.Clear();
		// Sort reorders in place, so the pre-sort copy becomes the list for the next frame and
		// keeps the insertion order.
		m_lstRankingDis2 = unsortedCopy;
	}

	void SetLstRankingID(SEHCharacter _character)
	{
		SEHCharacterRankingID ranking = new SEHCharacterRankingID();
		ranking.SetCharacter(_character);
		m_lstRankingID.Add(ranking);
	}

	void SetLstRankingDis2(SEHCharacter _character)
	{
		SEHCharacterRankingDis2 ranking = new SEHCharacterRankingDis2();
		ranking.SetCharacter(_character);
		m_lstRankingDis2.Add(ranking);
	}

	void SetLstRankingDis(SEHCharacter _character)
	{
		SEHCharacterRankingDis ranking = new SEHCharacterRankingDis();
		ranking.SetCharacter(_character);
		m_lstRankingDis.Add(ranking);
	}
}
