/*
 * Declares something that reacts when a given room object scares it.
 */
using AdventureLib;

namespace Candy
{
    public interface IScarableEntity
    {
        void Scare(RoomObject scaringEntity);
    }
}
