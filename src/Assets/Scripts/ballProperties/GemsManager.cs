/*
 * Holds the gem count in memory and passes it, with the images and textures set on this component,
 * to Figure.figureS.setImages. GemsM finds the scene's instance on first access and caches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemsManager : MonoBehaviour
{
    private int gems;

    public RawImage[] images;

    public Texture[] textures;

    private static GemsManager gemsM;

    public static GemsManager GemsM
    {
        get
        {
            if (gemsM == null)
            {
                gemsM = FindObjectOfType<GemsManager>();
            }
            return gemsM;
        }
    }

    public int Gems { get => gems; set => gems = value; }

    public void SetGems()
    {
        Figure.figureS.setImages(images, textures, gems);
    }
}
