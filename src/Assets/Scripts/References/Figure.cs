/*
 * Draws a non-negative integer as up to five digit images. setImages counts the digits, writes one
 * texture per digit into the leading images, most significant first, and hides the rest. The
 * texture array is indexed by digit value. One shared instance is created on first access.
 */
using UnityEngine;
using UnityEngine.UI;

public class Figure
{
    private static Figure figure;
    /// <summary>
    /// Digit count of the number being drawn, reset at the start of each call.
    /// </summary>
    private int nr;


    public static Figure figureS
    {
        get
        {
            if (figure == null)
            {
                figure = new Figure();
            }
            return figure;
        }
    }

    public void setImages(RawImage[] images, Texture[] textures, int numberToShow)
    {
        nr = 0;
        // Divides by 10 until the value reaches zero: 307 passes through 307, 30 and 3, so nr
        // becomes 3. Zero or a negative value leaves nr at 0.
        for (int aux = numberToShow; aux > 0; aux = aux / 10)
            nr++;
        // Zero or less is drawn as a single textures[0] image.
        if (nr == 0)
        {
            images[0].texture = textures[0];
            images[0].gameObject.SetActive(true);
            for (int i = 1; i < images.Length; i++)
                images[i].gameObject.SetActive(false);
        }
        else if (nr == 1)
        {
            images[0].texture = textures[(numberToShow) % 10];
            images[0].gameObject.SetActive(true);
            for (int i = 1; i < images.Length; i++)
                images[i].gameObject.SetActive(false);
        }
        else if (nr == 2)
        {
            images[0].texture = textures[(numberToShow / 10) % 10];
            images[1].texture = textures[(numberToShow) % 10];
            images[0].gameObject.SetActive(true);
            images[1].gameObject.SetActive(true);
            for (int i = 2; i < images.Length; i++)
                images[i].gameObject.SetActive(false);
        }
        else if (nr == 3)
        {
            // For 307, images[0] gets textures[3], images[1] gets textures[0] and images[2] gets
            // textures[7].
            images[0].texture = textures[(numberToShow / 100) % 10];
            images[1].texture = textures[(numberToShow / 10) % 10];
            images[2].texture = textures[(numberToShow) % 10];
            images[0].gameObject.SetActive(true);
            images[1].gameObject.SetActive(true);
            images[2].gameObject.SetActive(true);
            for (int i = 3; i < images.Length; i++)
                images[i].gameObject.SetActive(false);
        }

        else if (nr == 4)
        {

            images[0].texture = textures[(numberToShow / 1000) % 10];
            images[1].texture = textures[(numberToShow / 100) % 10];
            images[2].texture = textures[(numberToShow / 10) % 10];
            images[3].texture = textures[(numberToShow) % 10];
            images[0].gameObject.SetActive(true);
            images[1].gameObject.SetActive(true);
            images[2].gameObject.SetActive(true);
            images[3].gameObject.SetActive(true);
            for (int i = 4; i < images.Length; i++)
                images[i].gameObject.SetActive(false);
        }
        else if (nr == 5)
        {

            images[0].texture = textures[(numberToShow / 10000) % 10];
            images[1].texture = textures[(numberToShow / 1000) % 10];
            images[2].texture = textures[(numberToShow / 100) % 10];
            images[3].texture = textures[(numberToShow / 10) % 10];
            images[4].texture = textures[(numberToShow) % 10];
            // Five digits turn on every image, including any past index 4. Values of six or more
            // digits match no branch and leave the images as they were. The images array must hold
            // at least nr entries.
            for (int i = 0; i < images.Length; i++)
                images[i].gameObject.SetActive(true);
        }

    }

}
