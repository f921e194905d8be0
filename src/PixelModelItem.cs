using UnityEngine;

/// <summary>
/// One cube of a 3D colouring model (tag "Pixel"): color is the colour it should get; painting it
/// shows the new colour and saves the model.
/// </summary>
public class PixelModelItem : MonoBehaviour
{
    public Color color;

    private Model3DDataItem m_data;
    private PixelFillingModel m_pixelFillingModel;

    public void Init(PixelFillingModel _model, Model3DDataItem _data, Color _nowColor)
    {
        m_pixelFillingModel = _model;
        m_data = _data;
        color = _data.GetColor();
        GetComponent<MeshRenderer>().material.color = _nowColor;
    }

    //填色
    public void SetColorControl(Color _color)
    {
        GetComponent<MeshRenderer>().material.color = _color;
        m_data.SetNowColor(_color);
        m_pixelFillingModel.SaveModel();
    }
}
