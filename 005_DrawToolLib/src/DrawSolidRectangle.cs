namespace DrawToolLib
{
    /// <summary>实心矩形: a rectangle filled with its brush.</summary>
    public class DrawSolidRectangle : DrawRectangle
    {
        public DrawSolidRectangle() : this(0, 0, 1, 1) { }

        public DrawSolidRectangle(int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            KeyName = "SolidRectangle";
            // Always starts filled, so Draw fills it and Translate2ZPL sends a box as thick as its
            // shorter side.
            Filled = true;
            Initialize();
        }

        public override DrawObject Clone()
        {
            DrawSolidRectangle clone = new DrawSolidRectangle();
            FillDrawObjectFields(clone);
            return clone;
        }
    }
}
