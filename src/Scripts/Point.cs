namespace Evmera
{
    /// <summary>
    /// Integer size of a texture.
    /// </summary>
    public struct Point
    {
        public int x;
        public int y;

        public Point(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static Point operator *(Point point, float factor)
        {
            return new Point((int)(point.x * factor), (int)(point.y * factor));
        }
    }
}
