namespace MoveGraphLibrary
{
    /// <summary>
    /// Shape of a trackbar's slider: a triangle (head only), a rectangle (body only), a pentagon
    /// (head and body) or a sexangle (head, body and tail).
    /// </summary>
    public enum SliderShape
    {
        Triangle, Rectangle, Pentagon, Sexangle
    }
}
