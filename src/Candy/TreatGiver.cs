using AdventureLib;

namespace Candy
{
    /// <summary>
    /// A neighbour who answers the doorbell: remarks on both costumes, then hands over one candy.
    /// Busy stays true until the hand-out is over.
    /// </summary>
    public class TreatGiver : BehavingActor
    {
        public bool Busy { get; private set; }

        /// <summary>
        /// The remarks on the girl's and then the brother's costume; #costume# is replaced with
        /// the name GetCostumeName gives.
        /// </summary>
        public string CostumeTextTemplate1 { get; set; }
        public string CostumeTextTemplate2 { get; set; }

        public void GiveCandy()
        {
            Busy = true;
            SayText(CostumeTextTemplate1.Replace("#costume#", GetCostumeName(InGame.Instance.Player.Costume)), 3, () =>
            {
                SayText(CostumeTextTemplate2.Replace("#costume#", GetCostumeName(Brother.Instance.Costume)), 3, () =>
                {
                    Animation.PlaySequence(InGame.Instance.Player.MidX < MidX ? "GiveCandyLeft" : "GiveCandyRight");
                    PlaySound("DefaultItem");
                    InGame.Instance.Player.NumCandy++;
                    // An empty line only holds the hand-out pose for 2 seconds.
                    SayText("", 2, () => Busy = false);
                });
            });
        }

        /// <summary>
        /// The name the giver calls a costume: Mr. Peabody's own mix-up unless a giver says
        /// otherwise.
        /// </summary>
        protected virtual string GetCostumeName(Costume costume)
        {
            return costume.PeabodyName;
        }
    }
}
