/*
 * Computes a half-circle of coin positions around this object each time it is enabled. OnEnable
 * raises a flag, and the next Update runs Init once. Init asks ItemSpawnerHelper for mSpawnCount
 * offsets and moves them to world space by adding transform.position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemParabolaCoin : MonoBehaviour
{
	int mSpawnCount = 6; // mSpawnItemPosList.Count
	float mfDistance = 10f;
	bool m_bIsInit = false;

	List<Vector3> mSpawnItemPosList = new List<Vector3>(); // Item position
	float mfGravity = 28f;

	#region MonoBehaviour Functions
	void OnEnable()
	{
		m_bIsInit = true;
	}

	void Init()
	{
		SEHPlayer _player = SEHCharacterManager.Instance.pPlayer;
		float _fHeight = 25f;
		if (_fHeight <= 0)
		{
			_fHeight = 20;
		}
		if (_fHeight >= 33)
		{
			_fHeight = 33;
		}
		mSpawnItemPosList = ItemSpawnerHelper.GenerateGoldPositions(ItemSpawnerHelper.AlignMode.HalfCircle, Vector3.zero, mSpawnCount, 20f, 1f, _fHeight - 3, mfGravity, Vector3.zero, 0);
		for (int i = 0; i < mSpawnItemPosList.Count; i++)
		{
			mSpawnItemPosList[i] = mSpawnItemPosList[i] + transform.position;
		}

		StartCoroutine(SpawnAction());
	}

	void Update()
	{
		if (m_bIsInit)
		{
			Init();
			m_bIsInit = false;
		}
	}
	#endregion

	#region public Action
	IEnumerator SpawnAction()
	{
		for (int i = 0; i < mSpawnItemPosList.Count; i++)
		{
			// Waits one end-of-frame per stored position.
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
}
