/*
 * A plain scenery object built from the "Car" image.
 */
using AdventureLib;

namespace Candy
{
	public class Car : SimpleObject
	{
		public Car()
			: base("Car")
		{
		}
	}
}
