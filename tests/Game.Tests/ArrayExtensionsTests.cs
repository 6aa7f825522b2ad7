/*
 * Checks that Flatten joins a jagged array into one array, row after row.
 */
using _02.Scripts.Util;
using Xunit;

public class ArrayExtensionsTests
{
    [Fact]
    public void FlattenPutsRowAfterRow()
    {
        var grid = new[] { new[] { 1, 2, 3 }, new[] { 4, 5, 6 } };

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, grid.Flatten());
    }
}
