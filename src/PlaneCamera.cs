/*
 * Turns each left click into a world-space target for PlanePlayer, using the camera found by Init;
 * Init must run first, or ControlCamera is still null when Update uses it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaneCamera : MonoBehaviour,IPointerDownHandler, IPointerUpHandler
{
/// <summary>
/// Nothing shown assigns this, so callers set it through Instance.
/// </summary>
private static PlaneCamera mInstance = null;

    public static PlaneCamera Instance
    {
        get { return PlaneCamera.mInstance; }
        set { PlaneCamera.mInstance = value; }
    }

    private Vector3 RolePosition;
    private bool mIsDragging = false;		//标记是否正在拖动
	private Vector3 mOffset;			//鼠标与方块的偏移值
    private Camera ControlCamera;
    public void Init()
    {
        ControlCamera = transform.GetComponent<Camera>();
        transform.position = new Vector3(0, 80, 30);
    }

    private void Update()
    {
        if (PlanePlayer.Instance == null)
            return;

        if (Input.GetMouseButtonDown(0))
        {
          
            // The z value 68 is a distance in front of the camera, so the target lies at that
            // depth rather than on the near plane.
            Vector3 vec = ControlCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 68));
            
            PlanePlayer.Instance.SetTargetPos(vec);
        }
    }
    /// <summary>
    /// Both pointer handlers only write an error-level log entry.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.LogError("OnPointerDown");
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.LogError("OnPointerUp");
    }
}
