/*
 * Abstract base for drawable components. It keeps the graphics device and a visible flag, passes
 * the name and registration flag to Component, and leaves draw to subclasses, which receive the
 * camera, effect and transparency handling.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Draranor.Cameras;
using static Draranor.Types.TTransparencyHandling;

namespace Draranor.Components.Requisites
{
    public abstract class Requisite : Component, Draranor.Interfaces.IDrawable
    {
        protected GraphicsDevice graphicsDevice;

        /// <summary>
        /// Starts true; Stars.draw does not read it.
        /// </summary>
        private bool visible;

        public Requisite(String name, GraphicsDevice graphicsDevice)
            : this(name, graphicsDevice, true)
        { }

        public Requisite(String name, GraphicsDevice graphicsDevice, bool registered)
            : base(name, registered)
        {
            this.graphicsDevice = graphicsDevice;

            this.visible = true;
        }

        public bool getVisible()
        {
            return visible;
        }

        public void setVisible(bool visible)
        {
            this.visible = visible;
        }

        public abstract void draw(Camera camera, Effect effects, TransparencyHandling handling);
    }
}
