using System;

namespace VVVV.Lib.Math
{
    // type name: TMapMode
    public enum TMapMode {
        /// <summary>
        /// Modes for handling values outside the target range.
        /// </summary>
        Float,
        Clamp,
        Wrap,
        Mirror
    }
}
