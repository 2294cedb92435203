/*
 * A furnace prop whose static Running flag is one value shared by every instance.
 */
using AdventureLib;

namespace Candy
{
	public class Furnace : RoomObject
	{
		public static bool Running { get; set; }

		public Furnace()
		{
			InitializeFromSimpleImage("Furnace");
			Depth = 0.15f;
			CollisionPriority = 0.75f;
		}
	}
}
