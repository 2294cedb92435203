/*
 * Defines the fixed set of costumes for the girl and the brother, and applies a chosen costume to
 * the matching actor. The static constructor builds the list once. GetCostume finds an entry by
 * Name, and PutOn copies the costume's animation and text onto Brother.Instance or the player,
 * then stores its Name in the save state. Names are matched as exact strings, both here and in
 * Brother's costume checks.
 */
using System.Collections.Generic;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class Costume
    {
        /// <summary>
        /// Built once by the static constructor; the private setter keeps code outside this class
        /// from replacing the list reference.
        /// </summary>
        public static List<Costume> Costumes { get; private set; }

        static Costume()
        {
            // Girl entries have IsForBrother false and set MirrorText, and all of them except the
            // plain "Girl" also set PeabodyName and Conversation. Brother entries add a say-text
            // bucket and item pickup/drop templates with #-delimited placeholders. Members an
            // entry does not set stay null, such as PeabodyName and Conversation on "Girl" and
            // "Brother", and MirrorText on every brother entry.
            Costumes = new List<Costume>()
            {
                new Costume()
                {
                    // Name is the key GetCostume looks up and the value PutOn saves; "Bandit" and
                    // "Caped Crusader" are also compared literally in Brother.
                    Name = "Girl",
                    ImageName = "Girl",
                    MirrorText = "Looking good!"
                },
                new Costume()
                {
                    Name = "Witch",
                    PeabodyName = "Pilgrim Chimneysveep",
                    ImageName = "GirlWitch",
                    MirrorText = "Am I a good witch,\nor a bad witch?",
                    Conversation = new string[] { "I'll get you, my pretty!" }
                },
                new Costume()
                {
                    Name = "Robot",
                    PeabodyName = "Mainframe Computer",
                    ImageName = "GirlRobot",
                    MirrorText = "Domo arigato...",
                    Conversation = new string[] { "Beep! Bop! Boop!" }
                },
                new Costume()
                {
                    Name = "Pirate",
                    PeabodyName = "Von-eyed Chef",
                    ImageName = "GirlPirate",
                    MirrorText = "The eye patch is\na good look for me.",
                    Conversation = new string[] { "Aaaarrhhh!" }
                },
                new Costume()
                {
                    Name = "Brother",
                    ImageName = "Brother",
                    IsForBrother = true,
                    SayTextBucket = new RandomBucket<string>()
                        .Add("I love candy!")
                        .Add("Hi Sis!")
                        .Add("I need a costume!")
                        .Add("Where's my costume?"),
                    ItemPickupTextTemplate = "Cool, #a# #item#!",
                    ItemDropTextTemplate = "#This# #item# #is# boring!"
                },
                new Costume()
                {
                    Name = "Ghost",
                    PeabodyName = "Pile of Laundry",
                    ImageName = "BrotherGhost",
                    IsForBrother = true,
                    SayTextBucket = new RandomBucket<string>()
                        .Add("Boo!")
                        .Add("Oooooo!")
                        .Add("Moooaan!")
                        .Add("Did I scare you?"),
                    ItemPickupTextTemplate = "Oooh, #a# #item#!",
                    ItemDropTextTemplate = "Begone, foul #item#!",
                    Conversation = new string[]{
                        "ooOOOoooaaah!",
                        "Very scary..."}
                },
                new Costume()
                {
                    Name = "Bandit",
                    PeabodyName = "Handyman",
                    ImageName = "BrotherBandit",
                    IsForBrother = true,
                    SayTextBucket = new RandomBucket<string>()
                        .Add("Bang!")
                        .Add("Stick 'em Up!")
                        .Add("Bang, bang, bang!")
                        .Add("Hand over the loot!")
                        .Add("Howdy, pardner!"),
                    ItemPickupTextTemplate = "I'm gonna\ntake #this# here #item#!",
                    ItemDropTextTemplate = "Got no more use\nfor #this# #item#!",
                    Conversation = new string[]{
                        "Gimme what you got!",
                        "I surrender!"}
                },
                new Costume()
                {
                    Name = "Caped Crusader",
                    PeabodyName = "Ballet Dancer",
                    ImageName = "BrotherCrusader",
                    IsForBrother = true,
                    SayTextBucket = new RandomBucket<string>()
                        .Add("I will save the day!")
                        .Add("Never fear,\nI am here!")
                        .Add("Damsel, are you\nin distress!")
                        .Add("Onward, to victory!"),
                    ItemPickupTextTemplate = "I take #this# #item#\nin the name of Justice!",
                    ItemDropTextTemplate = "#This# #item# has\nserved it's purpose!",
                    Conversation = new string[]{
                        "I'm Batman!",
                        "Batman doesn't have a\nhigh, squeaky voice...",
                        "I'M BATMAN!",
                        "Try again after you\nhit puberty..."}
                }
            };
        }

        /// <summary>
        /// A linear search that returns the first costume whose Name matches exactly,
        /// case-sensitively, and null for any other name, including null.
        /// </summary>
        public static Costume GetCostume(string name)
        {
            foreach (Costume costume in Costumes)
                if (costume.Name == name)
                    return costume;
            return null;
        }

        public string ImageName { get; set; }
        public bool IsForBrother { get; set; }
        public string Name { get; set; }
        public string PeabodyName { get; set; }
        public RandomBucket<string> SayTextBucket { get; set; }
        public string ItemPickupTextTemplate { get; set; }
        public string ItemDropTextTemplate { get; set; }
        public string[] Conversation { get; set; }
        public string MirrorText { get; set; }

        /// <summary>
        /// Applies the costume to the actor it is for. For the brother it replaces the costume
        /// reference, the animation, both item text templates and the say-text bucket, then saves
        /// Name under "BrotherCostume". For the girl only the costume and the animation change, and
        /// Name is saved under "GirlCostume".
        /// </summary>
        public void PutOn()
        {
            if (IsForBrother)
            {
                // Brother.Update and Scare compare Costume.Name, so this reference switches on the
                // costume-specific squirting and speech.
                Brother.Instance.Costume = this;
                Brother.Instance.Animation = new CostumeAnimation(this);
                Brother.Instance.ItemPickupTextTemplate = ItemPickupTextTemplate;
                Brother.Instance.ItemDropTextTemplate = ItemDropTextTemplate;
                Brother.Instance.SayTextBucket = SayTextBucket;
                // The saved name can be turned back into this costume with GetCostume.
                PixSaveState.SetString("BrotherCostume", Name);
            }
            else
            {
                InGame.Instance.Player.Costume = this;
                InGame.Instance.Player.Animation = new CostumeAnimation(this);
                PixSaveState.SetString("GirlCostume", Name);
            }
        }
    }
}
