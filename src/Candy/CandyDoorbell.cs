/*
 * Runs one house's trick-or-treat door. The constructor rebuilds both used-costume lists from
 * dash-joined save strings keyed by saveName. Interact refuses the player in a fixed order: the
 * visit limit first, then the girl's costume, then the brother's. When all three checks pass, it
 * appends both costume names, writes both strings and the incremented count, saves, and starts
 * CandySequence. Each refusal returns false and changes no state.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using PixelEngine;
using System.Collections.Generic;
using System.Linq;

namespace Candy
{
	/// <summary>
	/// Each house allows a visit only in costumes neither child has worn there before, and at most
	/// three visits, all kept in save state under saveName.
	/// </summary>
	public class CandyDoorbell : InteractableEntity
	{
		/// <summary>
		/// Costume names the girl has already worn at this door. The list starts empty when the
		/// save key is missing; girlCostumes and brotherCostumes grow together, one entry each per
		/// visit.
		/// </summary>
		private List<string> girlCostumes = new List<string>();
		private List<string> brotherCostumes = new List<string>();
		private string saveName;

		public ScriptedSequence CandySequence { get; set; }

		/// <summary>
		/// Reads from the save state on every access and falls back to 0 when the key is absent.
		/// NumVisits++ in Interact is therefore a read followed by a write through these accessors.
		/// </summary>
		public int NumVisits
		{
			get
			{
				int numVisits = 0;
				PixSaveState.TryGetInt(saveName + "NumVisits", ref numVisits);
				return numVisits;
			}
			set
			{
				PixSaveState.SetInt(saveName + "NumVisits", value);
			}
		}

		public CandyDoorbell(string saveName, string imageName)
			: base(imageName)
		{
			this.saveName = saveName;
			ActionString = "Ring Doorbell";
			// A stored string such as "Witch-Ghost" splits into two entries; without a stored key
			// the list keeps its empty initial value.
			string girlCostumeString = null;
			if (PixSaveState.TryGetString(saveName + "UsedGirlCostumes", ref girlCostumeString))
				girlCostumes = girlCostumeString.Split('-').ToList();
			string brotherCostumeString = null;
			if (PixSaveState.TryGetString(saveName + "UsedBrotherCostumes", ref brotherCostumeString))
				brotherCostumes = brotherCostumeString.Split('-').ToList();
		}

		public override bool Interact(RoomObject entity)
		{
			if (entity is AdventurePlayer)
			{
				// The visit limit is tested before either costume, so a door that has had three
				// visits turns the player away whatever they are wearing.
				if (NumVisits == 3)
				{
					InGame.Instance.Player.SayText("I think we've gotten as much\ncandy as we can from here.");
					return false;
				}
				if (girlCostumes.Contains(InGame.Instance.Player.Costume.Name))
				{
					InGame.Instance.Player.SayText("I've already worn the\n" + InGame.Instance.Player.Costume.Name
						+ " costume here.");
					return false;
				}
				if(brotherCostumes.Contains(Brother.Instance.Costume.Name))
				{
					InGame.Instance.Player.SayText("We've already used the\n" + Brother.Instance.Costume.Name
						+ " costume here.");
					return false;
				}
				// Both names are recorded only after both checks pass, so a refused visit never
				// leaves a half-recorded pair.
				girlCostumes.Add(InGame.Instance.Player.Costume.Name);
				brotherCostumes.Add(Brother.Instance.Costume.Name);
				PixSaveState.SetString(saveName + "UsedGirlCostumes", string.Join("-", girlCostumes.ToArray()));
				PixSaveState.SetString(saveName + "UsedBrotherCostumes", string.Join("-", brotherCostumes.ToArray()));
				NumVisits++;
				// A single Save call after every key is set persists the lists and the count
				// together.
				PixSaveState.Save();
				PlaySound("Doorbell");
				// The sequence is flagged to leave the scene when it finishes, then added and
				// started.
				CandySequence.RemoveFromSceneOnFinish = true;
				Scene.AddObject(CandySequence);
				CandySequence.Start();
				return true;
			}

			return false;
		}
	}
}
