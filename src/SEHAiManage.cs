/*
 * Spawns the AI racers for the current level and exposes itself as a scene singleton: Awake sets
 * the instance and OnDisable clears it. Init removes the player's own model name from a pool of
 * five names. It then creates one to four AIs on fixed road positions, each taking a distinct name
 * out of the pool. LineAILogic keeps the AIs inside a z window around the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class SEHAiManage : MonoBehaviour
{

	private float m_fResetFrontDis;

	private float m_fResetBackDis;

	private float[] m_fFrontOffset;

	private static SEHAiManage mInstance = null;

	private List<string> m_lstRandPlayerName;

	public static SEHAiManage Instance
	{
		get
		{
			return mInstance;
		}
	}

	public SEHAiManage()
	{
		// Window limits used by LineAILogic: at most 360 units ahead of the player and 150 behind.
		m_fResetFrontDis = 360f;
		m_fResetBackDis = -150f;
		List<string> list = new List<string>();
		list.Add("1101");
		list.Add("2101");
		list.Add("3101");
		list.Add("4101");
		list.Add("5101");
		m_lstRandPlayerName = list;
	}

	private void Awake()
	{
		mInstance = this;
	}

	public void Init()
	{
		// Nothing is spawned when the current level id has no level data.
		if (!ConfigDataT<CMLevelData>.dataMap.ContainsKey(RCPlayerData.Instance.pCurUniqueLevelID))
		{
			return;
		}
		// Keeps AIs from using the player's model; the list is left unchanged if the name isn't in
		// it.
		m_lstRandPlayerName.Remove(RCPlayerData.Instance.pInGameModelName.ToString());
		int pLevelType = ConfigDataT<CMLevelData>.dataMap[RCPlayerData.Instance.pCurUniqueLevelID].pLevelType;
		// Type 3 creates two random-mode AIs at road positions 1 and 3. Type 1 creates one
		// scripted AI at position 1. Every other type creates scripted AIs at positions 0, 1, 3
		// and 4.
		if (pLevelType == 3)
		{
			CreateRandAIPlayer(1, true);
			CreateRandAIPlayer(3, true);
		}
		else
		{
			if (pLevelType == 1)
			{
				CreateRandAIPlayer(1);
				return;
			}
			CreateRandAIPlayer(0);
			CreateRandAIPlayer(1);
			CreateRandAIPlayer(3);
			CreateRandAIPlayer(4);
		}
	}

	/// <summary>
	/// The vehicle and the name are each picked uniformly, and the name is then removed so later
	/// calls get distinct names. Name "4101" always gets an empty vehicle name. The pool must still
	/// hold a name, since indexing an empty list throws.
	/// </summary>
	private void CreateRandAIPlayer(int _roadPos, bool _randAI = false)
	{
		string[] vehicles = new string[5] { "Motorcycle", "Bicycle", "Scooter", "Jeep", "Airship" };
		int index = Random.Range(0, vehicles.Length);
		string vehicleName = vehicles[index];
		index = Random.Range(0, m_lstRandPlayerName.Count);
		string playerName = m_lstRandPlayerName[index];
		if (playerName == "4101")
		{
			vehicleName = string.Empty;
		}
		SEHCharacterManager.Instance.CreateAIPlayer(playerName, vehicleName, _roadPos, _randAI);
		m_lstRandPlayerName.Remove(playerName);
	}

	private void OnDisable()
	{
		mInstance = null;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The offset array is sized from the AI count on first use and never resized. An AI more than
	/// 360 ahead is put back at exactly 360 ahead, and the excess is stored. While a stored excess
	/// remains, the AI is held at 360 ahead and the excess drops by the player's speed each call.
	/// For example, an AI 400 ahead stores 40; at player speed 15 it is held for three more calls
	/// (25, 10, then 0). An AI more than 150 behind is moved up to 150 behind, and nothing is
	/// stored.
	/// </summary>
	private void LineAILogic()
	{
		List<SEHAIPlayer> lstAIPlayer = SEHCharacterManager.Instance.pLstAIPlayer;
		SEHPlayer pPlayer = SEHCharacterManager.Instance.pPlayer;
		if (pPlayer == null)
		{
			return;
		}
		if (m_fFrontOffset == null)
		{
			m_fFrontOffset = new float[lstAIPlayer.Count];
			for (int i = 0; i < m_fFrontOffset.Length; i++)
			{
				m_fFrontOffset[i] = 0f;
			}
		}
		for (int j = 0; j < m_fFrontOffset.Length; j++)
		{
			if (m_fFrontOffset[j] > 0f)
			{
				m_fFrontOffset[j] -= pPlayer.GetPlayerCurSpeed();
				Vector3 position = lstAIPlayer[j].transform.position;
				position.z = pPlayer.transform.position.z + m_fResetFrontDis;
				lstAIPlayer[j].transform.position = position;
				if (m_fFrontOffset[j] <= 0f)
				{
					m_fFrontOffset[j] = 0f;
				}
			}
		}
		for (int k = 0; k < lstAIPlayer.Count; k++)
		{
			Vector3 offset = lstAIPlayer[k].transform.position - pPlayer.transform.position;
			if (offset.z > m_fResetFrontDis)
			{
				m_fFrontOffset[k] += offset.z - m_fResetFrontDis;
				Vector3 position = lstAIPlayer[k].transform.position;
				position.z = pPlayer.transform.position.z + m_fResetFrontDis;
				lstAIPlayer[k].transform.position = position;
			}
			else if (offset.z < m_fResetBackDis)
			{
				Vector3 position = lstAIPlayer[k].transform.position;
				position.z = pPlayer.transform.position.z + m_fResetBackDis;
				lstAIPlayer[k].transform.position = position;
			}
		}
	}
}
