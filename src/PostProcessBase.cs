using UnityEngine;


/// <summary>
/// An empty menu path keeps this class out of the Add Component menu.
/// </summary>
[AddComponentMenu("")]
public abstract class PostProcessBase : MonoBehaviour
{
    protected Shader shader;

    private Material m_Material;

    /// <summary>
    /// Created from shader on first access. HideAndDontSave keeps it out of the scene and unsaved,
    /// so OnDisable has to destroy it.
    /// </summary>
    protected Material material
    {
        get
        {
            if (m_Material == null)
            {
                m_Material = new Material(shader);
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    /// <summary>
    /// A subclass must set shader before this runs, otherwise the component turns itself off.
    /// </summary>
    protected void OnEnable() {
        // Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects) {
            enabled = false;
            return;
        }
        // Disable the image effect if the shader can't
        // run on the users graphics card
        if (!shader || !shader.isSupported) {
            enabled = false;
            return;
        }
    }

    protected void OnDisable()
    {
        if (m_Material)
        {
            DestroyImmediate(m_Material);
        }
    }
}
