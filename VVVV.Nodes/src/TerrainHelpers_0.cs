/*
 * Builds one vertical column of square terrain cells for a given column index.
 */
using OpenTK;
using System.Collections.Generic;

namespace VVVV.Nodes {

	public class TerrainHelpers_0 
    {

		public static List<TerrainCell_0> buildCellColumn(int Height, int Position, int Rect_Size){

            var x = (float)Position * Rect_Size;
            var dims = new Vector2(Rect_Size, Rect_Size);

            var cells = new List<TerrainCell_0>(Height);
            for (var i = 0; i < Height; i++){

                var y_temp = (float)i * Rect_Size;
                // Rows step downward from y=500: with Rect_Size 20, row 0 sits at 500 and row 3 at
                // 440, and every cell shares x = Position * Rect_Size.
                var y = 500 - y_temp;

                var pos = new Vector2(x, y);

                var element = new TerrainCell_0(pos, dims);

                cells.Add(element);
            }

            return cells;
        }


    }

 }
