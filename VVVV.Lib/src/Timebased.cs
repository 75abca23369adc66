/*
 * Declares a lifetime contract with an update call and a liveness check, plus a generic curve
 * sampled at a position.
 */
#region using

using System.Reactive.Linq;
using VVVV.Core;

#endregion

namespace VVVV.Lib
{
    public interface ILifeTimeManageable {
      void update2(object input);
      bool isAlive ();
    }
}

namespace VVVV.Lib.Animation
{
	public interface ICurve<TOutRoom, TSampleRoom>
	{
		TOutRoom Sample(TSampleRoom samplePos);
	}
}
