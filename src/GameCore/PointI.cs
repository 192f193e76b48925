namespace GameCore
{
    /// <summary>
    /// Integer tile index (column X, row Y). A class, so TileLayerHelper can hand out one shared
    /// instance from WorldToIndex.
    /// </summary>
    public class PointI
    {
        public int X;
        public int Y;

        public PointI()
        {
        }

        public PointI(int x, int y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "(" + X + ", " + Y + ")";
        }
    }

    /// <summary>
    /// Integer size in tiles or pixels.
    /// </summary>
    [System.Serializable]
    public struct SizeI
    {
        public int Width;
        public int Height;

        public SizeI(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
