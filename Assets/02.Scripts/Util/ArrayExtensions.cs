/*
 * Copies a rectangular jagged array into one row-major array sized from the first row.
 */
namespace _02.Scripts.Util
{
    public static class ArrayExtensions
    {
        public static T[] Flatten<T>(this T[][] array)
        {
            var flatArray = new T[array.Length * array[0].Length];
            for (var i = 0; i < array.Length; i++)
            {
                for (var j = 0; j < array[i].Length; j++)
                {
                    // Example: with rows of width 3, element [1][2] lands at 1*3+2 = 5.
                    flatArray[i * array[i].Length + j] = array[i][j];
                }
            }
            return flatArray;
        }
    }
}
