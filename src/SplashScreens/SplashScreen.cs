/*
 * Base splash screen that draws straight to the device. Each draw clears to the background colour,
 * draws the contents, and presents at once, so it can show a frame outside a normal draw loop.
 * Subclasses extend drawContents and call the base version, which draws the message. Preview mode
 * replaces the given size with 800x600.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Interfaces;

namespace Draranor.SplashScreens
{
    public class SplashScreen : ILoadable
    {
        /// <summary>
        /// Static, so it is shared by every splash screen.
        /// </summary>
        protected static Vector2 PreviewSize = new Vector2(800, 600);
        protected Message message;
        protected Color backgroundColor = Color.Black;
        protected GraphicsDevice graphicsDevice;
        protected bool isPreview;
        /// <summary>
        /// Holds PreviewSize in preview mode instead of the size passed in.
        /// </summary>
        protected Vector2 size;
        /// <summary>
        /// Only stored here and returned by getDuration.
        /// </summary>
        protected TimeSpan duration;

        public SplashScreen(GraphicsDevice graphicsDevice, Effect effects, SpriteFont font, bool isPreview, Point size, TimeSpan duration)
        {
            this.duration = duration;
            this.isPreview = isPreview;
            this.graphicsDevice = graphicsDevice;
            this.size.X = size.X;
            this.size.Y = size.Y;
            if (isPreview)
            {
                this.size = PreviewSize;
            }
            message = new Message(this.graphicsDevice, effects, font, 10);
            message.setOrigin(Origin.MiddleCenter);
            // Centred on this.size, the preview area in preview mode.
            message.setPosition((int)(this.size.X / 2), (int)(this.size.Y / 2));
        }

        private void clearDrawPresent()
        {
            // Present shows the frame immediately; it must come after drawContents.
            graphicsDevice.Clear(backgroundColor);
            drawContents();
            graphicsDevice.Present();
        }

        protected virtual void drawContents()
        {
            message.draw();
        }

        public virtual void load(ContentManager contentManager)
        {
            // put here nothing
        }

        /// <summary>
        /// Redraws using the message text already set.
        /// </summary>
        public virtual void draw()
        {
            clearDrawPresent();
        }

        public virtual void draw(string message)
        {
            this.message.setText(message);
            clearDrawPresent();
        }

        public Color getBackgroundColor()
        {
            return backgroundColor;
        }

        public void setBackgroundColor(Color backgroundColor)
        {
            this.backgroundColor = backgroundColor;
        }

        public TimeSpan getDuration()
        {
            return duration;
        }

        public Effect getEffects()
        {
            return message.getEffects();
        }

        public SpriteFont getFont()
        {
            return message.getFont();
        }

        public GraphicsDevice getGraphicsDevice()
        {
            return graphicsDevice;
        }

        public bool getIsPreview()
        {
            return isPreview;
        }

        public Message getMessage()
        {
            return message;
        }

        public Vector2 getSize()
        {
            return size;
        }
    }
}
