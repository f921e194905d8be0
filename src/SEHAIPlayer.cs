/*
 * Drives a computer-controlled racer built on the shared character class. Init picks its car data
 * and speed stats from the level type. Each physics step, FixedLogic then steers it either from
 * scripted road-point actions or from timed random choices, depending on pIsRandAI. In both modes
 * RestrictAIOffset ties its speed to the human player once the two are far enough apart.
 * SetAIPoint must be called after Init, because Init creates the road-point helper it uses.
 */
using System.Collections.Generic;
using UnityEngine;

public class SEHAIPlayer : SEHCharacter
{

	private float m_fCarAlpha = 1f;

	private bool m_bIsFirstPlane = true;

	private float m_fLastCarAlpha;

	private SEHLevelAIData m_levelAIData;

	private SEHAIRoadPoint m_aiRoadPoint;

	private float m_fRandTime;

	private float m_fCurRandTime;

	private int m_iBehavior;

	private float m_fRandSpeedTime;

	private float m_fRandSpeedCurTime;

	private int m_iRandSpeedType;

	private float m_fRandAiSpeedValue;

	private float m_fRandAiGetPlayerSpeed;

	public int pAiOrderID { get; set; }

	public bool pIsRandAI { get; set; }

	/// <summary>
	/// In level type 3 the AI copies the human player's car, prepares the random-behaviour timer
	/// and rolls a speed factor between 0.9 and 1.1. Otherwise its stats come from the level AI
	/// table. The table key is the online difficulty plus one, plus 1000 more in level type 1, so
	/// difficulty 2 in type 1 reads key 1003. Each stat list is indexed by pAiOrderID, so that id
	/// must be set before Init runs.
	/// </summary>
	public override void Init()
	{
		base.Init();
		m_bUseTurnAbout = false;
		// The root and its direct children move to the Prop layer; deeper descendants keep their
		// layers.
		base.transform.gameObject.layer = (int)EItemLayer.Prop;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.layer = (int)EItemLayer.Prop;
		}
		int levelAIKey = MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty + 1;
		int pLevelType = ConfigDataT<CMLevelData>.dataMap[RCPlayerData.Instance.pCurUniqueLevelID].pLevelType;
		if (pLevelType == 3)
		{
			m_characterData = SEHCharacterData.GetDicCharacterData(SEHCharacterManager.Instance.pPlayer.m_strCarName);
			m_characterUseData = new SEHCharacterUseData(m_characterData);
			m_characterUseData.CommonGetData(m_characterData.id);
			InitRandAI();
			m_fRandAiSpeedValue = Random.Range(0.9f, 1.1f);
		}
		else
		{
			m_characterData = SEHCharacterData.GetDicCharacterData(m_strCarName);
			m_characterUseData = new SEHCharacterUseData(m_characterData);
			if (pLevelType == 1)
			{
				levelAIKey += 1000;
			}
			m_levelAIData = ConfigDataT<SEHLevelAIData>.dataMap[levelAIKey];
			int speedLevel = m_levelAIData.GetLstSpeedLevel()[pAiOrderID];
			int addSpeedLevel = m_levelAIData.GetLstAddSpeedLevel()[pAiOrderID];
			int n2oLevel = m_levelAIData.GetLstN2oLevel()[pAiOrderID];
			int colSlowLevel = m_levelAIData.GetLstColSlowLevel()[pAiOrderID];
			m_characterUseData.GetAISetCarBase(m_characterData.id, speedLevel, addSpeedLevel, n2oLevel, colSlowLevel);
		}
		m_aiRoadPoint = new SEHAIRoadPoint();
		m_characterCollider.CreateAIColliderPlayer(this);
		m_characterCollider.CreateAITrigger(this);
		m_bIsUseRayCheckRoadPoint = false;
	}

	/// <summary>
	/// Random-mode AIs cap their speed before picking a move; scripted AIs apply the road-point
	/// action first and then cap.
	/// </summary>
	public override void FixedLogic()
	{
		base.FixedLogic();
		if (pIsRandAI)
		{
			RestrictAIOffset();
			RandAILogic();
		}
		else
		{
			AIPointLogic();
			RestrictAIOffset();
		}
	}

	public override void Logic()
	{
		base.Logic();
	}

	public override void ActivePlane(bool _active)
	{
		base.ActivePlane(_active);
	}

	public void BeginRun()
	{
		// Random.Range with int bounds never returns the upper bound, so a scripted AI gets the
		// start boost with a one-in-two chance; random-mode AIs never get it.
		if (!pIsRandAI && Random.Range(0, 2) == 0)
		{
			CallBeginSpeedUp();
		}
		SetBehaviorStatus(ESEHCharacterMotion.Run);
	}

	public void SetMeshRendererAlpha(float _a)
	{
		for (int i = 0; i < m_lstCharacterMesRenderer.Count; i++)
		{
			m_lstCharacterMesRenderer[i].SetMeshRendererAlpha(_a);
		}
	}

	public void SetAIPoint(List<PointClass> _lstPointClass)
	{
		// Every lane is loaded, then only the lane matching pAiOrderID is copied into the active
		// route; an id outside 0–4 leaves the route empty, so AIPointLogic yields no actions.
		m_aiRoadPoint.SetAIPoint(_lstPointClass);
		m_aiRoadPoint.SelectIdRoadPoint(pAiOrderID);
	}

	private void AIPointLogic()
	{
		// Road points are followed only while m_bIsRoadPoint is false. Codes 1–3 shift left by
		// that many lanes, 4–6 shift right by 1–3 lanes, and 7 calls ColCarSubSpeed; -1 and any
		// other value do nothing.
		if (!m_bIsRoadPoint)
		{
			int action = m_aiRoadPoint.AIPointLogic(base.transform.position);
			if (action > 0)
			{
				switch (action)
				{
				case 1:
					CallLMove();
					break;
				case 2:
					CallLMove(2);
					break;
				case 3:
					CallLMove(3);
					break;
				case 4:
					CallRMove();
					break;
				case 5:
					CallRMove(2);
					break;
				case 6:
					CallRMove(3);
					break;
				case 7:
					ColCarSubSpeed();
					break;
				}
			}
		}
	}

	private void InitRandAI()
	{
		// Delay before the next random behaviour, between 0 and 2 seconds.
		m_fRandTime = Random.Range(0f, 2f);
		m_fCurRandTime = 0f;
	}

	private void ResetRandSpeedTime()
	{
		m_fRandSpeedTime = Random.Range(1, 4);
		m_fRandSpeedCurTime = 0f;
	}

	private void RandAILogic()
	{
		SEHPlayer pPlayer = SEHCharacterManager.Instance.pPlayer;
		// A stopped human player also stops this AI by zeroing its relative speed.
		if (pPlayer.GetPlayerCurSpeed() == 0f)
		{
			SetRelativeSpeed(0f);
		}
		// Random behaviour runs only while m_bIsRoadPoint is true and the player is moving.
		if (!m_bIsRoadPoint || pPlayer.GetPlayerCurSpeed() == 0f)
		{
			return;
		}
		m_fCurRandTime += Time.deltaTime;
		if (!(m_fCurRandTime >= m_fRandTime))
		{
			return;
		}
		// Values 0–8 are equally likely: 0–1 do nothing, 2–3 move one lane left, 4 moves two left,
		// 5–6 move one right, 7 moves two right, and 8 calls ColCarSubSpeed. The timer is
		// re-rolled after every pick, including a no-op.
		m_iBehavior = Random.Range(0, 9);
		switch (m_iBehavior)
		{
		case 0:
		case 1:
			break;
		case 2:
		case 3:
			CallLMove();
			break;
		case 4:
			CallLMove(2);
			break;
		case 5:
		case 6:
			CallRMove();
			break;
		case 7:
			CallRMove(2);
			break;
		case 8:
			ColCarSubSpeed();
			break;
		}
		InitRandAI();
	}

	/// <summary>
	/// When this AI's pCurRanking is lower than the player's and they are over 280 apart, a faster
	/// AI is cut to the player's speed. When it is higher and they are over 80 apart, the AI is
	/// raised to a faster player's speed. Closer than these limits, the relative speed is reset.
	/// Equal rankings change nothing.
	/// </summary>
	private void RestrictAIOffset()
	{
		SEHPlayer pPlayer = SEHCharacterManager.Instance.pPlayer;
		if (pCurRanking < pPlayer.pCurRanking)
		{
			if (Vector3.Distance(base.transform.position, pPlayer.transform.position) > 280f)
			{
				if (GetPlayerCurSpeed() > pPlayer.GetPlayerCurSpeed())
				{
					SetRelativeSpeed(pPlayer.GetPlayerCurSpeed());
				}
			}
			else
			{
				ResetRelativeSpeed();
			}
		}
		else if (pPlayer.pCurRanking < pCurRanking)
		{
			if (Vector3.Distance(base.transform.position, pPlayer.transform.position) > 80f)
			{
				if (pPlayer.GetPlayerCurSpeed() > GetPlayerCurSpeed())
				{
					SetRelativeSpeed(pPlayer.GetPlayerCurSpeed());
				}
			}
			else
			{
				ResetRelativeSpeed();
			}
		}
	}
}
