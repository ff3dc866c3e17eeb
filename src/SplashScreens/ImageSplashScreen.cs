/*
 * A splash screen that shows an image centred and shrunk to fit, with a progress bar when
 * numberOfSteps is nonzero and the message placed under the bar. The constructor gives the bar
 * rough geometry. load() computes the fit scale, moves the bar to the image's lower right, places
 * the message, and then calls the base load. The draw overrides record whether the message text
 * changed, and drawContents passes that flag to the bar.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Basics;
using Draranor.Interfaces;

namespace Draranor.SplashScreens
{
    public class ImageSplashScreen : SplashScreen, ILoadable
    {
        protected Texture2D image;
        protected string imageName;
        protected ProgressBar progressBar;
        protected int numberOfSteps;
        private bool messageChanged;
        protected float scale;

        /// <summary>
        /// Passes zero steps, so no progress bar is created.
        /// </summary>
        public ImageSplashScreen(GraphicsDevice graphicsDevice, Effect effects, SpriteFont font, Point size, bool isPreview, TimeSpan duration, string imageName)
            : this(graphicsDevice, effects, font, isPreview, size, duration, imageName, 0)
        {
        }

        public ImageSplashScreen(GraphicsDevice graphicsDevice, Effect effects, SpriteFont font, bool isPreview, Point size, TimeSpan duration, string imageName, int numberOfSteps)
            : base(graphicsDevice, effects, font, isPreview, size, duration)
        {
            this.imageName = imageName;
            this.numberOfSteps = numberOfSteps;
            if (isProgressBarDesired())
            {
                // Rough geometry built from the size parameter: a bar a tenth of the screen,
                // centred, one bar height below middle. 800x600 gives 80x60 at (360,330). load
                // replaces it.
                Point progressBarSize = new Point(size.X/10, size.Y/10);
                Point progressBarPosition = new Point((size.X - progressBarSize.X) / 2, (size.Y - progressBarSize.Y)/2 + progressBarSize.Y);
                progressBar = new ProgressBar(this.graphicsDevice, progressBarPosition, progressBarSize, this.numberOfSteps);
            }
        }

        protected override void drawContents()
        {
            // A new SpriteBatch is created on every draw, and disposed after it.
            SpriteBatch spriteBatch = new SpriteBatch(graphicsDevice);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            // Draws the image centred at the fitted scale; image is null until load runs.
            spriteBatch.Draw(image, new Rectangle((int)((size.X - image.Width * scale) / 2), (int)((size.Y - image.Height * scale) / 2), (int)(image.Width * scale), (int)(image.Height * scale)), Color.White);
            spriteBatch.End();
            spriteBatch.Dispose();
            if (isProgressBarDesired())
            {
                progressBar.draw(messageChanged);
            }
            base.drawContents();
        }

        public override void draw()
        {
            messageChanged = false;
            base.draw();
        }

        public override void draw(string message)
        {
            // Compared before base.draw stores the new text.
            messageChanged = this.message.getText() != message;
            base.draw(message);
        }

        public bool isProgressBarDesired()
        {
            return numberOfSteps != 0;
        }

        public override void load(ContentManager contentManager)
        {
            // The scale only ever shrinks. For an 800x600 area, a 1600x900 image gets 0.5 from
            // width, and height keeps it since 0.5 < 0.667. A 1000x1200 image gets 0.8, then drops
            // to 0.5 from height.
            Texture2D image = contentManager.Load<Texture2D>(imageName);
            scale = 1;
            if (image.Width > size.X)
            {
                scale = size.X/(float)image.Width;
            }
            if (image.Height > size.Y && scale > size.Y/(float) image.Height)
            {
                scale = size.Y / (float)image.Height;
            }
            Point progressBarSize = new Point((int)(400 * scale), (int)(22 * scale));
            // The bar is 400x22 scaled. Its right edge sits 35×scale inside the image and its
            // bottom 75×scale above the image's bottom. An 800x600 image in 800x600 gives
            // (365,503), and the message goes to (365,530).
            Point progressBarPosition = new Point((int)((size.X + image.Width * scale) / 2 - progressBarSize.X - 35 * scale), (int)((size.Y + image.Height * scale) / 2 - progressBarSize.Y - 75 * scale));
            if (isProgressBarDesired())
            {
                progressBar.setPosition(progressBarPosition);
                progressBar.setSize(progressBarSize);
                progressBar.load(contentManager);
            }
            // The message is moved even when there is no progress bar.
            message.setOrigin(Origin.TopLeft);
            message.setPosition(progressBarPosition.X, (int)(progressBarPosition.Y + progressBarSize.Y + 5*scale));
            message.setScale(0.5f*scale);
            this.image = image;
            base.load(contentManager);
        }

        public ProgressBar getProgressBar()
        {
            return progressBar;
        }
    }
}
