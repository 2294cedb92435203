/*
 * A screwdriver item. On the gate sign it only triggers a refusal line.
 */
using PixelEngine;

namespace Candy
{
    public class ScrewDriver : WardrobeItem
    {
        public ScrewDriver() : base("ScrewDriver")
        {
            Name = "Screw Driver";
            LookAtString = "It's our trusty old Screw Driver.";
        }
    }
}
