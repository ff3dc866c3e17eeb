/*
 * Draws a loading bar from a loaded texture: four gray 2-pixel strips form the frame, and a white
 * strip inside grows with currentStepNumber out of numberOfSteps. load must run before draw, since
 * draw uses the texture it loads. Each draw(true) shows the current step and then advances it;
 * reset goes back to the empty bar.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Draranor.Interfaces;

namespace Draranor.Basics
{
    public class ProgressBar : ILoadable
    {
        private const String DefaultTextureName = "progressBarTexture";

        protected int currentStepNumber;

        /// <summary>
        /// Stored as float so the fill fraction in draw is computed in floating point; as ints, 3 /
        /// 10 would be 0. For example, step 3 of 10 with width 200 gives 0.3 * 194 = 58 pixels of
        /// fill.
        /// </summary>
        protected float numberOfSteps;

        protected GraphicsDevice graphicsDevice;

        protected SpriteFont font;

        protected Vector2 position;

        protected Vector2 size;

        private Texture2D texture;

        private String textureName;

        public ProgressBar(GraphicsDevice graphicsDevice, Point position, Point size,
            int numberOfSteps)
        {
            this.graphicsDevice = graphicsDevice;
            this.position.X = position.X;
            this.position.Y = position.Y;
            this.size.X = size.X;
            this.size.Y = size.Y;
            this.numberOfSteps = numberOfSteps;

            // The minimum size of 20 by 14 is applied only here; setSize stores any value.
            if (this.size.X < 20)
                this.size.X = 20;
            if (this.size.Y < 14)
                this.size.Y = 14;
            reset();
        }

        public void draw()
        {
            // With numberOfSteps N, steps 0 through N draw. So draw(true) succeeds N + 1 times,
            // and the next draw throws.
            if (currentStepNumber > numberOfSteps)
                throw new System.IO.InvalidDataException("Total number of initialization steps exceeded.");

            SpriteBatch spriteBatch;
            // Float position and size are truncated to whole pixels for the rectangles.
            Point positionPoint = new Point((int)position.X, (int)position.Y);
            Point sizePoint = new Point((int)this.size.X, (int)this.size.Y);

            // A new SpriteBatch is made on every call and disposed after it; SaveState restores
            // device state so the 3D renderer is not disturbed.
            spriteBatch = new SpriteBatch(graphicsDevice);
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            // top
            spriteBatch.Draw(texture, new Rectangle(positionPoint.X, positionPoint.Y, sizePoint.X, 2),
                Color.Gray);

            // left
            spriteBatch.Draw(texture, new Rectangle(positionPoint.X, positionPoint.Y, 2, sizePoint.Y),
                Color.Gray);

            // right
            spriteBatch.Draw(texture, new Rectangle(positionPoint.X + sizePoint.X, positionPoint.Y, 2, sizePoint.Y + 2),
                Color.Gray);

            // bottom
            spriteBatch.Draw(texture, new Rectangle(positionPoint.X, positionPoint.Y + sizePoint.Y, sizePoint.X, 2),
                Color.Gray);

            // current percentage
            spriteBatch.Draw(texture,
                new Rectangle(positionPoint.X + 4, positionPoint.Y + 4,
                    (int)(currentStepNumber / numberOfSteps * (sizePoint.X - 6)), sizePoint.Y - 6),
                Color.White);

            spriteBatch.End();
            spriteBatch.Dispose();
        }

        /// <summary>
        /// Draws before incrementing, so the first call after reset shows an empty bar.
        /// </summary>
        public void draw(bool increment)
        {
            draw();
            if (increment)
                currentStepNumber++;
        }

        public GraphicsDevice getGraphicsDevice()
        {
            return graphicsDevice;
        }

        public int getNumberOfSteps()
        {
            return (int)numberOfSteps;
        }

        public Point getPosition()
        {
            return new Point((int)position.X, (int)position.Y);
        }

        public void setPosition(Point position)
        {
            this.position.X = position.X;
            this.position.Y = position.Y;
        }

        public void setPosition(int x, int y)
        {
            this.position.X = x;
            this.position.Y = y;
        }

        public Point getSize()
        {
            return new Point((int)this.size.X, (int)this.size.Y);
        }

        public void setSize(Point size)
        {
            this.size = new Vector2(size.X, size.Y);
        }

        public void setSize(int x, int y)
        {
            setSize(new Point(x, y));
        }

        public String getTextureName()
        {
            return textureName;
        }

        public void setTextureName(String textureName)
        {
            this.textureName = textureName;
        }

        /// <summary>
        /// Falls back to the default asset name when none was set. A setTextureName after load has
        /// no effect until load runs again.
        /// </summary>
        public void load(ContentManager contentManager)
        {
            if (textureName == null)
                textureName = DefaultTextureName;
            this.texture = contentManager.Load<Texture2D>(textureName);
        }

        public void reset()
        {
            currentStepNumber = 0;
        }
    }
}
