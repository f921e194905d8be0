/*
 * Turns swipes into moves of the player character from SEHCharacterManager. m_iTouchType picks the
 * input source: 0 polls the mouse and measures from the press point, 1 (the default) uses
 * EventSystem pointer callbacks with per-event drag deltas, and 2 reads the first touch's frame
 * delta; an on-screen button cycles between them. Each source arms m_bIsCheck on press and clears
 * it, with the direction flags, on release. DragLogic fires at most one action per press and then
 * disarms.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class InputGesture : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	private bool m_bIsCheck;
	private bool isDirRight;
	private bool isDirLeft;
	private bool isDirUp;
	private bool isDirDown;
	private Vector3 m_mousePosition;
	private int m_iTouchType = 1;

	void Start()
	{
	}

	System.Collections.IEnumerator IDelayResetCheck()
	{
		while(true)
		{
			if(m_bIsCheck == false)
			{
				yield return new WaitForSeconds(0.15f);

				m_bIsCheck = true;
				isDirRight = false;
				isDirLeft = false;
				isDirUp = false;
				isDirDown = false;
			}
			yield return 0;
		}
	}

	void Update()
	{
		if (m_iTouchType == 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				m_mousePosition = Input.mousePosition;
				m_bIsCheck = true;
			}
			if (Input.GetMouseButtonUp(0))
			{
				isDirRight = false;
				isDirLeft = false;
				isDirUp = false;
				isDirDown = false;
				m_bIsCheck = false;
			}
			if (m_bIsCheck)
			{
				// The delta is cumulative from the press point, so a slow drag fires once the
				// total passes 10 pixels on an axis.
				Vector3 _deltaPos = Input.mousePosition - m_mousePosition;
				DragLogic(new Vector2(_deltaPos.x, _deltaPos.y));
			}
		}
		if (m_iTouchType ==2 && Input.touchCount > 0)
		{
			Touch t = Input.touches[0];
			if (t.phase == TouchPhase.Began)
			{
				m_bIsCheck = true;
			}
			else if (t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended)
			{
				isDirRight = false;
				isDirLeft = false;
				isDirUp = false;
				isDirDown = false;
				m_bIsCheck = false;
			}
			// Called every frame while a touch exists; on Ended or Canceled the check flag is
			// already cleared above, so no action fires.
			DragLogic(t.deltaPosition);
		}
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width - 80, Screen.height - 80, 80, 80), "滑动切换=" + m_iTouchType.ToString()))
		{
			m_iTouchType++;
			// Wraps after 2, so presses cycle through 0, 1, 2 and back to 0.
			if (m_iTouchType >= 3)
			{
				m_iTouchType = 0;
			}
		}
	}

	#region 接口
	public void OnPointerDown(PointerEventData eventData)
	{
		if (m_iTouchType == 1)
		{
			m_bIsCheck = true;
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (m_iTouchType == 1)
		{
			isDirRight = false;
			isDirLeft = false;
			isDirUp = false;
			isDirDown = false;
			m_bIsCheck = false;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (m_iTouchType == 1)
		{
			DragLogic(eventData.delta);
		}
	}

	/// <summary>
	/// A move past _deltaRange on an axis sets that direction; with two directions the longer axis
	/// picks the action.
	/// </summary>
	void DragLogic(Vector2 _deltaPos)
	{
		float _deltaRange = 10f;
		if (m_bIsCheck)
		{
			// An axis counts only beyond 10 in either direction; movement within plus or minus 10
			// leaves every flag false and keeps checking.
			isDirRight = _deltaPos.x > _deltaRange;
			isDirLeft = _deltaPos.x < -_deltaRange;
			isDirUp = _deltaPos.y > _deltaRange;
			isDirDown = _deltaPos.y < -_deltaRange;

			float x = 0, y = 0;

			// For a diagonal the larger absolute axis wins, and a tie goes to the vertical action.
			// For example, delta (-15, 12) sets left and up, and 15 > 12 gives CallLMove(1), while
			// (-12, 12) gives CallJump.
			if (isDirUp && isDirLeft)
			{
				x = Mathf.Abs(_deltaPos.x);
				y = Mathf.Abs(_deltaPos.y);
				if (x > y)
				{
					SEHCharacterManager.Instance.pPlayer.CallLMove(1);
				}
				else
				{
					SEHCharacterManager.Instance.pPlayer.CallJump();
				}
				m_bIsCheck = false;
			}
			else if (isDirUp && isDirRight)
			{
				x = Mathf.Abs(_deltaPos.x);
				y = Mathf.Abs(_deltaPos.y);
				if (x > y)
				{
					SEHCharacterManager.Instance.pPlayer.CallRMove(1);
				}
				else
				{
					SEHCharacterManager.Instance.pPlayer.CallJump();
				}
				m_bIsCheck = false;
			}
			else if (isDirDown && isDirLeft)
			{
				x = Mathf.Abs(_deltaPos.x);
				y = Mathf.Abs(_deltaPos.y);
				if (x > y)
				{
					SEHCharacterManager.Instance.pPlayer.CallLMove(1);
				}
				else
				{
					SEHCharacterManager.Instance.pPlayer.CallRoll();
				}
				m_bIsCheck = false;
			}
			else if (isDirDown && isDirRight)
			{
				x = Mathf.Abs(_deltaPos.x);
				y = Mathf.Abs(_deltaPos.y);
				if (x > y)
				{
					SEHCharacterManager.Instance.pPlayer.CallRMove(1);
				}
				else
				{
					SEHCharacterManager.Instance.pPlayer.CallRoll();
				}
				m_bIsCheck = false;
			}
			else if (isDirUp)
			{
				SEHCharacterManager.Instance.pPlayer.CallJump();
				m_bIsCheck = false;
			}
			else if (isDirDown)
			{
				SEHCharacterManager.Instance.pPlayer.CallRoll();
				m_bIsCheck = false;
			}
			else if(isDirLeft)
			{
				SEHCharacterManager.Instance.pPlayer.CallLMove(1);
				m_bIsCheck = false;
			}
			else if(isDirRight)
			{
				SEHCharacterManager.Instance.pPlayer.CallRMove(1);
				m_bIsCheck = false;
			}
		}
	}
	#endregion
}
