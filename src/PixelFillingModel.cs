/*
 * Builds one colourable 3D model from cube primitives and keeps each cube's colour saved.
 * SetCreateNum and IsReset must come before Init. Init makes an orthographic camera, spawns one
 * tagged cube per data item, restores colours from the player's save unless a reset was asked, and
 * then saves at once. Each cube's PixelModelItem gets the same item object that m_saveData holds,
 * so SaveModel stores whatever colour those items carry at that time. ScaleModel, RotModel and
 * MoveCreateParent only change the model root's transform.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// The 3D colouring: model n of Model3DColorData built from cubes in front of its own camera; each
/// cube's colour is saved under the model's name.
/// </summary>
public class PixelFillingModel : MonoBehaviour
{
    private int m_iCreateNum;
    private bool m_bIsReset;
    private Transform m_model;
    private Vector3 m_baseScale;
    private float m_fScale = 1f;
    //保存用的数据，记录每块当前颜色
    private Model3DData m_saveData;

    public List<Color> pLstColor { get; private set; }
    public Camera pCamera { get; private set; }

    public void SetCreateNum(int _num)
    {
        m_iCreateNum = _num;
    }

    public void IsReset(bool _b)
    {
        m_bIsReset = _b;
    }

    public void Init()
    {
        // The number is looked up as a string key, so a number with no entry throws
        // KeyNotFoundException.
        Model3DData data = JsonLoad.Instance.pDicModel3DData[m_iCreateNum.ToString()];
        Model3DData saveData = m_bIsReset ? null : PlayerData.Instance.GetSave3DData(data.name);

        GameObject camObj = new GameObject("ModelCamera");
        camObj.transform.SetParent(transform);
        camObj.transform.position = new Vector3(0, 0, -10);
        pCamera = camObj.AddComponent<Camera>();
        pCamera.orthographic = true;
        if (!string.IsNullOrEmpty(data.orthographicSize))
        {
            pCamera.orthographicSize = float.Parse(data.orthographicSize, CultureInfo.InvariantCulture);
        }

        m_model = new GameObject("Model").transform;
        m_model.SetParent(transform);
        m_saveData = new Model3DData();
        m_saveData.name = data.name;
        m_saveData.scale = data.scale;
        m_saveData.orthographicSize = data.orthographicSize;
        m_saveData.lstModel3DDataItem = new List<Model3DDataItem>();
        pLstColor = new List<Color>();
        foreach (Model3DDataItem itemData in data.lstModel3DDataItem)
        {
            Model3DDataItem item = new Model3DDataItem();
            item.name = itemData.name;
            item.strColor = itemData.strColor;
            item.pos = itemData.pos;
            // Only items named in the save take its colour; the rest keep the nowColor that a new
            // Model3DDataItem has.
            if (saveData != null && saveData.GetModel3DDataItem().ContainsKey(item.name))
            {
                item.nowColor = saveData.GetModel3DDataItem()[item.name].nowColor;
            }
            m_saveData.lstModel3DDataItem.Add(item);

            GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            cube.name = item.name;
            cube.tag = "Pixel";
            cube.transform.SetParent(m_model);
            cube.transform.localPosition = item.GetPos();
            // nowColor must hold at least four invariant-culture floats split by '|', e.g.
            // "1|0.5|0|1" gives Color(1, 0.5, 0, 1); fewer parts throw.
            string[] nowColor = item.nowColor.Split('|');
            cube.AddComponent<PixelModelItem>().Init(this, item, new Color(float.Parse(nowColor[0], CultureInfo.InvariantCulture), float.Parse(nowColor[1], CultureInfo.InvariantCulture), float.Parse(nowColor[2], CultureInfo.InvariantCulture), float.Parse(nowColor[3], CultureInfo.InvariantCulture)));
            // pLstColor gathers each distinct GetColor value once, in first-seen order.
            if (!pLstColor.Contains(item.GetColor()))
            {
                pLstColor.Add(item.GetColor());
            }
        }
        // The base scale is kept so that ScaleModel multiplies it by the clamped factor instead of
        // compounding scales.
        m_baseScale = data.GetScale();
        m_model.localScale = m_baseScale;
        SaveModel();
    }

    public void ScaleModel(float _f)
    {
        // The factor accumulates: from 1, a step of 0.3 gives 1.3, and any sum is clamped into 0.5
        // to 3.
        m_fScale = Mathf.Clamp(m_fScale + _f, 0.5f, 3f);
        m_model.localScale = m_baseScale * m_fScale;
    }

    //随手指转动模型
    public void RotModel()
    {
        if (Input.touchCount > 0)
        {
            Vector2 delta = Input.GetTouch(0).deltaPosition;
            // Only the first touch counts; a drag of 10 pixels to the right turns the model -5
            // degrees about the world y axis.
            m_model.Rotate(delta.y * 0.5f, -delta.x * 0.5f, 0f, Space.World);
        }
    }

    public void MoveCreateParent(Vector3 _move)
    {
        m_model.position += _move;
    }

    public void SaveModel()
    {
        PlayerData.Instance.SetSave3DDate(m_saveData);
        PlayerData.Instance.Save();
    }

    public void Recycle()
    {
        // Destroying the root also removes the camera and cubes, because Init made them its
        // children.
        Destroy(gameObject);
    }
}
