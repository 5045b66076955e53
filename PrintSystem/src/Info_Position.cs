/*
 * Holds a RectangleF position that defaults to an empty rectangle. The constructors copy another
 * instance's position, take a rectangle, or build one from integer x, y, width and height.
 */
using System.Drawing;

namespace PrintSystem
{
    public class Info_Position
    {
        public Info_Position()
        {
            Position = new RectangleF();
        }

        public Info_Position(Info_Position pi)
        {
            Position = pi.Position;
        }

        public Info_Position(RectangleF position)
        {
            Position = position;
        }

        public Info_Position(int xpos, int ypos, int width, int height)
        {
            Position = new RectangleF(xpos, ypos, width, height);
        }

        public RectangleF Position { get; set; }
    }
}
