/*
 * Grows, updates and splits lists of integer items, moves one item to the front, builds a grid of
 * 2D points and flattens nested cell sequences. The two LiveAndLetDie variants and
 * YouOnlyLiveTwice follow one pattern. Each new item comes from Creator, Create_Count times, and
 * is appended to the caller's Items before any update, filter or expansion, so new items go
 * through the same pass. BringToFront and both LiveAndLetDie variants change the lists they are
 * given rather than copying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VVVV.Lib;
using VVVV.Lib.Math;
using OpenTK;


namespace VVVV.Nodes {

    public class CollectionHelpers_0 {

	    /// <summary>
	    /// Appends Create_Count new items to Items and updates every item in place, then splits
	    /// them by Predicate: items where it is false go to Live, Selector maps Live to Artefacts,
	    /// and items where it is true go to Zombies.
	    /// </summary>
	    public static void LiveAndLetDie(
	    	List<int> Items,
        	Func<int> Creator, // Constructor 
        	Action<int> Updater,
       		Func<int,int> Selector,
       		Func<int,bool> Predicate, // Collide Condition
        	int Create_Count,
        	out List<int> Live, 
        	out List<int> Artefacts,
        	out IEnumerable<int> Zombies) {

        	var NewItems = new List<int>(Create_Count);
        	for (var i = 0; i < Create_Count; i++){
        		var j = Creator.Apply0in1out();
        		NewItems.Add(j);
        	}

        	// Items is changed in place and keeps every item, including those later returned as
        	// Zombies; the split below only builds new sequences.
        	Items.AddRange(NewItems);
        	Items.ForEach(Updater);

        	// exist in new buffer
        	var Output = 
                Items
                .Select((Source, Input1) => {
                    var Output_0 = Source.Apply1in1out(Predicate);
                    // The flag is the negated predicate, so true means live: filtering on the flag
                    // gives Live, filtering on its negation gives Zombies.
                    var Output_1 = Output_0.Not();
                    var Output_2 = Tuple.Create(Source, Output_1);
                    return Output_2;
                })
                .Memoize()
            ;
            
            var Output_3 = Output
				.Where((Source_0, Input1_0) => {
                    int outint;
                    bool outbool;
					Source_0.Split2(out outint, out outbool);
                    return outbool;
                })
				.Select((Source_1, Input1_1) => {
                    int outint;
                    bool outbool;
                    Source_1.Split2(out outint, out outbool);
                    return outint;
                })
            	.ToList()
            ;

            var LiveSelected = Output_3
            	.Select(Selector)
            	.ToList()
            ;

            var Output_6 = Output
				.Where((Source_2, Input1_2) => {
                    int outint;
                    bool outbool;
					Source_2.Split2(out outint, out outbool);
					return outbool.Not();
                })
 				.Select((Source_3) => {
                    int outint;
                    bool outbool;
                    Source_3.Split2(out outint, out outbool);
                    return outint;
                })
           	;
            // Zombies stays a deferred query over Output and is evaluated when the caller
            // enumerates it, while Live and Artefacts are built as lists.
            Zombies = Output_6;

            Live = Output_3;
            Artefacts = LiveSelected;

        } 

        public static List<int> BringToFront (
        	List<int> Input,
        	int Item) {

        	// Remove drops only the first equal value; if Item is absent nothing is removed and
        	// the list grows by one. Example: [3,5,7] with 7 gives [7,3,5].
        	Input.Remove(Item); // we get rid of it 
        	Input.Insert(0, Item); // we insert it in front

        	return Input;
        }

         public static List<Vector2> Cross2d (
        	List<float> X,
        	List<float> Y) {

			var x_count = X.Count;
        	var y_count = Y.Count;

        	// Points come out row by row with X varying fastest. Example: X=[a,b], Y=[c,d,e] gives
        	// 6 points, and i=3 maps to x_index 1, y_index 1, giving (b,d). An empty X gives count
        	// 0, so the loop and its division never run.
        	var count = x_count * y_count;

        	var result = new List<Vector2>(count);

			for (var i = 0; i < count; i++) {

                var x_index = i % x_count;
                var x = X[x_index];

                var y_index = i / x_count;
                var y = Y[y_index];

                var xy = new Vector2(x, y);
                
                result.Add(xy);
            }

            return result;

        }

        public static void LiveAndLetDie2(
        	List<int> Items,
        	List<int> Zombies,
        	int Create_Count,
        	Func<int> Creator,
        	Action<int> Updater,
        	Func<int,bool> Predicate,
        	out List<int> Live,
        	out List<int> Dead) {


        	for (var i = 0; i < Create_Count; i++) {


        		var j = Creator.Apply0in1out();
        		Items.Add(j);
        	}

        	Items.ForEach(Updater);

        	// Reverse For Loop
        	var count = Items.Count;
			// Walking from the last index down means a removal only shifts items already visited.
			var newindex = count - 1;

			Zombies.Clear();

			for (var i = 0; i < count; i++) {

                var w = newindex - i;
                var Item = Items[w];
                var IsZombie = Item.Apply1in1out(Predicate);

                Basics.IfTrue(IsZombie, () => {
                    Items.Remove(Item);
                    Zombies.Add(Item);
                });
            }



            // Zombies were gathered back to front, and reversing restores their order in Items;
            // Live and Dead are the caller's own lists, not copies.
            Zombies.Reverse();
            Live = Items;
            Dead = Zombies;

        }

        public static void Queue() {

        }

        public static List<int> YouOnlyLiveTwice (
        	List<int> Items,
        	Func<int> Creator,
        	Func<int,IEnumerable<int>> Updater,
        	int Create_Count) { // we assume that the update function generates new items, not reusing the old ones.


        	var NewItems = new List<int>(Create_Count);

        	for (var i = 0; i < Create_Count; i++){
        		var j = Creator.Apply0in1out();
        		NewItems.Add(j);
        	}

        	Items.AddRange(NewItems); // introduce first wave of items

        	// Each item becomes zero or more items, joined in order into a new list, while Items
        	// still holds the old items plus the new wave. Example: if Updater returns two items
        	// each, 3 items give 6.
        	var Output = 
                Items
                .SelectMany(Updater)
                .ToList()
            ;
            return Output;
        }

        public static IEnumerable<TerrainCell_0> Flatten (
			IEnumerable<IEnumerable<TerrainCell_0>> Input) {

            // Concatenates the inner sequences in order; the result is deferred, so Input is read
            // only when it is enumerated.
            var Output_0 =
            	Input
            	.SelectMany((Source) => {
                    return Source;
                })
            ;
            return Output_0;

		}

    }    

 }
