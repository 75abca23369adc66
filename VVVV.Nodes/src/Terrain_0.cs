/*
 * Builds a terrain of cell columns whose heights follow a smooth random wave, then removes hit
 * cells frame by frame. The constructor draws nine random samples, stretches them to one value per
 * column, and builds a column of cells for each. Each update call keeps only the cells not hit,
 * stores them back in Cells and feeds their geometry into one Group_0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VVVV.Lib.Animation;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	public class Terrain_0
	{
		/// <summary>
		/// Replaced on each update by the surviving cells, so a hit cell never returns.
		/// </summary>
		public IEnumerable<TerrainCell_0> Cells;
		/// <summary>
		/// One group made in the constructor and reused by every update.
		/// </summary>
		public Group_0 FState_Outputs_create_Group_Group_;

		public Terrain_0(
			int ColumnCount)
		{
			var rnd = new RandomGenerator();

			List<float> WaveValues = new List<float>(9);

			for (int i = 0; i < 9; i++)
			{
				var rv = rnd.Random(true);
				WaveValues.Add(rv);
			}

			// Stretching nine samples over all columns makes neighbouring columns differ only
			// gradually.
			var NewWaveValues = ValueListOperations_0.ResampleLinear(
				WaveValues,
				ColumnCount
			);

			List<IEnumerable<TerrainCell_0>> CellSets = new List<IEnumerable<TerrainCell_0>>(
				ColumnCount
			);

			for (int i = 0; i < ColumnCount; i++)
			{
				var W = NewWaveValues[i];
				// A wave value of 0.4 gives 22.8 cells before rounding.
				var CellCount = W * 57;
				var CellCount_Int = MathNodeContainer.Round(CellCount);

				CellSets.Add(
					TerrainHelpers_0.buildCellColumn(
						CellCount_Int,
						i,
						5
					)
				);
			}

			var CellSets_Flattened = CollectionHelpers_0.Flatten(CellSets);

			Cells = CellSets_Flattened.ToList();

			FState_Outputs_create_Group_Group_ = new Group_0();
		}
		
		
		public void update(
			out List<TerrainCell_0> Cells,
			out IRenderable Geometry)
		{
			List<TerrainCell_0> New_Cells;
			Group_0 FState_Outputs_create_Group_Geometry;

			{
				// A) Filter out Cells that are hit


				var _Cells_Hit_Filtered = from Source in this.Cells
				                          let _Is_Hit = Source.
				                                        getIsHit()
				                          where MathNodeContainer.Not(_Is_Hit)
				                          select Source;

				// ToList runs the query now, while it still reads the old this.Cells.
				New_Cells = _Cells_Hit_Filtered.ToList();

				// B) Feed the geometry of the remaining cells into the group

				FState_Outputs_create_Group_Geometry = FState_Outputs_create_Group_Group_;

				var Geometry_Outputs = New_Cells.Select<TerrainCell_0, IRenderable>(
					Source => Source.getGeometry()
				);

				var Geometry_Outputs_Res = Geometry_Outputs.ToList();

				FState_Outputs_create_Group_Geometry.update(
					Geometry_Outputs_Res
				);

				// Final binding of internal to external outputs
				this.Cells = New_Cells;
			}

			{
				// 2. Outputs

				Cells = New_Cells;
				// Always the same group instance, refreshed with this call's geometry.
				Geometry = FState_Outputs_create_Group_Geometry;
			}
		}


	}
}
