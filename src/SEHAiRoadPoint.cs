/*
 * Holds scripted route data for AI movement: five lane lists of points, each paired by index with
 * a list of action codes. SetAIPoint sorts incoming point groups into the lanes by their MarkPath.
 * A selection method then appends one lane to the active route. AIPointLogic walks that route one
 * point at a time and returns a point's action once the caller starts moving away from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SEHAIRoadPoint
{

	/// <summary>
	/// Index of the current point in the active route.
	/// </summary>
	private int m_iAIPointID;

	/// <summary>
	/// Last measured distance to the current point; -1 means none is held yet.
	/// </summary>
	private float m_fAiPointDis;

	private List<Vector3> m_lstAIPoints = new List<Vector3>();

	private List<Vector3> m_lstAIPoints0 = new List<Vector3>();

	private List<Vector3> m_lstAIPoints1 = new List<Vector3>();

	private List<Vector3> m_lstAIPoints2 = new List<Vector3>();

	private List<Vector3> m_lstAIPoints3 = new List<Vector3>();

	private List<Vector3> m_lstAIPoints4 = new List<Vector3>();

	private List<int> m_lstAIAction = new List<int>();

	private List<int> m_lstAIAction0 = new List<int>();

	private List<int> m_lstAIAction1 = new List<int>();

	private List<int> m_lstAIAction2 = new List<int>();

	private List<int> m_lstAIAction3 = new List<int>();

	private List<int> m_lstAIAction4 = new List<int>();

	/// <summary>
	/// Best distance kept by SelectDisRoadPoint; -1 means none yet. SetAIPoint does not reset it.
	/// </summary>
	private float m_fCurDis = -1f;

	public void SetAIPoint(List<PointClass> _lstPointClass)
	{
		// A null list leaves all state, including the active route, untouched.
		if (_lstPointClass == null)
		{
			return;
		}
		m_iAIPointID = 0;
		m_fAiPointDis = -1f;
		m_lstAIPoints.Clear();
		m_lstAIPoints0.Clear();
		m_lstAIPoints1.Clear();
		m_lstAIPoints2.Clear();
		m_lstAIPoints3.Clear();
		m_lstAIPoints4.Clear();
		m_lstAIAction.Clear();
		m_lstAIAction0.Clear();
		m_lstAIAction1.Clear();
		m_lstAIAction2.Clear();
		m_lstAIAction3.Clear();
		m_lstAIAction4.Clear();
		foreach (PointClass pointClass in _lstPointClass)
		{
			// MarkPath -2, -1, 1 and 2 fill lanes 0–3, 0 fills lane 4, and other values are
			// ignored. Groups with the same MarkPath are appended in list order.
			switch (pointClass.MarkPath)
			{
			case -2:
				foreach (Vector3 point in pointClass.ListV3)
				{
					m_lstAIPoints0.Add(point);
				}
				foreach (int action in pointClass.ListAction)
				{
					m_lstAIAction0.Add(action);
				}
				break;
			case -1:
				foreach (Vector3 point in pointClass.ListV3)
				{
					m_lstAIPoints1.Add(point);
				}
				foreach (int action in pointClass.ListAction)
				{
					m_lstAIAction1.Add(action);
				}
				break;
			case 1:
				foreach (Vector3 point in pointClass.ListV3)
				{
					m_lstAIPoints2.Add(point);
				}
				foreach (int action in pointClass.ListAction)
				{
					m_lstAIAction2.Add(action);
				}
				break;
			case 2:
				foreach (Vector3 point in pointClass.ListV3)
				{
					m_lstAIPoints3.Add(point);
				}
				foreach (int action in pointClass.ListAction)
				{
					m_lstAIAction3.Add(action);
				}
				break;
			case 0:
				foreach (Vector3 point in pointClass.ListV3)
				{
					m_lstAIPoints4.Add(point);
				}
				foreach (int action in pointClass.ListAction)
				{
					m_lstAIAction4.Add(action);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Appends rather than replaces, so the active route should be empty first, as SetAIPoint
	/// leaves it. Ids outside 0–4 add nothing.
	/// </summary>
	public void SelectIdRoadPoint(int _id)
	{
		switch (_id)
		{
		case 0:
			foreach (Vector3 point in m_lstAIPoints0)
			{
				m_lstAIPoints.Add(point);
			}
			foreach (int action in m_lstAIAction0)
			{
				m_lstAIAction.Add(action);
			}
			break;
		case 1:
			foreach (Vector3 point in m_lstAIPoints1)
			{
				m_lstAIPoints.Add(point);
			}
			foreach (int action in m_lstAIAction1)
			{
				m_lstAIAction.Add(action);
			}
			break;
		case 2:
			foreach (Vector3 point in m_lstAIPoints2)
			{
				m_lstAIPoints.Add(point);
			}
			foreach (int action in m_lstAIAction2)
			{
				m_lstAIAction.Add(action);
			}
			break;
		case 3:
			foreach (Vector3 point in m_lstAIPoints3)
			{
				m_lstAIPoints.Add(point);
			}
			foreach (int action in m_lstAIAction3)
			{
				m_lstAIAction.Add(action);
			}
			break;
		case 4:
			foreach (Vector3 point in m_lstAIPoints4)
			{
				m_lstAIPoints.Add(point);
			}
			foreach (int action in m_lstAIAction4)
			{
				m_lstAIAction.Add(action);
			}
			break;
		}
	}

	/// <summary>
	/// Scores each lane by the distance from the given position to its first point, scanning lanes
	/// 4 down to 0. Only a strictly smaller distance replaces the best, so on a tie the higher lane
	/// wins. An empty lane is scored with the distance of the lane scanned before it.
	/// </summary>
	public void SelectDisRoadPoint(Vector3 _playerPos)
	{
		float dis = -1f;
		int nearestID = 0;
		for (int roadID = 4; roadID >= 0; roadID--)
		{
			switch (roadID)
			{
			case 0:
				if (m_lstAIPoints0.Count > 0)
				{
					dis = Vector3.Distance(_playerPos, m_lstAIPoints0[0]);
				}
				break;
			case 1:
				if (m_lstAIPoints1.Count > 0)
				{
					dis = Vector3.Distance(_playerPos, m_lstAIPoints1[0]);
				}
				break;
			case 2:
				if (m_lstAIPoints2.Count > 0)
				{
					dis = Vector3.Distance(_playerPos, m_lstAIPoints2[0]);
				}
				break;
			case 3:
				if (m_lstAIPoints3.Count > 0)
				{
					dis = Vector3.Distance(_playerPos, m_lstAIPoints3[0]);
				}
				break;
			case 4:
				if (m_lstAIPoints4.Count > 0)
				{
					dis = Vector3.Distance(_playerPos, m_lstAIPoints4[0]);
				}
				break;
			}
			if (m_fCurDis == -1f)
			{
				m_fCurDis = dis;
				nearestID = roadID;
			}
			else if (m_fCurDis > dis)
			{
				m_fCurDis = dis;
				nearestID = roadID;
			}
		}
		SelectIdRoadPoint(nearestID);
	}

	/// <summary>
	/// Returns -1 while the route is empty or finished. While the distance to the current point
	/// shrinks or stays equal, it is stored; on the first call where it grows, that point's action
	/// is returned and the walk advances. For example, distances 10, 6, 3, 4 give -1, -1, -1, then
	/// the action. The action list must be at least as long as the point list.
	/// </summary>
	public int AIPointLogic(Vector3 _playerPos)
	{
		int result = -1;
		if (m_lstAIPoints.Count == 0)
		{
			return result;
		}
		if (m_iAIPointID >= m_lstAIPoints.Count)
		{
			return result;
		}
		Vector3 point = m_lstAIPoints[m_iAIPointID];
		float dis = Vector3.Distance(point, _playerPos);
		if (m_fAiPointDis == -1f)
		{
			m_fAiPointDis = dis;
		}
		if (m_fAiPointDis < dis)
		{
			result = m_lstAIAction[m_iAIPointID];
			m_fAiPointDis = -1f;
			m_iAIPointID++;
			if (m_iAIPointID >= m_lstAIPoints.Count)
			{
				return result;
			}
		}
		else
		{
			m_fAiPointDis = dis;
		}
		return result;
	}
}
