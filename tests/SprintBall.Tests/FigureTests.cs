/*
 * Checks that Figure.figureS.setImages writes a number with one RawImage per digit, most
 * significant digit first, using the matching digit texture. Images left over past the last digit
 * are deactivated.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FigureTests
{
    [Theory]
    [InlineData(0, "0")]
    [InlineData(7, "7")]
    [InlineData(42, "42")]
    [InlineData(305, "305")]
    [InlineData(1234, "1234")]
    [InlineData(98765, "98765")]
    public void ShowsTheNumberAsDigitsAndHidesTheImagesLeftOver(int number, string shown)
    {
        // Each texture is named after its digit, so the shown textures' names joined together read
        // as the number.
        var digits = Enumerable.Range(0, 10).Select(i => new Texture(i.ToString())).ToArray();
        var images = Enumerable.Range(0, 5).Select(i => new GameObject("Digit" + i).AddComponent<RawImage>()).ToArray();

        Figure.figureS.setImages(images, digits, number);

        Assert.Equal(shown, string.Concat(images.Where(i => i.gameObject.activeSelf).Select(i => i.texture.name)));
        Assert.All(images.Skip(shown.Length), i => Assert.False(i.gameObject.activeSelf));
    }
}
