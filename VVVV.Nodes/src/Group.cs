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
			Group_0 __create__Group__ = new Group_0();
			FState_Outputs_create_Group_Group_ = __create__Group__;//GENTYPE REGION END: InitConstructor
			       
		}
		
		public Group_0 update(IRenderable Renderable1, IRenderable Renderable2, IRenderable Renderable3, IRenderable Renderable4)
		{
			Group_0 __result__ = FState_Outputs_create_Group_Group_;
			// All four slots are always added, even when an argument is null.
			IEnumerable<IRenderable> __Renderables__ = CollectionNodes.Cons<IRenderable>(Renderable1, Renderable2, Renderable3, Renderable4);
			List<IRenderable> __overflowRenderables__ = __Renderables__.ToList<IRenderable>();
			  __result__.update(__overflowRenderables__);
			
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
        	List<IRenderable> __DomainDerivedInput0__ = FRenderables_Inlets_;
        	int __count__ = __DomainDerivedInput0__.Count;
			List<IRenderable> __DomainDerivedInput2__ = FRenderables_Inlets_;
				  
			for(int __index__ = 0; __index__ < __count__; __index__++)
			{
				IRenderable __RenderableIterator_3__ = __DomainDerivedInput2__[__index__];
				//Render
				__RenderableIterator_3__.Render(Graphics, Client_Size);
			}
			
			       
        }
	}
}
