/*
 * Enumerates the two orders in which a polygon's vertices can run.
 */
using OpenTK;

namespace Triangulator
{
    public enum WindingOrder
    {
        Clockwise,
        CounterClockwise
    }
}
