/*
 * Moves a fleeing item that waits until the player comes within 30 units and then runs ahead along
 * five fixed lanes. While running it drops coin props and takes lane changes from road-point
 * action codes. It disables itself once more than 200 units from the player. Init places it on the
 * lane under it, found by a downward ray. SetAIPoint must run after Init, which creates the
 * road-point helper.
 */
using UnityEngine;
using System.Collections.Generic;

public class SEHAIFlee : ItemBase
{

	private enum Status
	{

		Wait = 0,

		Run
	}

	/// <summary>
	/// Returned when the ray hits nothing; it matches no lane case, so the lane index and lateral
	/// value keep their defaults.
	/// </summary>
	private const int mRoadInitNum = -100;

	private float m_fFleeTime = 30f;

	private float m_fSpeed = 30f;

	protected Vector3 m_curVelocity = Vector3.zero;

	private float m_fFarDis = 200f;

	private float m_fRunDis = 30f;

	private float m_fLRMoveSpeed = 20f;

	private Animation m_animation;

	private Status m_status;

	private float m_fFleeAddSpeed;

	private float[] m_fCurRoadPos = new float[0];

	private float[] m_fFiveRoadPos = new float[] { -9.6f, -4.8f, 0f, 4.8f, 9.6f };

	private float[] m_AryCreateCoinDis = new float[] { 10f, 20f, 20f };

	private float[] m_AryCreateCoinInterval = new float[] { 5f, 5f, 5f };

	private float[] m_AryCreateCoinCount = new float[] { 5f, 6f, 7f };

	private int m_iCurRoadPosID;

	private bool m_bIsLMove;

	private bool m_bIsRMove;

	private float m_fLRValue;

	private SEHAIRoadPoint m_aiRoadPoint;

	private float m_fCreateCoinDis;

	private float m_fCreateCoinInterval;

	private int m_CreateCoinCount;

	private int m_iCreateCoinID;

	private RaycastHit[] underHits;

	private float RAY_GROUND_NUM = 4f;

	public override void Init()
	{
		InitZ();
	}

	private void Start()
	{
	}

	private void InitZ()
	{
		if (m_animation == null)
		{
			m_animation = transform.GetChild(0).GetComponent<Animation>();
		}
		// Extra forward speed, 200 / 30 ≈ 6.67, scaled by deltaTime in MoveLogic on top of the
		// player's speed.
		m_fFleeAddSpeed = m_fFarDis / m_fFleeTime;
		// The lane positions run from -9.6 to 9.6 in steps of 4.8, and this field points at the
		// same array.
		m_fCurRoadPos = m_fFiveRoadPos;
		SetStatus(Status.Wait);
		int underRoadNum = GetUnderRoadNum();
		// Ray results -2 to 2 select lanes 0 to 4; other values leave the lane unset.
		switch (underRoadNum)
		{
		case -2:
			SetRoadPosID(0);
			break;
		case -1:
			SetRoadPosID(1);
			break;
		case 0:
			SetRoadPosID(2);
			break;
		case 1:
			SetRoadPosID(3);
			break;
		case 2:
			SetRoadPosID(4);
			break;
		}
		m_aiRoadPoint = new SEHAIRoadPoint();
	}

	private void Update()
	{
		SEHPlayer pPlayer = SEHCharacterManager.Instance.pPlayer;
		if (pPlayer == null)
		{
			return;
		}
		switch (m_status)
		{
		case Status.Wait:
			if (Vector3.Distance(pPlayer.transform.position, base.transform.position) < m_fRunDis)
			{
				SetStatus(Status.Run);
			}
			break;
		case Status.Run:
			// Order per Run frame: the lateral step is set before the move uses it, and coins are
			// counted from that frame's forward step.
			LRLogic();
			MoveLogic();
			CreateCoin();
			AIPointLogic();
			if (Vector3.Distance(pPlayer.transform.position, base.transform.position) > m_fFarDis)
			{
				base.gameObject.SetActive(false);
			}
			break;
		}
		// O and L trigger one-lane moves in either state.
		if (Input.GetKeyDown(KeyCode.O))
		{
			CallLMove();
		}
		if (Input.GetKeyDown(KeyCode.L))
		{
			CallRMove();
		}
	}

	/// <summary>
	/// The forward step is the player's current speed plus deltaTime × m_fFleeAddSpeed, and x is
	/// the lateral step set by LRLogic. The vector is rotated by the item's rotation and added
	/// straight to the position as this frame's displacement.
	/// </summary>
	private void MoveLogic()
	{
		m_curVelocity.z = SEHCharacterManager.Instance.pPlayer.GetPlayerCurSpeed();
		m_curVelocity.z += GetCalculate(m_fFleeAddSpeed);
		base.transform.position += base.transform.rotation * m_curVelocity;
	}

	private float GetCalculate(float _value)
	{
		return Time.deltaTime * _value;
	}

	/// <summary>
	/// Drops three coin waves, measured in summed forward steps. Wave i starts after more than 10,
	/// 20 or 20 units since the previous wave. It then drops a coin one unit above the item each
	/// time 5 more units pass, until 5, 6 or 7 coins are out. Nothing spawns after the third wave.
	/// </summary>
	private void CreateCoin()
	{
		if (m_iCreateCoinID >= m_AryCreateCoinDis.Length)
		{
			return;
		}
		m_fCreateCoinDis += m_curVelocity.z;
		if (m_fCreateCoinDis > m_AryCreateCoinDis[m_iCreateCoinID])
		{
			m_fCreateCoinInterval += m_curVelocity.z;
			if (m_fCreateCoinInterval >= m_AryCreateCoinInterval[m_iCreateCoinID])
			{
				SceneSectionManager.Instance.AddProp("40006", "Prefabs/GameScene/Prop/xcm_jb", base.transform.position + new Vector3(0f, 1f, 0f));
				m_CreateCoinCount++;
				m_fCreateCoinInterval = 0f;
				if (m_CreateCoinCount >= m_AryCreateCoinCount[m_iCreateCoinID])
				{
					m_iCreateCoinID++;
					m_fCreateCoinDis = 0f;
					m_CreateCoinCount = 0;
				}
			}
		}
	}

	/// <summary>
	/// Moves m_fLRValue toward the target lane by at most m_fLRMoveSpeed × deltaTime. Velocity x is
	/// set to the step actually taken, so the transform moves the same amount. A step that would
	/// overshoot is trimmed: at 0.3 with target 0 and step 0.5, the value lands on 0 and x is -0.3.
	/// The frame after arrival clears x and the move flag.
	/// </summary>
	private void LRLogic()
	{
		float step = GetCalculate(m_fLRMoveSpeed);
		float target = m_fCurRoadPos[m_iCurRoadPosID];
		if (m_bIsLMove)
		{
			if (m_fLRValue > target)
			{
				m_fLRValue -= step;
				m_curVelocity.x = 0f - step;
				if (m_fLRValue < target)
				{
					float overshoot = m_fLRValue - target;
					m_curVelocity.x = 0f - (step + overshoot);
					m_fLRValue -= overshoot;
				}
			}
			else
			{
				m_curVelocity.x = 0f;
				m_bIsLMove = false;
			}
		}
		else
		{
			if (!m_bIsRMove)
			{
				return;
			}
			if (m_fLRValue < target)
			{
				m_fLRValue += step;
				m_curVelocity.x = step;
				if (m_fLRValue > target)
				{
					float overshoot = m_fLRValue - target;
					m_curVelocity.x = step - overshoot;
					m_fLRValue -= overshoot;
				}
			}
			else
			{
				m_curVelocity.x = 0f;
				m_bIsRMove = false;
			}
		}
	}

	/// <summary>
	/// Snaps the lateral value to the lane's x with no movement; the index must be 0–4.
	/// </summary>
	private void SetRoadPosID(int _posID)
	{
		m_iCurRoadPosID = _posID;
		m_fLRValue = m_fFiveRoadPos[m_iCurRoadPosID];
	}

	/// <summary>
	/// Ignored while a left move is active; a right move in progress is cancelled by it.
	/// </summary>
	public void CallLMove(int _move = 1)
	{
		if (!m_bIsLMove)
		{
			// The lane index changes before the clamp. Moving left past lane 0 clamps to 0 and
			// cancels the move only when already on lane 0.
			m_iCurRoadPosID -= _move;
			SureLMove(m_iCurRoadPosID);
		}
	}

	private void SureLMove(int _posID)
	{
		m_iCurRoadPosID = _posID;
		m_bIsLMove = true;
		m_bIsRMove = false;
		if (m_iCurRoadPosID <= -1)
		{
			m_iCurRoadPosID = 0;
			m_bIsLMove = m_fLRValue > m_fCurRoadPos[m_iCurRoadPosID];
		}
	}

	/// <summary>
	/// Ignored while a right move is active; it cancels any left move in progress.
	/// </summary>
	public void CallRMove(int _move = 1)
	{
		if (!m_bIsRMove)
		{
			m_iCurRoadPosID += _move;
			SureRMove(m_iCurRoadPosID);
		}
	}

	private void SureRMove(int _posID)
	{
		m_iCurRoadPosID = _posID;
		m_bIsRMove = true;
		m_bIsLMove = false;
		// Clamped to the last lane instead of indexing out of range. Moving right past the edge
		// cancels the move only when already on the last lane.
		if (m_iCurRoadPosID > m_fCurRoadPos.Length - 1)
		{
			m_iCurRoadPosID = m_fCurRoadPos.Length - 1;
			m_bIsRMove = m_fLRValue < m_fCurRoadPos[m_iCurRoadPosID];
		}
	}

	/// <summary>
	/// Plays Idle or Run on the first child's Animation, which InitZ fetches before the first call.
	/// </summary>
	private void SetStatus(Status _status)
	{
		m_status = _status;
		switch (m_status)
		{
		case Status.Wait:
			m_animation.Play("Idle");
			break;
		case Status.Run:
			m_animation.Play("Run");
			break;
		}
	}

	public void SetAIPoint(List<PointClass> _lstPointClass)
	{
		m_aiRoadPoint.SetAIPoint(_lstPointClass);
		m_aiRoadPoint.SelectDisRoadPoint(base.transform.position);
	}

	/// <summary>
	/// Codes 1–3 shift left by that many lanes and 4–6 shift right by 1–3; 7, -1 and other values
	/// are ignored here.
	/// </summary>
	private void AIPointLogic()
	{
		int action = m_aiRoadPoint.AIPointLogic(base.transform.position);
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
		}
	}

	/// <summary>
	/// Casts a 4-unit ray straight down against the given layer mask and reads the first returned
	/// hit's object name as the lane number. int.Parse throws FormatException if that name is not
	/// an integer.
	/// </summary>
	private int GetUnderRoadNum()
	{
		int result = 0;
		underHits = Physics.RaycastAll(base.transform.position, Vector3.down, RAY_GROUND_NUM, 8388608);
		if (underHits == null || underHits.Length == 0)
		{
			result = mRoadInitNum;
		}
		else
		{
			for (int i = 0; i < underHits.Length; i++)
			{
				result = int.Parse(underHits[i].transform.name);
				break;
			}
		}
		return result;
	}
}
