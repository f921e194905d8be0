using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The frame of one piece in the picture list with its gray (unfinished) and finished textures.
/// </summary>
public class MainParentImageData
{
    public RawImage m_rawImage;
    public Texture2D m_texFinishImage;
    public Texture2D m_texGrayImage;
}
