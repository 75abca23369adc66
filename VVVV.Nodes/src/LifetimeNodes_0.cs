using System;
using System.Collections.Generic;
using System.Linq;
using VVVV.Lib;
using VVVV.Lib.Graphics.CrossGraphics;
using VVVV.Lib.Math;

namespace VVVV.Nodes
{
	/// <summary>
	/// Helpers that keep one object, or a list of objects, alive across calls and decide each call
	/// which to recreate, update or drop.
	/// </summary>
	public class LifetimeNodes_0
	{
		/// <summary>
		/// The Resetter sees the object after this call's Updater has run. On a reset, a fresh
		/// object is created and updated at once, so the output never shows an object that has not
		/// been updated.
		/// </summary>
		public static void CreateAndReset(
			int Object,
			Func<int> Creator,
			Func<int, int> Updater,
			Func<int, bool> Resetter,
			out int Result,
			out bool Reset)
		{
			{
				// 2. Define initial condition

				if (MathNodeContainer.Not(Basics.IsAssigned<int>(Object)))
				{
					Object = Basics.Apply0in1out<int>(
						Creator
					);
				}
			}

			{
				// 3. Update

				Object = Basics.Apply1in1out<int, int>(
					Object,
					Updater
				);
			}

			// The Resetter runs on the updated object, so a reset reacts to the state this call
			// produced.
			var Resetter_Result = Basics.Apply1in1out<int, bool>(
				Object,
				Resetter
			);

			if (Resetter_Result)
			{
				// 2. Define again
				Object = Basics.Apply0in1out<int>(
					Creator
				);

				// 3. Update again, to get rid of one frame delay

				Object = Basics.Apply1in1out<int, int>(
					Object,
					Updater
				);
			}

			// 6. Final adjustments of output

			Result = Object;
			Reset = Resetter_Result;
		}

		/// <summary>
		/// Unlike CreateAndReset, the Resetter here sees the object passed in, before any update.
		/// Each path runs Updater exactly once per call.
		/// </summary>
		public static void CreateAndReset2(
			int Object,
			Func<int> Creator,
			Func<int, int> Updater,
			Func<int, bool> Resetter,
			out int Result,
			out bool Reset)
		{
			if (Basics.IsAssigned<int>(Object))
			{
				var Resetter_Result = Basics.Apply1in1out<int, bool>(
					Object,
					Resetter
				);

				// On a reset, the incoming object is dropped and a fresh one takes its place
				// before the update.
				var StartObject = Resetter_Result
					? Basics.Apply0in1out<int>(
						Creator
					)
					: Object;

				// 3. Update

				Object = Basics.Apply1in1out<int, int>(
					StartObject,
					Updater
				);

				Reset = Resetter_Result;
			}
			else
			{
				// 2. Define initial condition

				var StartObject = Basics.Apply0in1out<int>(
					Creator
				);

				// 3. Update

				Object = Basics.Apply1in1out<int, int>(
					StartObject,
					Updater
				);

				// Creating the first object never counts as a reset.
				Reset = false;
			}

			// 6. Final adjustments of output

			Result = Object;
		}

		/// <summary>
		/// Spawns Create_Count new bullets, updates every bullet once, and keeps only those whose
		/// Updater did not report done. Artefacts line up index for index with Live. A done
		/// bullet's artefact is dropped along with it. With an empty list and zero count, both
		/// outputs are empty.
		/// </summary>
		public static void LicenseToKill(
			List<Bullet_0> Items,
			Func<Bullet_0> Creator,
			int Create_Count,
			Func<Bullet_0, Tuple<bool, IRenderable>> Updater,

			out List<Bullet_0> Live,
			out List<IRenderable> Artefacts)
		{
			// Create and spawn objects
			var ToSpawn = new List<Bullet_0>(
				Create_Count
			);

			for (int _Index = 0; _Index < Create_Count; _Index++)
			{
				// Create object
				var _NewObject = Basics.Apply0in1out<Bullet_0>(
					Creator
				);

				// Add it to the list in order to update it
				ToSpawn.Add(_NewObject);
			}

			// This adds to the caller's list itself. New bullets join before the update, so they
			// are updated in the frame they spawn.
			Items.AddRange(ToSpawn);

			Func<Bullet_0, Tuple<Bullet_0, bool, IRenderable>> Items_Updated_Selector = (Bullet_0 Source) =>
			{
				var Updater_Result = Basics.Apply1in2out<Bullet_0, bool, IRenderable>(
					Source,
					Updater
				);

				bool F_IsDone;
				IRenderable F_Artefact;
				Basics.Split2<bool, IRenderable>(Updater_Result, out F_IsDone, out F_Artefact);

				return Tuple.Create(Source, F_IsDone, F_Artefact);
			}
			;

			var Items_Updated = from Source in Items
			                    select Items_Updated_Selector(Source);

			var Items_Updated_Filtered = from Source in Items_Updated
			                             where MathNodeContainer.Not(Source.Item2)
			                             select Source;

			// Memoize makes sure the Updater runs only once per item, even though the filtered
			// sequence is enumerated twice below. Without it, every bullet would be updated twice
			// per call.
			var Items_Updated_Filtered2 = Items_Updated_Filtered.Memoize();

			var Items_New = from Source in Items_Updated_Filtered2
			                select Source.Item1;

			Live = Items_New.ToList();

			var Artefacts_Selected = from Source in Items_Updated_Filtered2
			                         select Source.Item3;

			Artefacts = Artefacts_Selected.ToList();
		}

		/// <summary>
		/// Same rules as LicenseToKill, applied to Game_0 objects.
		/// </summary>
		public static void LicenseToKill_for_Game_IRenderable(
			List<Game_0> Items,
			Func<Game_0> Creator,
			int Create_Count,
			Func<Game_0, Tuple<bool, IRenderable>> Updater,

			out List<Game_0> Live,
			out List<IRenderable> Artefacts)
		{
			// Create and spawn objects
			var ToSpawn = new List<Game_0>(
				Create_Count
			);

			for (int _Index = 0; _Index < Create_Count; _Index++)
			{
				// Create object
				var _NewObject = Basics.Apply0in1out<Game_0>(
					Creator
				);

				// Add it to the list in order to update it
				ToSpawn.Add(_NewObject);
			}

			Items.AddRange(ToSpawn);

			Func<Game_0, Tuple<Game_0, bool, IRenderable>> Items_Updated_Selector = (Game_0 Source) =>
			{
				var Updater_Result = Basics.Apply1in2out<Game_0, bool, IRenderable>(
					Source,
					Updater
				);

				bool F_IsDone;
				IRenderable F_Artefact;
				Basics.Split2<bool, IRenderable>(Updater_Result, out F_IsDone, out F_Artefact);

				return Tuple.Create(Source, F_IsDone, F_Artefact);
			}
			;

			var Items_Updated = from Source in Items
			                    select Items_Updated_Selector(Source);

			var Items_Updated_Filtered = from Source in Items_Updated
			                             where MathNodeContainer.Not(Source.Item2)
			                             select Source;

			// Keeps the Updater to one run per item across the two enumerations below.
			var Items_Updated_Filtered2 = Items_Updated_Filtered.Memoize();

			var Items_New = from Source in Items_Updated_Filtered2
			                select Source.Item1;

			Live = Items_New.ToList();

			var Artefacts_Selected = from Source in Items_Updated_Filtered2
			                         select Source.Item3;

			Artefacts = Artefacts_Selected.ToList();
		}
	}
}
