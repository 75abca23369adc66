using System.Collections.Generic;
using System.Linq;

using OpenTK;

using CrossGraphics;
using VVVV.Core.Logging;
using VVVV.Lib;
using VVVV.Lib.Graphics;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	/// <summary>
	/// Wraps one Group and refills it with exactly four items on every update.
	/// </summary>
	public class Group4_0
	{
		
		
		
		public Group_0 FState_Outputs_create_Group_Group_;
		
			
		//! <summary>
		//! Constructs a Group4
		//! </summary>
		public Group4_0()
		{
			//GENTYPE REGION BEGIN: InitConstructor
			FState_Outputs_create_Group_Group_ = new Group_0();//GENTYPE REGION END: InitConstructor
			       
		}
		
		public Group_0 update(IRenderable Renderable1, IRenderable Renderable2, IRenderable Renderable3, IRenderable Renderable4)
		{
			Group_0 __result__ = FState_Outputs_create_Group_Group_;
			// Cons leaves null arguments out, so the group holds up to four items.
			IEnumerable<IRenderable> __Renderables__ = CollectionNodes.Cons<IRenderable>(Renderable1, Renderable2, Renderable3, Renderable4);
			  __result__.update(__Renderables__.ToList<IRenderable>());
			
			     return __result__;
			
		}
	}
	
	
	public class Group_0 : IRenderable
	{
	    /// <summary>
	    /// The list is kept by reference, not copied, so later changes to the caller's list show up
	    /// in Render.
	    /// </summary>
	    public List<IRenderable> FRenderables_Inlets_;
		
		//! <summary>
		//! Constructs a Group
		//! </summary>
		public Group_0()
		{
		}

		public void update(List<IRenderable> Renderables)
		{
			//inlets
			FRenderables_Inlets_ = Renderables;
			
					     
		}
		
		    /// <summary>
		    /// Items draw in list order, so later items paint over earlier ones; a null list or a
		    /// null entry throws here.
		    /// </summary>
		    public virtual void Render(IGraphics Graphics, Vector2 Client_Size)
        {
        	//local variables
        	List<IRenderable> __renderables__ = FRenderables_Inlets_;
        	int __count__ = __renderables__.Count;
				  
			for(int __index__ = 0; __index__ < __count__; __index__++)
			{
				IRenderable __renderable__ = __renderables__[__index__];
				//Render
				__renderable__.Render(Graphics, Client_Size);
			}
			
			       
        }
	}
}
