/*
 * Runs the wardrobe popup: a fixed-width row of stored items where the player marks items, then
 * combines them by recipe or removes them back into the world. storedItems is the model.
 * UpdateItemList rebuilds the tile row from it, records an "InWardrobe" save key for every item,
 * and resets the cursor. Combine and remove only change storedItems and set needItemUpdate, and
 * DrawContents then rebuilds the row. There are two kinds of marking: the cursor (selectedItemPos,
 * a faint white background on the tile) and each tile's IsSelected flag toggled by Continue or a
 * tap. Combine and remove act only on tiles whose IsSelected flag is set.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AdventureLib;
using PixelEngine;

namespace Candy
{
    public class WardrobeUI : Dock
    {
        /// <summary>
        /// The items in the wardrobe, in row order. The tiles in storedItemStack are always rebuilt
        /// from this list and never edited on their own.
        /// </summary>
        private List<WardrobeItem> storedItems = new List<WardrobeItem>();
        private HorizontalStack storedItemStack;
        /// <summary>
        /// Set by CombineItems and RemoveItems so the rebuild happens in DrawContents. Both
        /// handlers iterate storedItemStack.Children, which UpdateItemList clears.
        /// </summary>
        private bool needItemUpdate;
        /// <summary>
        /// Summed width of the current tiles, recomputed from zero by UpdateItemList. AddItem
        /// compares it against itemMaxWidth.
        /// </summary>
        private float itemWidth;
        private float itemMaxWidth;

        /// <summary>
        /// Cursor index. It can equal Children.Count when the row is empty, which
        /// SelectItemPosition guards against.
        /// </summary>
        private int selectedItemPos;

        private HorizontalStack instructionStack;
        private TextBlock itemText;
        
        public WardrobeUI()
        {
            VerticalStack contentStack = new VerticalStack();
            contentStack.HorizontalAlignment = EHorizontalAlignment.Center;
            contentStack.VerticalAlignment = EVerticalAlignment.Center;
            this.Children.Add(contentStack);
            
            this.instructionStack = new HorizontalStack()
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = PixGame.PixelScale * 5
            };

            // The instruction wording depends on the input mode and the store. Controller users
            // get console-specific direction wording, the Continue button's image, and a mouse or
            // touch alternative. Others are told to click or tap.
            if (PixGame.InputManager.UseControllerAsPrimaryInput())
            {
                if (AppStore.StoreType == EAppStore.WiiU || AppStore.StoreType == EAppStore.N3DS)
                {
                    this.instructionStack.Children.Add(new TextBlock("+Control Pad and "));
                }
                else
                {
                    this.instructionStack.Children.Add(new TextBlock("Directional buttons and "));
                }
                this.instructionStack.Children.Add(new ImageElement(PixGame.InputManager.GetInputImage("Continue")));
                if (AppStore.HasMouse)
                {
                    this.instructionStack.Children.Add(new TextBlock(", or mouse"));
                }
                else if (PixGame.SupportsTouch)
                {
                    this.instructionStack.Children.Add(new TextBlock(", or touch"));
                }
                this.instructionStack.Children.Add(new TextBlock(" to select items"));
            }
            else if (AppStore.HasMouse)
            {
                this.instructionStack.Children.Add(new TextBlock("Click items to select them"));
            }
            else
            {
                this.instructionStack.Children.Add(new TextBlock("Tap items to select them"));
            }
            contentStack.Children.Add(instructionStack);
            
            NinePatch itemBorder = new NinePatch(PixGame.Instance.GetImage("WardrobeOutline"));
            itemBorder.HorizontalAlignment = EHorizontalAlignment.Center;
            contentStack.Children.Add(itemBorder);

            this.storedItemStack = new HorizontalStack();
            this.storedItemStack.VerticalPadding = this.storedItemStack.HorizontalPadding = PixGame.PixelScale;
            this.storedItemStack.Height = PixGame.PixelScale * 20;
            // The row width and the width cap AddItem enforces are the same value, 100 pixel
            // units.
            this.storedItemStack.Width = this.itemMaxWidth = PixGame.PixelScale * 100;
            this.storedItemStack.HorizontalAlignment = EHorizontalAlignment.Center;
            this.storedItemStack.VerticalAlignment = EVerticalAlignment.Center;
            itemBorder.Child = this.storedItemStack;
            
            this.itemText = new TextBlock() 
            {
                HorizontalAlignment = EHorizontalAlignment.Center,
                VerticalPadding = PixGame.PixelScale * 5
            };
            contentStack.Children.Add(this.itemText);
            
            // Maps the "Item" button to CombineItems, "VisitWebsite" to RemoveItems and "MenuBack"
            // to Exit.
            DialogInputStack inputStack = new DialogInputStack(new HorizontalStack(),
                                                               false,
                                                               new DialogInput()
                                                               {
                                                                   ButtonName = "Item",
                                                                   Text = "Combine",
                                                                   Action = CombineItems
                                                               },
                                                               new DialogInput()
                                                               {
                                                                   ButtonName = "VisitWebsite",
                                                                   Text = "Remove",
                                                                   Action = RemoveItems
                                                               },
                                                               new DialogInput()
                                                               {
                                                                   ButtonName = "MenuBack",
                                                                   Text = "Close Wardrobe",
                                                                   Action = Exit
                                                               });
            inputStack.HorizontalAlignment = EHorizontalAlignment.Center;
            contentStack.Children.Add(inputStack);
            
        }

        /// <summary>
        /// Each time the visibility changes, the cursor goes back to the first tile.
        /// </summary>
        public override void VisibilityChanged()
        {
            base.VisibilityChanged();
            this.SelectItemPosition(0);
        }

        /// <summary>
        /// Moves the cursor to the tapped tile's index in the row.
        /// </summary>
        public void SetSelectedChild(WardrobeItemDisplay child)
        {
            int index = this.storedItemStack.Children.IndexOf(child);
            SelectItemPosition(index);
        }

        /// <summary>
        /// Clears the old highlight only if that index still exists, since the row may have shrunk.
        /// It then highlights the new tile with 15% white and shows its item's name, or blanks the
        /// text when the index is past the end, for example 0 in an empty row.
        /// </summary>
        private void SelectItemPosition(int pos)
        {
            if(this.selectedItemPos < this.storedItemStack.Children.Count)
            {
                this.storedItemStack.Children[this.selectedItemPos].BackgroundColor = PixColor.Transparent;
            }
            this.selectedItemPos = pos;
            if (this.selectedItemPos < this.storedItemStack.Children.Count)
            {
                this.storedItemStack.Children[this.selectedItemPos].BackgroundColor = new PixColor(1, 1, 1, 0.15f);
                this.itemText.Text = (this.storedItemStack.Children[this.selectedItemPos] as WardrobeItemDisplay).Item.Name;
            }
            else
            {
                this.itemText.Text = null;
            }
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        /// <summary>
        /// Empties the wardrobe and rebuilds the row at once.
        /// </summary>
        public void ClearItems()
        {
            this.storedItems.Clear();
            this.UpdateItemList();
        }

        /// <summary>
        /// Returns true both when the item is stored and when it already has a "Removed" key from
        /// being used in a recipe; in that case nothing is stored. DoExtraPickupStuff runs before
        /// the size check, so it also runs when the item is refused. Example: with itemWidth at 90
        /// units, a 12-unit tile gives 102 &gt; 100, so the method returns false. Unlike combine
        /// and remove, it rebuilds the row right away.
        /// </summary>
        public bool AddItem(WardrobeItem item)
        {
            if (PixSaveState.HasKey("Removed" + item.Name))
            {
                return true;
            }
            item.DoExtraPickupStuff(InGame.Instance.Player);
            WardrobeItemDisplay display = new WardrobeItemDisplay(item, this);
            float width, height;
            display.GetSize(out width, out height);
            if (this.itemWidth + width > this.itemMaxWidth)
            {
                return false;
            }
            storedItems.Add(item);
            this.UpdateItemList();
            return true;
        }
        
        /// <summary>
        /// Unmarks every selected tile, then moves the cursor back to the first tile.
        /// </summary>
        public void ClearSelected()
        {
            foreach (WardrobeItemDisplay child in this.storedItemStack.Children)
            {
                if (child.IsSelected)
                {
                    child.ToggleSelected();
                }
            }
            this.SelectItemPosition(0);
        }

        /// <summary>
        /// Rebuilds the tiles from storedItems, adds up their widths, and sets the "InWardrobe" key
        /// for each item. It saves except on WiiU, resets the cursor to 0, and clears the
        /// deferred-update flag.
        /// </summary>
        private void UpdateItemList()
        {
            this.storedItemStack.Children.Clear();
            
            this.itemWidth = 0;
            foreach (WardrobeItem item in this.storedItems)
            {
                WardrobeItemDisplay display = new WardrobeItemDisplay(item, this);

                float width, height;
                display.GetSize(out width, out height);
                this.itemWidth += width;
                this.storedItemStack.Children.Add(display);

                PixSaveState.SetBool("InWardrobe" + item.Name, true);
            }
            if (AppStore.StoreType != EAppStore.WiiU)
            {
                PixSaveState.Save();
            }
            this.SelectItemPosition(0);
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
            needItemUpdate = false;
        }

        /// <summary>
        /// Counts the marked tiles first. selectedItem ends up as the last marked tile and is only
        /// used in the single-item message.
        /// </summary>
        private void CombineItems()
        {
            int selectedItemCount = 0;
            WardrobeItem selectedItem = null;

            int bestItemCount = 0;
            WardrobeRecipe bestRecipe = null;
            
            foreach (WardrobeItemDisplay child in this.storedItemStack.Children)
            {
                if(child.IsSelected)
                {
                    selectedItem = child.Item;
                    selectedItemCount++;
                }
            }
            
            if (selectedItemCount == 0)
            {
                InGame.Instance.ShowContinuePopup("No items selected!");
                return;
            }
            
            // For each recipe, counts how many of its required names appear on some marked tile,
            // each name counted at most once. A recipe stops the search when every required name
            // matched and nothing else is marked. Otherwise the recipe with the strictly highest
            // match count is kept, and an earlier recipe wins a tie.
            foreach(WardrobeRecipe recipe in WardrobeRecipe.Recipes)
            {
                int matchingItems = 0;
                
                foreach(string requiredItem in recipe.RequiredItems)
                {
                    foreach(WardrobeItemDisplay child in this.storedItemStack.Children)
                    {
                        if(child.IsSelected && child.Item.Name == requiredItem)
                        {
                            matchingItems++;
                            break;
                        }
                    }
                }

                // Example: marked A, B and C against a recipe needing A and B gives 2 matches with
                // 3 marked. That is not exact, so it only becomes bestRecipe if 2 beats the best
                // so far.
                if(matchingItems == recipe.RequiredItems.Count && selectedItemCount == matchingItems)
                {
                    bestItemCount = matchingItems;
                    bestRecipe = recipe;
                    break;
                }
                else if(matchingItems > bestItemCount)
                {
                    bestItemCount = matchingItems;
                    bestRecipe = recipe;
                }

            }

            bool needSave = false;

            if (bestRecipe != null)
            {
                // Checked again because bestRecipe may only be the best partial match.
                if (bestItemCount == bestRecipe.RequiredItems.Count && selectedItemCount == bestRecipe.RequiredItems.Count)
                {
                    // A recipe with a ProduceMessage shows it and stops without using up any
                    // items.
                    if (bestRecipe.ProduceMessage != null)
                    {
                        InGame.Instance.ShowContinuePopup(bestRecipe.ProduceMessage);
                        return;
                    }

                    List<WardrobeItem> removedItems = new List<WardrobeItem>();
                    // Takes UsedItems when set, otherwise RequiredItems. For each name it picks
                    // the first tile in row order with that name, whether marked or not.
                    foreach (string removedItemName in bestRecipe.UsedItems ?? bestRecipe.RequiredItems)
                    {
                        foreach (WardrobeItemDisplay checkChild in this.storedItemStack.Children)
                        {
                            if (checkChild.Item.Name == removedItemName)
                            {
                                removedItems.Add(checkChild.Item);
                                break;
                            }
                        }
                    }
                    // Each consumed item gets a "Removed" key, which makes AddItem skip it if it
                    // is offered again.
                    foreach (WardrobeItem removedItem in removedItems)
                    {
                        this.storedItems.Remove(removedItem);
                        PixSaveState.SetBool("Removed" + removedItem.Name, true);
                    }
                    
                    // if we made an item
                    if(bestRecipe.ProducedItem != null)
                    {
                        // A produced item is added to the end of the row and recorded with a
                        // "Created" key.
                        this.storedItems.Add(bestRecipe.ProducedItem);
                        PixSaveState.SetBool("Created" + bestRecipe.ProducedItem.Name, true);
                        InGame.Instance.ShowContinuePopup("Created " + bestRecipe.ProducedItem.Name + "!");
                    }
                    // if we made a costume
                    else if(bestRecipe.ProducedCostume != null)
                    {
                        // The "MadeCostume" key set here is what CostumeChangeUI.UpdateCostumes
                        // reads to unlock the costume. The achievement name drops spaces, so "Big
                        // Hat" becomes "CostumeBigHat".
                        InGame.Instance.ShowPopup(new NewCostumePopup(Costume.GetCostume(bestRecipe.ProducedCostume)),
                                                  new DialogInput() { ButtonName = "ContinueOrBack", Text = "Continue", CloseOnInput = true });
                        PixSaveState.SetBool("MadeCostume" + bestRecipe.ProducedCostume, true);
                        needSave = true;
                        if (AppStore.AchievementInterface != null)
                        {
                            AppStore.AchievementInterface.AwardAchievement("Costume" + bestRecipe.ProducedCostume.Replace(" ", ""));
                        }
                    }
                    // Making a costume forces a save even on WiiU; other stores save every time.
                    if (needSave || AppStore.StoreType != EAppStore.WiiU)
                    {
                        PixSaveState.Save();
                    }

                    needItemUpdate = true;
                    return;
                }
                else if( (bestRecipe.ProducedCostume != null || bestRecipe.ProducedItem != null) && bestItemCount > 1)
                {
                    // Hints are given only for a recipe that produces something and has more than
                    // one match. Extra items are checked before missing ones. Example: a recipe
                    // needing 3 with 2 matched and 2 marked gives extra 0 and missing 1, so the
                    // message is "Almost!".
                    int missingItems = bestRecipe.RequiredItems.Count - bestItemCount;
                    int extraItems = selectedItemCount - bestItemCount;
                    if (extraItems == 1)
                    {
                        InGame.Instance.ShowContinuePopup("I'm on the right track, but there\nis something here I don't need.");
                        return;
                    }
                    else if (extraItems > 1)
                    {
                        InGame.Instance.ShowContinuePopup("I'm on the right track, but there\nare some things here I don't need.");
                        return;
                    }
                    else if (missingItems == 1)
                    {
                        InGame.Instance.ShowContinuePopup("Almost! I'm just missing\none component!");
                        return;
                    }
                    else
                    {
                        InGame.Instance.ShowContinuePopup("Maybe, but I'll need some\nmore stuff...");
                        return;
                    }
                }
            }
            
            // Reached when no recipe matched exactly and no hint applied.
            if(selectedItemCount == 1)
            {
                InGame.Instance.ShowContinuePopup("Combine " + selectedItem.Name + "\nwith what?");
            }
            else
            {
                InGame.Instance.ShowContinuePopup("That doesn't make sense!");
            }
        }

        /// <summary>
        /// Each marked tile's item is taken out of storedItems, loses its "InWardrobe" key and is
        /// dropped at the player. Dropping a WaterPistol also sets Kid.PistolInWorld. The tile row
        /// is left alone during the loop and is rebuilt later through needItemUpdate.
        /// </summary>
        private void RemoveItems()
        {
            bool removedItem = false;
            foreach (WardrobeItemDisplay child in this.storedItemStack.Children)
            {
                if (child.IsSelected)
                {
                    removedItem = true;
                    this.storedItems.Remove(child.Item);
                    PixSaveState.DeleteKey("InWardrobe" + child.Item.Name);
                    if (child.Item is WaterPistol)
                    {
                        Kid.PistolInWorld = true;
                    }
                    child.Item.Drop(InGame.Instance.Player, true);
                }
            }
            if (removedItem)
            {
                this.needItemUpdate = true;
                return;
            }
            else
            {
                InGame.Instance.ShowContinuePopup("No items selected!");
            }
        }

        /// <summary>
        /// Closes the popup, then resumes the wardrobe with the player not frozen.
        /// </summary>
        private void Exit()
        {
            InGame.Instance.ClosePopup();
            Wardrobe.Instance.ResumeFromWardrobe(false);
        }

        /// <summary>
        /// Left and right move the cursor without wrapping, stopping at either end, and the move
        /// sound still plays at an end. Continue toggles the cursor tile's IsSelected flag. None of
        /// this runs while the row is empty.
        /// </summary>
        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);

            if (this.storedItemStack.Children.Count > 0)
            {
                if (PixGame.InputManager.WasClicked("MenuRight"))
                {
                    if (this.selectedItemPos < this.storedItemStack.Children.Count - 1)
                    {
                        this.SelectItemPosition(this.selectedItemPos + 1);
                    }
                    PixGame.Instance.PlaySound("MenuMove");
                }
                if (PixGame.InputManager.WasClicked("MenuLeft"))
                {
                    if(this.selectedItemPos > 0)
                    {
                        this.SelectItemPosition(this.selectedItemPos - 1);
                    }
                    PixGame.Instance.PlaySound("MenuMove");
                }

                if (inputManager.WasClicked("Continue"))
                {
                    (this.storedItemStack.Children[this.selectedItemPos] as WardrobeItemDisplay).ToggleSelected();

                    PixGame.Instance.PlaySound("MenuSelect");
                }
            }

            
        }

        /// <summary>
        /// The deferred rebuild runs after base drawing, so the new row is first drawn on the next
        /// frame.
        /// </summary>
        protected override void DrawContents()
        {
            base.DrawContents();
            if (this.needItemUpdate)
            {
                this.UpdateItemList();
            }
        }
    }

    /// <summary>
    /// Popup content for a newly made costume: frame 0 of its sprite sheet, a one-pixel-unit
    /// spacer, then a caption.
    /// </summary>
    public class NewCostumePopup : VerticalStack
    {
        public NewCostumePopup(Costume costume)
        {
            PixImage image = PixGame.Instance.GetImage(costume.ImageName);
            ImageElement costumeImage = new ImageElement(image) { HorizontalAlignment = EHorizontalAlignment.Center };
            costumeImage.SourceRectangle = PixAnimation.GetFrameRectangle(image, image.SpriteWidth, image.SpriteHeight, 0);
            this.Children.Add(costumeImage);

            this.Children.Add(new UIElement() { Height = PixGame.PixelScale });

            this.Children.Add(new TextBlock("Created " + costume.Name + " costume!"));
        }
    }
}
