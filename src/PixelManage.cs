/*
 * The hub for a colouring session. It owns the InputControl, builds either a 2D picture or a 3D
 * model for an id, wires the ColorPanel to it and records the active mode that InputControl
 * branches on. Create2D or Create3D turns input on. Recycle turns input off and releases whichever
 * builder exists. pClickColor holds the colour being painted.
 */
using UnityEngine;

public class PixelManage : MonoBehaviour
{
    private static PixelManage m_instance = null;
    public static PixelManage Instance
    {
        get
        {
            // When nothing has registered yet, a new GameObject is created. Awake also assigns the
            // instance, so an object placed in the scene that wakes first takes over.
            if (m_instance == null)
            {
                GameObject obj = new GameObject("PixelManage");
                m_instance = obj.AddComponent<PixelManage>();
            }
            return m_instance;
        }
    }

    private PixelModelType m_pixelModelType;
    private PixelFillingColor m_pixelFillingColor;
    private PixelFillingModel m_pixelFillingModel;

    public int pFinishColorNum = 0;

    private void Awake()
    {
        m_instance = this;
        // The input object starts inactive so its Update cannot run before pPixelManage and a
        // picture exist.
        if (m_inputControl == null)
        {
            GameObject icobj = new GameObject("InputControl");
            m_inputControl = icobj.AddComponent<InputControl>();
            m_inputControl.gameObject.SetActive(false);
        }
    }

    public PixelModelType pPixelModelType { get { return m_pixelModelType; } }
    public PixelFillingColor pPixelFillingColor { get { return m_pixelFillingColor; } }
    public PixelFillingModel pPixelFillingModel { get { return m_pixelFillingModel; } }

    private InputControl m_inputControl;

    public ColorPanel pColorPanel { get; private set; }

    public Color pClickColor { get; set; }

    public void Create2D(int _createId, bool _isReset = false)
    {
        GameObject obj = null;
        obj = new GameObject("PixelFillingColor");
        m_pixelFillingColor = obj.AddComponent<PixelFillingColor>();
        m_pixelFillingColor.SetCreateNum(_createId);
        m_pixelFillingColor.IsReset(_isReset);
        m_pixelFillingColor.Init();

        // Input is enabled only after the picture's Init has run. InputControl's Update reads
        // pPixelManage, which is assigned on the next line, and Update first runs on a later
        // frame.
        m_inputControl.gameObject.SetActive(true);
        m_inputControl.pPixelManage = this;

        ColorPanel newPanel = YZDDUIManage.Instance.GetPanel("ColorPanel") as ColorPanel;
        newPanel.pPixelManage = this;
        newPanel.SetImageNum(_createId);
        newPanel.CreateColorItem(m_pixelFillingColor.pLstColor);
        // The zoom scale follows the picture size. For example, a texture 40 pixels wide gives 40
        // × 0.1 = 4. 3D mode uses a fixed 5.
        newPanel.SetZoomScale(m_pixelFillingColor.GetTexPixelWidth() * 0.1f);
        newPanel.Show();
        newPanel.ShowColorPanelBG();
        pColorPanel = newPanel;

        // The mode is set last. InputControl uses it every frame to pick between the picture and
        // the model.
        m_pixelModelType = PixelModelType.D2;
    }

    public void Create3D(int _createId, bool _isReset = false)
    {
        GameObject obj = null;
        obj = new GameObject("PixelFillingModel");
        m_pixelFillingModel = obj.AddComponent<PixelFillingModel>();
        m_pixelFillingModel.SetCreateNum(_createId);
        m_pixelFillingModel.IsReset(_isReset);
        m_pixelFillingModel.Init();

        m_inputControl.gameObject.SetActive(true);
        m_inputControl.pPixelManage = this;

        ColorPanel newPanel = YZDDUIManage.Instance.GetPanel("ColorPanel") as ColorPanel;
        newPanel.pPixelManage = this;
        newPanel.SetImageNum(_createId);
        newPanel.CreateColorItem(m_pixelFillingModel.pLstColor);
        newPanel.SetZoomScale(5f);
        newPanel.Show();
        pColorPanel = newPanel;
        m_pixelModelType = PixelModelType.D3;
    }

    void Start()
    {

    }

    public void ActiveInputControl(bool _b)
    {
        m_inputControl.gameObject.SetActive(_b);
    }

    public void Recycle()
    {
        m_inputControl.gameObject.SetActive(false);
        // Either builder may exist depending on the mode used, so each is released and cleared
        // only if present.
        if (m_pixelFillingColor)
        {
            m_pixelFillingColor.Recycle();
            m_pixelFillingColor = null;
        }
        if (m_pixelFillingModel)
        {
            m_pixelFillingModel.Recycle();
            m_pixelFillingModel = null;
        }
    }
}
