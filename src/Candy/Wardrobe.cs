/*
 * A costume wardrobe. It is a container that accepts only wardrobe items and hands them to the
 * shared static WardrobeUI, which decides whether there is room. When the player uses the open
 * wardrobe, PauseForWardrobe freezes the player, hides the scene and pauses the game before the
 * menu or a costume popup appears. Closing the menu goes through ResumeFromWardrobe(false), which
 * reverses each of those steps.
 */
using AdventureLib;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using PixelEngine;

namespace Candy
{
	public class Wardrobe : ItemContainer
	{
		/// <summary>
		/// Shared by every wardrobe. AddItem and the Create Costumes entry both use it, so it must
		/// be assigned before either runs.
		/// </summary>
		public static WardrobeUI WardrobeUI;

		private GameMenu wardrobeMenu;
		private CostumeChangeUI costumeChangeUI;

		public static Wardrobe Instance { get; private set; }

		public override string ActionString
		{
			get
			{
				if (!Open)
					return "Open " + Name;

				return "Make/Change Costumes";
			}
		}

		public Wardrobe()
		{
			// Each construction overwrites Instance, so it refers to the most recently built
			// wardrobe.
			Instance = this;
			Image = PixGame.Instance.GetImage("Wardrobe");
			Open = true;
			Name = "Wardrobe";

			costumeChangeUI = new CostumeChangeUI();

			wardrobeMenu = new GameMenu(new GameMenuItem[]
			{
				new GameMenuItem()
				{
					Name = "Create Costumes",
					ExitOnSelect = true,
					AfterExitAction = () =>
					{
						// Every entry that opens a popup pauses first, so the scene is hidden and
						// the player is stopped while the UI is up.
						PauseForWardrobe();
						WardrobeUI.ClearSelected();
						InGame.Instance.ShowPopup(WardrobeUI);
					}
				},
				new GameMenuItem()
				{
					Name = "Change My Costume",
					ExitOnSelect = true,
					AfterExitAction = () =>
					{
						PauseForWardrobe();
						// The flag is false for the girl's own entry and true for the brother's
						// entry.
						costumeChangeUI.UpdateCostumes(false);
						InGame.Instance.ShowPopup(costumeChangeUI);
					}
				},
				new GameMenuItem()
				{
					Name = "Change Brother's Costume",
					ExitOnSelect = true,
					AfterExitAction = () =>
					{
						PauseForWardrobe();
						costumeChangeUI.UpdateCostumes(true);
						InGame.Instance.ShowPopup(costumeChangeUI);
					}
				},
				new GameMenuItem()
				{
					Name = "Wardrobe Help",
					ExitOnSelect = false,
					SelectAction = () =>
					{
						// This entry keeps ExitOnSelect false and only shows a continue popup; it
						// does not pause or resume.
						InGame.Instance.ShowContinuePopup("Put items into the wardrobe and combine\nthem to make costumes.\n\n"
							+ "Items in the wardrobe will stay there\nbetween game sessions. Other items will\n"
							+ "revert to their original location when\nyou next play.");
					},
				},
				new GameMenuItem()
				{
					Name = "Close Wardrobe",
					ExitOnSelect = true,
				},
			},
			() =>
			{
				// The trailing delegate resumes with the player unfrozen and closes the popup.
				ResumeFromWardrobe(false);
				InGame.Instance.ClosePopup();
			}
			);
		}

		public override string GetItemInteractText(InventoryItem item)
		{
			return "Put " + item.ShortName + " in " + Name;
		}

		public override bool AddItem(InventoryItem item, bool force)
		{
			// Non-wardrobe items and a full WardrobeUI both return false with a spoken reason. On
			// success, an item the player is holding leaves the player's hand and its sound plays.
			if(!(item is WardrobeItem))
			{
				InGame.Instance.Player.SayText("I don't think so...");
				return false;
			}
			else if (WardrobeUI.AddItem(item as WardrobeItem))
				item.CanPutInContainer(this);
			else
			{
				InGame.Instance.Player.SayText("There is too much stuff\nin there already!");
				return false;
			}
			if(AdventureGameState.Instance.Player != null && AdventureGameState.Instance.Player.Item == item)
			{
				AdventureGameState.Instance.Player.Item = null;
				PixGame.Instance.PlaySound(item.Sound);
			}
			return true;
		}

		private void PauseForWardrobe()
		{
			AdventureGameState.Instance.SetActionContext(null, null, true);
			InGame.Instance.Player.Freeze();
			// DX is zeroed as well as freezing the player, so no horizontal speed carries over
			// while the game is paused.
			InGame.Instance.Player.DX = 0;
			InGame.Instance.DrawScene = false;
			PixGame.Instance.PauseGame();
		}

		public void ResumeFromWardrobe(bool stayFrozen)
		{
			PixGame.Instance.ResumeGame();
			InGame.Instance.DrawScene = true;
			// Passing stayFrozen as true keeps the player frozen after the game resumes.
			if (!stayFrozen)
				InGame.Instance.Player.Unfreeze();
		}

		public override bool Interact(RoomObject entity)
		{
			if (entity is AdventurePlayer)
			{
				if (Open)
				{
					// Only the player reaches the menu. A wardrobe that is not open defers to the
					// base interaction, and other entities get false.
					PauseForWardrobe();
					InGame.Instance.ShowPopup(wardrobeMenu);
					return true;
				}
				return base.Interact(entity);
			}
			return false;
		}
	}
}
