/*
 * Enumerates four mapping modes: Float, Clamp, Wrap and Mirror.
 */
using System;

namespace VVVV.Lib.Math
{
    public enum TMapMode {
        Float,
        Clamp,
        Wrap,
        Mirror
    }
}
