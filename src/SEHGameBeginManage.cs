/*
 * Runs the pre-race sequence as a state machine, only for a level id present in the CMLevelData
 * config. Start spawns three camera prefabs, inactive, and widens the far clip. Once
 * SetStatus(Show) is called, Update advances through Show, Count3, Count2, Count1, Start and
 * Destory. SetStatus performs each state's entry actions: moving the camera rig under that state's
 * animated camera, showing countdown numbers, playing intro animations, starting the player and
 * AIs, and finally destroying the spawned cameras and itself.
 */
using UnityEngine;

public class SEHGameBeginManage : MonoBehaviour
{
	private static SEHGameBeginManage mInstance = null;
	public static SEHGameBeginManage Instance { get { return mInstance; } }

	private EGameBeginStatus m_curStatus;
	private float m_fTime;
	private Animator m_beginCameraShowAnim;
	private GameObject m_beginCamera3Obj;
	private GameObject m_beginCamera2Obj;

	private Transform m_cameraParent;

	private string m_strPath = "Prefabs/Camera/Main Camera/";

	void Awake()
	{
		// The last awakened instance wins; OnDestroy clears it, so Instance is null after the
		// sequence destroys itself.
		mInstance = this;
	}

	void OnDestroy()
	{
		mInstance = null;
		StopAllCoroutines();
	}

	// Use this for initialization
	void Start ()
	{
		if (ConfigDataT<CMLevelData>.dataMap.ContainsKey(RCPlayerData.Instance.pCurUniqueLevelID))
		{
			GameObject _beginCameraShowObj = Instantiate(Resources.Load(m_strPath + "BeginCameraShow")) as GameObject;
			m_beginCameraShowAnim = _beginCameraShowObj.GetComponent<Animator>();
			_beginCameraShowObj.SetActive(false);
			_beginCameraShowObj.transform.localPosition = Vector3.zero;

			m_beginCamera3Obj = Instantiate(Resources.Load(m_strPath + "BeginCamera3")) as GameObject;
			m_beginCamera3Obj.SetActive(false);
			m_beginCamera3Obj.transform.localPosition = Vector3.zero;

			m_beginCamera2Obj = Instantiate(Resources.Load(m_strPath + "BeginCamera2")) as GameObject;
			m_beginCamera2Obj.SetActive(false);
			m_beginCamera2Obj.transform.localPosition = Vector3.zero;

			// This is the rig that SetCameraParent reparents; Count1 hands it back through
			// ResetCameraParent.
			m_cameraParent = SEHCameraManage.Instance.pCameraParent;
			SEHCameraManage.Instance.SetFar(1000f);
		}

		//放置重开关卡后还会显示退出按钮
		SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayBtnPause(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ConfigDataT<CMLevelData>.dataMap.ContainsKey(RCPlayerData.Instance.pCurUniqueLevelID) == false)
		{
			// Without config data, Start created no camera objects, so the state machine stays
			// idle.
			return;
		}
		switch (m_curStatus)
		{
			case EGameBeginStatus.None:
				break;
			case EGameBeginStatus.Show:
				AnimatorStateInfo _stateInfo = m_beginCameraShowAnim.GetCurrentAnimatorStateInfo(0);
				if (_stateInfo.IsName("Get set") && _stateInfo.normalizedTime >= 0.99f)
				{
					SetStatus(EGameBeginStatus.Count3);
				}
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().pIsNumCount = true;
				break;
			// SetStatus resets m_fTime, so Count3 and Count2 last 1 s each and Count1 lasts 1.5 s,
			// about 3.5 s from the number 3 to the run; speed clicks unlock 1.2 s into Count1.
			case EGameBeginStatus.Count3:
				m_fTime += Time.deltaTime;
				if (m_fTime >= 1f)
				{
					SetStatus(EGameBeginStatus.Count2);
				}
				break;
			case EGameBeginStatus.Count2:
				m_fTime += Time.deltaTime;
				if (m_fTime >= 1f)
				{
					SetStatus(EGameBeginStatus.Count1);
				}
				break;
			case EGameBeginStatus.Count1:
				m_fTime += Time.deltaTime;
				if (m_fTime >= 1.5)
				{
					SetStatus(EGameBeginStatus.Start);
				}
				if (m_fTime >= 1.2f)
				{
					SingletonNoMono<RCUILogic>.Instance.GetGamePanel().pIsCanClickSpeed = true;
				}
				break;
			case EGameBeginStatus.Start:
				// Start lasts one frame: its entry actions run in SetStatus, and the next Update
				// moves on to destruction.
				SetStatus(EGameBeginStatus.Destory);
				break;
		}
	}

	public void SetStatus(EGameBeginStatus _status)
	{
		// Each transition restarts the state timer before the entry actions run.
		m_fTime = 0f;
		m_curStatus = _status;
		switch (m_curStatus)
		{
			case EGameBeginStatus.None:
				break;
			case EGameBeginStatus.Show:
				// For level type 3 the intro camera animation is not shown, but the skip button
				// still appears.
				if (ConfigDataT<CMLevelData>.dataMap[RCPlayerData.Instance.pCurUniqueLevelID].pLevelType != 3)
				{
					m_beginCameraShowAnim.gameObject.SetActive(true);
					SetCameraParent(m_beginCameraShowAnim.transform.Find("Camera_Get set"));
				}
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayBtnSkip(true);
				break;
			case EGameBeginStatus.Count3:
				m_beginCamera3Obj.SetActive(true);
				SetCameraParent(m_beginCamera3Obj.transform.Find("Camera_03"));
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayNum(3);
				SEHCharacterManager.Instance.pPlayer.pCharacterAnim.PlayAnim(EPlayerAnimator.Sec03, 1);
				foreach (SEHAIPlayer _aiPlayer in SEHCharacterManager.Instance.pLstAIPlayer)
				{
					_aiPlayer.pCharacterAnim.PlayAnim(EPlayerAnimator.Sec03, 1);
				}

				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayBtnSkip(false);
				break;
			case EGameBeginStatus.Count2:
				m_beginCamera2Obj.SetActive(true);
				SetCameraParent(m_beginCamera2Obj.transform.Find("Camera_02"));
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayNum(2);
				SEHCharacterManager.Instance.pPlayer.pCharacterAnim.PlayAnim(EPlayerAnimator.Drive, 1);
				foreach (SEHAIPlayer _aiPlayer in SEHCharacterManager.Instance.pLstAIPlayer)
				{
					_aiPlayer.pCharacterAnim.PlayAnim(EPlayerAnimator.Drive, 1);
				}
				break;
			case EGameBeginStatus.Count1:
				SEHCameraManage.Instance.ResetCameraParent();
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayNum(1);
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().DisplayUI();
				break;
			case EGameBeginStatus.Start:
				SingletonNoMono<RCUILogic>.Instance.GetGamePanel().StartRunEvent();
				//主角开始跑
				SEHCharacterManager.Instance.pPlayer.BeginRun();
				//AI开始跑
				SEHCharacterManager.Instance.BeginAIPlayer();
				break;
			case EGameBeginStatus.Destory:
				Destroy(m_beginCameraShowAnim.gameObject);
				Destroy(m_beginCamera3Obj);
				Destroy(m_beginCamera2Obj);
				// Destroying this object ends Update; Unity destroys at the end of the frame, so
				// the far-clip reset below still runs.
				Destroy(gameObject);
				SEHCameraManage.Instance.ResetFar();
				break;
		}
	}

	private void SetCameraParent(Transform _parent)
	{
		m_cameraParent.parent = _parent;
		m_cameraParent.transform.localPosition = Vector3.zero;
		// The rig sits at the animated camera's origin, turned 180 degrees about Y.
		m_cameraParent.transform.localEulerAngles = new Vector3(0, 180, 0);
	}

	public void EndlessCount()
	{
		// Runs Show's entry actions and then Count3's in the same call, so timing starts from
		// Count3.
		SetStatus(EGameBeginStatus.Show);
		SetStatus(EGameBeginStatus.Count3);
	}
}
