/*
 * Keeps a running Vector2 total: each update adds an offset to the stored value and returns the
 * new sum, while reset overwrites it.
 */
using VVVV.PluginInterfaces.V1;
using VVVV.PluginInterfaces.V2;
using VVVV.Utils.VMath;
using VVVV.Core.Logging;

using OpenTK; // add a reference to opentk.dll.

//the vvvv node namespace
namespace VVVV.Nodes 
{
	public class Integrator_for_Vector2_0
	{
		public Vector2 Value;
		public Integrator_for_Vector2_0(Vector2 Initial_Value)
		{
			Value=Initial_Value;
		}
		/// <summary>
		/// Example: Value (1,2) plus Offset (0.5,0) stores and returns (1.5,2).
		/// </summary>
		public Vector2 update(Vector2 Offset)
		{
			Vector2 v=Value+Offset;
			Value=v;
			return v;
		}

		public void reset(Vector2 Reset_Value)
		{
			Value=Reset_Value;
		}
	
	}

}
