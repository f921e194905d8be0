/*
 * Writes one alpha value to the "_Alpha" shader float on the skinned renderer, the plain renderer,
 * or both, skipping any that are unset.
 */
using UnityEngine;

public class SEHCharacterMesRenderer : MonoBehaviour
{
    public SkinnedMeshRenderer m_meshRenderer;
    /// <summary>
    /// 一般状态的mesh
    /// </summary>
    public MeshRenderer m_meshRenderer2;

    public void SetMeshRendererAlpha(float _alpha)
    {
        if (m_meshRenderer != null)
        {
            m_meshRenderer.material.SetFloat("_Alpha", _alpha);
        }
        if (m_meshRenderer2 != null)
        {
            m_meshRenderer2.material.SetFloat("_Alpha", _alpha);
        }
    }
}
