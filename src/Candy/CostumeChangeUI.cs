/*
 * Shows a popup where the player browses unlocked costumes for either the girl or the brother and
 * puts one on. UpdateCostumes has to run before the popup is used, because it fills the list and
 * selects the first entry. The arrow buttons and MenuLeft/MenuRight cycle through the list and
 * wrap at both ends, and Continue calls WearCostume. WearCostume puts the costume on, places the
 * actors, and the first time a costume with a conversation is worn it queues a scripted
 * back-and-forth between the two actors. Every exit goes through Close, which hands control back
 * to the wardrobe and closes the popup.
 */
using System.Collections.Generic;
using PixelEngine;
using AdventureLib;

namespace Candy
{
    public class CostumeChangeUI : Dock
    {
        /// <summary>
        /// Rebuilt by UpdateCostumes and indexed directly by SelectCostume and WearCostume, so it
        /// must hold at least one costume by the time a selection is made.
        /// </summary>
        private List<Costume> costumeList = new List<Costume>();
        /// <summary>
        /// Remembered from UpdateCostumes so that WearCostume knows which actor wears the costume
        /// and speaks first.
        /// </summary>
        private bool isForBrother;
        
        private ImageElement costumeImage;
        /// <summary>
        /// Index into costumeList of the costume on display; SelectCostume sets it, and the Next
        /// and Previous methods wrap it.
        /// </summary>
        private int currentPos;

        private TextBlock costumeText;

        public CostumeChangeUI()
        {
            VerticalStack contentStack = new VerticalStack();
            contentStack.HorizontalAlignment = EHorizontalAlignment.Center;
            contentStack.VerticalAlignment = EVerticalAlignment.Center;
            this.Children.Add(contentStack);
            
            HorizontalStack costumeStack = new HorizontalStack() { HorizontalAlignment = EHorizontalAlignment.Center };
            contentStack.Children.Add(costumeStack);

            // The button name matches the input name that HandleInput checks with WasClicked, so a
            // tap and a key press take the same path.
            costumeStack.Children.Add(new ArrowTouchButton("MenuLeft")
            {
                Child = new ImageElement()
                {
                    Image = PixGame.Instance.GetImage("ArrowLeft"),
                    Scale = ScalableUI.Scale,
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalAlignment = EVerticalAlignment.Center,
                    HorizontalPadding = ScalableUI.IsSmall ? PixGame.PixelScale : 0
                },
                VerticalAlignment = EVerticalAlignment.Stretch
            });

            // The outline is fixed at 28 by 30 pixel-scaled units, and the costume image sits
            // inside it.
            NinePatch costumeOutline = new NinePatch(PixGame.Instance.GetImage("WardrobeOutline"));
            costumeOutline.HorizontalAlignment = EHorizontalAlignment.Center;
            costumeOutline.Height = PixGame.PixelScale * 30;
            costumeOutline.Width = PixGame.PixelScale * 28;
            costumeOutline.VerticalAlignment = EVerticalAlignment.Center;
            costumeStack.Children.Add(costumeOutline);

            costumeStack.Children.Add(new ArrowTouchButton("MenuRight")
            {
                Child = new ImageElement()
                {
                    Image = PixGame.Instance.GetImage("ArrowRight"),
                    Scale = ScalableUI.Scale,
                    HorizontalAlignment = EHorizontalAlignment.Center,
                    VerticalAlignment = EVerticalAlignment.Center,
                    HorizontalPadding = ScalableUI.IsSmall ? PixGame.PixelScale : 0
                },
                VerticalAlignment = EVerticalAlignment.Stretch
            });

            // SelectCostume swaps this image. It is anchored to the bottom of the outline.
            this.costumeImage = new ImageElement();
            this.costumeImage.Scale = 2;
            this.costumeImage.HorizontalPadding = PixGame.PixelScale * 2;
            this.costumeImage.VerticalPadding = PixGame.PixelScale;
            this.costumeImage.HorizontalAlignment = EHorizontalAlignment.Center;
            this.costumeImage.VerticalAlignment = EVerticalAlignment.Bottom;
            costumeOutline.Child = this.costumeImage;

            this.costumeText = new TextBlock();
            this.costumeText.HorizontalAlignment = EHorizontalAlignment.Center;
            this.costumeText.VerticalPadding = PixGame.PixelScale;
            contentStack.Children.Add(this.costumeText);
            
            // The "Continue" input name is the one HandleInput maps to WearCostume.
            contentStack.Children.Add(new DialogButton("Continue", "Wear Costume") { HorizontalAlignment = EHorizontalAlignment.Center });
        }

        /// <summary>
        /// Keeps the costumes from Costume.Costumes whose IsForBrother matches, in that order. Of
        /// those, it keeps only "Girl" and "Brother" plus any costume with a MadeCostume save key,
        /// which WardrobeUI.CombineItems sets when a recipe produces it. It then selects the first.
        /// </summary>
        public void UpdateCostumes(bool isForBrother)
        {
            this.isForBrother = isForBrother;
            this.costumeList.Clear();

            foreach (Costume costume in Costume.Costumes)
            {
                if (costume.IsForBrother == isForBrother)
                {
                    if (costume.Name == "Girl" || costume.Name == "Brother" || PixSaveState.HasKey("MadeCostume" + costume.Name))
                    {
                        this.costumeList.Add(costume);
                    }
                }
            }
            
            SelectCostume(0);
        }

        /// <summary>
        /// Shows frame 0 of the costume's sprite sheet and its name, using "No Costume" for the two
        /// default outfits. It requests a layout pass because the image and the text width can
        /// change.
        /// </summary>
        private void SelectCostume(int pos)
        {
            this.currentPos = pos;
            Costume costume = this.costumeList[this.currentPos];
            PixImage image = PixGame.Instance.GetImage(costume.ImageName);
            this.costumeImage.Image = image;
            this.costumeImage.SourceRectangle = PixAnimation.GetFrameRectangle(image, image.SpriteWidth, image.SpriteHeight, 0);
            if (costume.Name == "Girl" || costume.Name == "Brother")
            {
                this.costumeText.Text = "No Costume";
            }
            else
            {
                this.costumeText.Text = costume.Name;
            }
            
            PixGame.Instance.UserInterface.NeedLayoutUpdate = true;
        }

        private void NextCostume()
        {
            // Wraps forward: with 3 costumes, position 2 goes to (2+1)%3 = 0.
            SelectCostume((this.currentPos + 1) % this.costumeList.Count);
        }

        private void PreviousCostume()
        {
            // PixUtil.Mod is used instead of %, because C# % keeps the sign and would give -1 when
            // stepping back from position 0.
            SelectCostume(PixUtil.Mod(this.currentPos - 1, this.costumeList.Count));
        }

        /// <summary>
        /// Puts on the selected costume, lines up the actors, and may start a one-time
        /// conversation. It then saves, except on WiiU, and closes.
        /// </summary>
        public void WearCostume()
        {
            // Set only when a brother costume starts a conversation. Close passes it to the
            // wardrobe so the player stays frozen until the sequence's last step unfreezes them.
            bool needFreeze = false;
            Costume costume = this.costumeList[this.currentPos];
            costume.PutOn();

            // firstActor is the one wearing the costume and says the first line; secondActor
            // answers.
            MovingActor firstActor, secondActor;
            if (isForBrother)
            {
                firstActor = Brother.Instance;
                secondActor = InGame.Instance.Player;

                // The brother is stopped and moved into the player's room, 10 pixel units to the
                // right of the player's bounding box, with his feet on FloorMid.
                Brother.Instance.Stop();
                Brother.Instance.Room = InGame.Instance.Player.Room;
                Brother.Instance.X = InGame.Instance.Player.BoundingBox.Right + PixGame.PixelScale * 10;
                Brother.Instance.Y = Brother.Instance.Room.FloorMid - Brother.Instance.Height;
            }
            else
            {
                firstActor = InGame.Instance.Player;
                secondActor = Brother.Instance;
                // Snaps the player's feet onto the room's FloorMid line.
                InGame.Instance.Player.Y = InGame.Instance.Player.Room.FloorMid - InGame.Instance.Player.Height;
            }
            
            // A conversation plays only once per costume, because the save key checked here is set
            // further down after the sequence is queued.
            if (costume.Conversation != null && !PixSaveState.HasKey("Conversation" + costume.Name))
            {
                InGame.Instance.Player.Animation.PlaySequence("WalkRight");
                // Only for brother costumes: the player is frozen and the brother's own behavior
                // is paused while they talk.
                if (costume.IsForBrother)
                {
                    InGame.Instance.Player.Freeze();
                    Brother.Instance.PauseBehavior = true;
                    needFreeze = true;
                }
                ScriptedSequence sequence = new ScriptedSequence()
                {
                    RemoveFromSceneOnFinish = true
                };
                MovingActor currentActor = firstActor;
                List<SequenceStep> steps = new List<SequenceStep>();
                for (int i = 0; i < costume.Conversation.Length; i++)
                {
                    // speaker and text are fresh locals on each pass, so each step's lambdas
                    // capture their own actor and line rather than the currentActor that keeps
                    // changing.
                    var speaker = currentActor;
                    string text = costume.Conversation[i];
                    // Each step makes its speaker say the line and switch pose. The step counts as
                    // finished once that speaker is no longer Speaking.
                    steps.Add(new SequenceStep()
                    {
                        StartAction = () =>
                        {
                            speaker.SayText(text);
                            speaker.SwitchPose();
                        },
                        FinishCheck = (s) => { return !speaker.Speaking; }
                    });
                    currentActor = currentActor == firstActor ? secondActor : firstActor;
                    
                }
                // The closing step runs after the last line in both cases. It unfreezes the player
                // and resumes the brother's behavior.
                steps.Add(new SequenceStep()
                {
                    StartAction = () =>
                    {
                        InGame.Instance.Player.Unfreeze();
                        Brother.Instance.PauseBehavior = false;
                    }
                });
                sequence.Steps = steps;
                // The sequence is added to the scene before Start. RemoveFromSceneOnFinish takes
                // it out again once all steps are done.
                InGame.Instance.Scene.AddObject(sequence);
                sequence.Start();

                PixSaveState.SetBool("Conversation" + costume.Name, true);
            }
            // Saving is skipped when the store type is WiiU.
            if (AppStore.StoreType != EAppStore.WiiU)
            {
                PixSaveState.Save();
            }
            this.Close(needFreeze);
        }

        public override void HandleInput(PixInputManager inputManager)
        {
            base.HandleInput(inputManager);

            // Right and left move through the costumes with wraparound, and each press plays the
            // menu-move sound.
            if (PixGame.InputManager.WasClicked("MenuRight"))
            {
                NextCostume();
                PixGame.Instance.PlaySound("MenuMove");
            }
            if (PixGame.InputManager.WasClicked("MenuLeft"))
            {
                PreviousCostume();
                PixGame.Instance.PlaySound("MenuMove");
            }

            if (PixGame.InputManager.WasClicked("Continue"))
            {
                WearCostume();
            }
            // Backing out closes without keeping anyone frozen.
            if (PixGame.InputManager.WasClicked("MenuBack"))
            {
                Close(false);
            }
        }

        /// <summary>
        /// Resumes the wardrobe first, then closes the popup.
        /// </summary>
        private void Close(bool stayFrozen)
        {
            Wardrobe.Instance.ResumeFromWardrobe(stayFrozen);
            InGame.Instance.ClosePopup();
        }
    }
}
