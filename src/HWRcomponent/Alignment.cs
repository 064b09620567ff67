/*
 * Lists None plus four corner and two middle-edge alignment positions.
 */
namespace HWRcomponent
{
    public enum Alignment
    {
        None,
        LeftTop,
        RightTop,
        LeftBot,
        RightBot,
        MiddleTop,
        MiddleBot
    }
}
