/*
 * A wall switch that runs an optional assigned callback on each interaction, then returns the base
 * interaction's result.
 */
using AdventureLib;
using Microsoft.Xna.Framework.Graphics;
using PixelEngine;
using System;

namespace Candy
{
	public class WallSwitch : InteractableEntity
	{
		public Action SwitchAction { get; set; }

		public WallSwitch()
		{
			Image = PixGame.Instance.GetImage("WallSwitch");
		}

		public override bool Interact(RoomObject entity)
		{
			if (SwitchAction != null)
				SwitchAction();
			return base.Interact(entity);
		}
	}
}
