using UnityEngine;

/// <summary>
/// Lists the skinned meshes of an avatar that take the player's skin material. When none are set,
/// every skinned mesh under the avatar (inactive ones too) is used.
/// </summary>
public class AvatarCustomSkin : MonoBehaviour
{
    [SerializeField]
    private SkinnedMeshRenderer[] meshes;

    public SkinnedMeshRenderer[] avatarMesh
    {
        get
        {
            if (meshes == null || meshes.Length == 0)
            {
                meshes = GetComponentsInChildren<SkinnedMeshRenderer>(true);
            }
            return meshes;
        }
        set { meshes = value; }
    }
}
