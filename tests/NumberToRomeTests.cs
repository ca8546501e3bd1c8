/*
 * Checks translate: 1994 gives MCMXCIV, 0 gives an empty string and 10000 gives null.
 */
using Xunit;

public class NumberToRomeTests
{
    [Fact]
    public void TranslatesUpTo9999()
    {
        Assert.Equal("MCMXCIV", NumberToRome.translate(1994));
        Assert.Equal("", NumberToRome.translate(0));
        Assert.Null(NumberToRome.translate(10000));
    }
}
