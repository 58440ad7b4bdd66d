using UnityEngine;

public class Lightmaps : MonoBehaviour
{

    public Renderer[] objekti;
    public Texture2D[] lightmaps;

    LightmapData[] lightMapData;

    void Start()
    {
        // reset lightmaps to combine
        if (lightmaps.Length > 0)
        {

            // unity doesnt reassign lightmap initially - ruins it
            // but if we reassign it to itself then it works
            for (int i = 0; i < lightmaps.Length; i++)
            {
                objekti[i].lightmapIndex = i;
            }
        }
    }
}
