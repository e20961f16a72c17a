/*
 * Holds the score in memory and passes it, with the images and textures set on this component, to
 * Figure.figureS.setImages. ScoreM finds the scene's instance on first access and caches it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreManager : MonoBehaviour
{

    
    private int score;

    public RawImage[] images;

    public Texture[] textures;

    private static ScoreManager scoreM;

    public int Score { get => score; set => score = value; }

    public static ScoreManager ScoreM
    {
        get
        {
            if(scoreM == null)
            {
                scoreM = FindObjectOfType<ScoreManager>();
            }
            return scoreM;
        }
    }

    public void SetScore()
    {
        Figure.figureS.setImages(images, textures,score);
    }
}
