/*
 * Turns touch and mouse input into editing of the pixel picture: pinch zoom, panning or rotating,
 * and painting cells with the chosen colour. The finger down, up and drag callbacks only record
 * flags and screen positions. Update reads those each frame and decides what to do. A single press
 * starts in None, becomes FillingColor after being held for 0.2 seconds or Move once a drag
 * begins, and SetClickDownType(None) clears every press flag when the press ends or a two-finger
 * gesture takes over. PixelManage's D2 or D3 mode decides whether each action goes to the flat
 * picture or to the 3D model.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputControl : MonoBehaviour, InFingerEvent
{
    /// <summary>
    /// The 2D UI camera. It is used for raycasts in D2 mode and to detect presses that land on
    /// colour-panel items.
    /// </summary>
    private Camera m_camera;
    private Transform m_cameraScale;

    /// <summary>
    /// 按下类型
    /// </summary>
    public enum ClickDownType
    {
        /// <summary>
        /// No press mode chosen yet. Passing this to SetClickDownType also clears all press flags.
        /// </summary>
        None,
        //移动
        Move,
        //填充颜色
        FillingColor,
    }

    /// <summary>
    /// 当前按下类型
    /// </summary>
    private ClickDownType m_clickDownType = ClickDownType.None;

    //点击按下属性
    /// <summary>
    /// 点击按下的累计时间,大于阈值会触发填色模式
    /// </summary>
    private float m_fClickDownTime = 0f;
    //鼠标（触屏)上一次帧是否按下
    private bool m_bIsLastClickDown = false;
    //鼠标(触屏)当前帧是否按下
    private bool m_bIsClickDown = false;
    //鼠标是否在拖拽中
    private bool m_bIsClickDrag = false;
    //当前鼠标点(触屏）的位置
    private Vector3 m_curMousePosition;
    //上一次鼠标位置
    private Vector3 m_lastMousePosition;

    //移动和放缩共同属性
    /// <summary>
    /// 判断是否第一次执行移动相关操作
    /// </summary>
    private bool m_bIsTouchFactor = true;
    /// <summary>
    /// 记录两指移动距离
    /// </summary>
    private float m_fTouchFactorDis = 0;

    private PixelItem m_curSelectPixelItem;

    /// <summary>
    /// The last 3D cell painted. Painting is skipped while the ray keeps hitting this same cell. It
    /// is not cleared when a press ends, so a new press that starts on this cell leaves it
    /// unpainted until another cell is hit.
    /// </summary>
    private PixelModelItem m_curSelectPixelModelItem;

    /// <summary>
    /// Assigned by PixelManage.Create2D and Create3D just before this object is activated. Update
    /// dereferences it every frame, so it must be set before the object is enabled.
    /// </summary>
    public PixelManage pPixelManage { get; set; }

    public ClickDownType pClickDownType { get { return m_clickDownType; } }
    /// <summary>
    /// Resetting on enable and disable means a press that was cut off while the object was inactive
    /// cannot carry over as a drag or paint.
    /// </summary>
    private void OnEnable()
    {
        SetClickDownType(ClickDownType.None);
    }

    private void OnDisable()
    {
        SetClickDownType(ClickDownType.None);
    }

    private void Start()
    {
        // The prefab carries the finger down, finger up and drag detectors. Pointing their message
        // targets at this object makes them call OnFingerDown, OnFingerUp and OnDrag.
        GameObject obj = Instantiate(Resources.Load("InputFingerEvent")) as GameObject;
        obj.transform.SetParent(this.transform);
        InputFingerEvent fingerEvent = obj.GetComponent<InputFingerEvent>();
        fingerEvent.Init();
        fingerEvent.SetFingerDown(this.gameObject);
        fingerEvent.SetFingerUp(this.gameObject);
        fingerEvent.SetFingerDrag(this.gameObject);

        m_camera = YZDDUIManage.Instance.pCamera2D;
        // The effect object and its shared particle material are found by scene path.
        // On3DClickEffest uses both, so they must exist when Start runs.
        clickEffest = GameObject.Find("clickEffest");
        m_particle = GameObject.Find("clickEffest/particle").GetComponent<MeshRenderer>().sharedMaterial;
    }

    /// <summary>
    /// Keyboard zoom is checked first, then a two-finger pinch. Single-finger editing runs only
    /// when neither applies.
    /// </summary>
    private void Update()
    {
        //放缩移动操作
        bool isFactorOperate = false;

        // Holding O or P scales by a fixed 0.05 per frame, down or up, without deltaTime. The D2
        // picture scales its create parent and the D3 model scales itself.
        if (Input.GetKey(KeyCode.O))
        {
            if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
            {
                pPixelManage.pPixelFillingColor.ScaleCreateParent(-0.05f);
            }
            else
            {
                pPixelManage.pPixelFillingModel.ScaleModel(-0.05f);
            }
        }
        else if (Input.GetKey(KeyCode.P))
        {
            if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
            {
                pPixelManage.pPixelFillingColor.ScaleCreateParent(0.05f);
            }
            else
            {
                pPixelManage.pPixelFillingModel.ScaleModel(0.05f);
            }
        }
        else if (Input.GetKey(KeyCode.I))
        {
            isFactorOperate = true;
        }
        if (isFactorOperate)
        {
            Move3DModel();
        }
        if (Input.touchCount > 1)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            // On the first pinch frame the start distance is recorded, so the first offset is zero
            // rather than a jump.
            if (m_bIsTouchFactor)
            {
                m_fTouchFactorDis = Vector3.Distance(touchZero.position, touchOne.position);
                m_bIsTouchFactor = false;
            }
            float _dis = Vector3.Distance(touchZero.position, touchOne.position);
            float offset = _dis - m_fTouchFactorDis;
            // The per-frame distance change is damped by deltaTime. Example: the fingers go from
            // 300 to 320 px apart in a 0.02 s frame, giving offset = 20 × 0.02 × 0.2 = 0.08, with
            // the same sign as the P key.
            offset *= Time.deltaTime * 0.2f;
            if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
            {
                pPixelManage.pPixelFillingColor.ScaleCreateParent(offset);
                if (touchZero.phase == TouchPhase.Began)
                {
                    m_lastMousePosition = touchZero.position;
                }

                // While pinching in D2 the picture also pans. m_curMousePosition is updated only
                // by OnDrag, so panning follows the drag gesture position rather than touchZero.
                if (touchZero.phase == TouchPhase.Moved || touchZero.phase == TouchPhase.Stationary)
                {
                    Vector3 movePos = m_lastMousePosition - m_curMousePosition;
                    pPixelManage.pPixelFillingColor.MoveCreateParent(movePos * Time.deltaTime * -0.3f);
                    m_lastMousePosition = m_curMousePosition;
                }
            }
            else//3D时作用放缩
            {
                pPixelManage.pPixelFillingModel.ScaleModel(offset);
            }
            // Storing this frame's distance makes the next offset measure only the change between
            // consecutive frames.
            if (_dis != m_fTouchFactorDis)
            {
                m_fTouchFactorDis = Vector3.Distance(touchZero.position, touchOne.position);
            }
            // Any two-finger frame cancels the single-finger press, so lifting the fingers
            // afterwards does not paint a cell.
            SetClickDownType(ClickDownType.None);
        }
        else
        {
            if (!isFactorOperate)
                TouchEdite();
        }
    }

    /// <summary>
    /// 触屏（鼠标)编辑操作
    /// </summary>
    private void TouchEdite()
    {
        //按钮区域不接收消息
        if (m_bIsClickDown && m_clickDownType == ClickDownType.None)
        {
            // When a press in None mode starts over a colour-panel item or drag area, the method
            // returns early. The hold timer does not advance and the release is not processed
            // here, so the panel keeps the input.
            Ray ray = m_camera.ScreenPointToRay(m_curMousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.MaxValue))
            {
                if (hit.transform.tag == "ColorItem" || hit.transform.tag == "ColorDrag")
                {
                    return;
                }
            }
        }
        // Re-arming the pinch flag makes the next two-finger gesture record a fresh starting
        // distance.
        m_bIsTouchFactor = true;
        // _b stays false in this method, so the release block below depends only on the finger
        // having gone up.
        bool _b = false;
        switch (m_clickDownType)
        {
            case ClickDownType.None:
                if (m_bIsClickDown)
                {
                    // At 60 fps, about 12 frames of holding reach 0.2 s and switch to
                    // FillingColor. A drag that has started wins in the same frame because its
                    // check runs last. Either switch resets the timer inside SetClickDownType.
                    m_fClickDownTime += Time.deltaTime;
                    if (m_fClickDownTime >= 0.2f)
                    {
                        SetClickDownType(ClickDownType.FillingColor);
                    }
                    if (m_bIsClickDrag)
                    {
                        SetClickDownType(ClickDownType.Move);
                    }
                }
                break;
            case ClickDownType.Move:
                // Move mode works only while the finger is both down and dragging. D2 pans by the
                // screen delta × deltaTime × -0.3, and D3 rotates the model instead.
                if (m_bIsClickDrag && m_bIsClickDown)
                {
                    if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
                    {
                        Vector3 movePos = m_lastMousePosition - m_curMousePosition;
                        pPixelManage.pPixelFillingColor.MoveCreateParent(movePos * Time.deltaTime * -0.3f);
                        m_lastMousePosition = m_curMousePosition;
                    }
                    else
                    {
                        pPixelManage.pPixelFillingModel.RotModel();
                    }
                }
                break;
            case ClickDownType.FillingColor:
                if (m_bIsClickDown)
                {
                    if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
                    {
                        // The world hit point is converted through m_createPosRT into
                        // create-parent coordinates for SetPixel. The zoom image follows the
                        // finger and centres on the cell being painted.
                        Ray ray = m_camera.ScreenPointToRay(m_curMousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, float.MaxValue))
                        {
                            CreatePos(hit.point);

                            pPixelManage.pPixelFillingColor.SetPixel(m_createPosRT.anchoredPosition3D, pPixelManage.pClickColor, m_createPosRT.position);
                            pPixelManage.pColorPanel.ZoomImageMove(m_curMousePosition);
                            pPixelManage.pColorPanel.CreateZoomObj(m_createPosRT.anchoredPosition3D);
                        }
                    }
                    else
                    {
                        Ray ray = pPixelManage.pPixelFillingModel.pCamera.ScreenPointToRay(m_curMousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, float.MaxValue))
                        {
                            if (hit.transform.tag == "Pixel")
                            {
                                PixelModelItem item = hit.transform.GetComponent<PixelModelItem>();
                                // Each cell is painted once per visit. When the cell already has
                                // the selected colour, the click effect plays, and the colour is
                                // then applied again.
                                if (m_curSelectPixelModelItem != item)
                                {
                                    if (item.color == pPixelManage.pClickColor)
                                    {
                                        On3DClickEffest(hit.point, pPixelManage.pClickColor);
                                    }
                                    item.SetColorControl(pPixelManage.pClickColor);
                                    m_curSelectPixelModelItem = item;
                                }
                            }
                        }
                    }
                }
                break;
        }
        // The release edge: down last time, up now. Presses that were not Move, including a tap
        // shorter than 0.2 s, paint the cell under the release point. The zoom image is then
        // hidden and the press state reset.
        if (m_bIsLastClickDown && (!m_bIsClickDown || _b))
        {
            if (m_clickDownType != ClickDownType.Move)
            {
                Ray ray;
                if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
                {
                    ray = m_camera.ScreenPointToRay(m_curMousePosition);
                }
                else
                {
                    ray = pPixelManage.pPixelFillingModel.pCamera.ScreenPointToRay(m_curMousePosition);
                }
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, float.MaxValue))
                {
                    // Only objects tagged Pixel are painted on release, in both D2 and D3.
                    if (hit.transform.tag == "Pixel")
                    {
                        if (PixelManage.Instance.pPixelModelType == PixelModelType.D2)
                        {
                            CreatePos(hit.point);
                            pPixelManage.pPixelFillingColor.SetPixel(m_createPosRT.anchoredPosition3D, pPixelManage.pClickColor, m_createPosRT.position);
                        }
                        else
                        {
                            PixelModelItem item = hit.transform.GetComponent<PixelModelItem>();
                            if (m_curSelectPixelModelItem != item)
                            {
                                if (item.color == pPixelManage.pClickColor)
                                {
                                    On3DClickEffest(hit.point, pPixelManage.pClickColor);
                                }
                                item.SetColorControl(pPixelManage.pClickColor);
                                m_curSelectPixelModelItem = item;
                            }
                        }

                    }
                }
            }
            m_bIsLastClickDown = false;
            pPixelManage.pColorPanel.ActiveZoomImage(false);
            SetClickDownType(ClickDownType.None);
        }
    }

    /// <summary>
    /// In D3 mode a drag pans the model by the screen delta × deltaTime × -0.4. Presses over
    /// colour-panel items are ignored. The check uses the 2D camera because the panel lives in its
    /// view.
    /// </summary>
    private void Move3DModel()
    {
        if (PixelManage.Instance.pPixelModelType == PixelModelType.D3 && m_bIsClickDown && m_bIsClickDrag)
        {
            Ray ray = m_camera.ScreenPointToRay(m_curMousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, float.MaxValue))
            {
                if (hit.transform.tag == "ColorItem" || hit.transform.tag == "ColorDrag")
                {
                    return;
                }
            }
            Vector3 movePos = m_lastMousePosition - m_curMousePosition;
            pPixelManage.pPixelFillingModel.MoveCreateParent(movePos * Time.deltaTime * -0.4f);
            m_lastMousePosition = m_curMousePosition;
        }
    }

    /// <summary>
    /// Every mode change restarts the hold timer. Switching to None also clears the down, last-down
    /// and drag flags, which is how a press is ended.
    /// </summary>
    private void SetClickDownType(ClickDownType _type)
    {
        m_fClickDownTime = 0f;
        m_clickDownType = _type;
        if (m_clickDownType == ClickDownType.None)
        {
            m_bIsClickDown = false;
            m_bIsLastClickDown = false;
            m_bIsClickDrag = false;
        }
    }

    private GameObject m_createPos;

    private RectTransform m_createPosRT;

    /// <summary>
    /// A RectTransform child of CreateParent is created lazily once and reused. Moving it to the
    /// world hit point lets its anchoredPosition3D express that point in CreateParent's UI space.
    /// </summary>
    private void CreatePos(Vector3 _pos)
    {
        if (m_createPos == null)
        {
            Transform tran = YZDDUIManage.Instance.pCamera2D.transform.GetChild(0).Find("CreateParent");
            m_createPos = new GameObject("CreatePos");
            m_createPos.transform.SetParent(tran);
            m_createPos.transform.localScale = Vector3.one;
            m_createPos.SetActive(true);
            m_createPosRT = m_createPos.AddComponent<RectTransform>();
        }
        m_createPos.transform.position = _pos;
    }

    /// <summary>
    /// The position comes from the first touch when there is one, otherwise from the mouse. Both
    /// down flags are set, so TouchEdite later sees a release edge.
    /// </summary>
    public void OnFingerDown()
    {
        m_bIsClickDown = true;
        m_bIsLastClickDown = true;
        m_curMousePosition = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition;
        m_lastMousePosition = m_curMousePosition;

        // A press that lands on a Pixel cell tells the colour panel to return its drag.
        if (RayCheck(m_curMousePosition))
        {
            pPixelManage.pColorPanel.IsReturnDrag(true);
        }
    }

    /// <summary>
    /// Only the current-down flag is cleared. The last-down flag stays true so the next TouchEdite
    /// detects the release and handles it.
    /// </summary>
    public void OnFingerUp()
    {
        pPixelManage.pColorPanel.IsReturnDrag(false);
        m_bIsClickDown = false;
    }

    /// <summary>
    /// When a drag starts, the last position resets to the gesture start so the first delta is not
    /// measured from the press point. Every phase updates the current position that the move code
    /// reads.
    /// </summary>
    public void OnDrag(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            m_lastMousePosition = gesture.Position;
            m_bIsClickDrag = true;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Ended)
        {
            m_bIsClickDrag = false;
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
        }
        m_curMousePosition = gesture.Position;
    }

    private GameObject clickEffest;
    private Material m_particle;
    /// <summary>
    /// Deactivating and reactivating restarts the effect. It is placed 0.2 units above the hit
    /// point. Because the material is shared, its new colour applies to every renderer using it.
    /// </summary>
    private void On3DClickEffest(Vector3 pos, Color _color)
    {
        clickEffest.SetActive(false);
        clickEffest.SetActive(true);
        clickEffest.transform.localPosition = pos + Vector3.up * 0.2f;
        m_particle.color = _color;
    }


    //碰撞检测
    private bool RayCheck(Vector3 _pos)
    {
        // Returns true only when the 2D camera's ray first hits an object tagged Pixel.
        bool _rayCheck = false;
        Ray ray = YZDDUIManage.Instance.pCamera2D.ScreenPointToRay(_pos);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, float.MaxValue))
        {
            if (hit.transform.tag == "Pixel")
            {
                _rayCheck = true;
            }
        }
        return _rayCheck;
    }
}
