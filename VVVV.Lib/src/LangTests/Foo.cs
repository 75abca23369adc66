/*
 * Two node interfaces share an integer X: read-only in one, read-write in the other.
 */
using VVVV.Lang;
using VVVV.Core;

namespace VVVV.Lib.LangTests
{
   public interface IFooNode
   {
      int X { get; }
   }

   public interface IBarNode
   {
      int X { get; set; }
   }  
}
